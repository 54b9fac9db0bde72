namespace MLCEditor
{
    using System.Drawing.Printing;
    using System.Windows.Forms;

    public partial class MainForm
    {
        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 初始化表單元件。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (MainForm));
            this.PLCMainMenu = new System.Windows.Forms.MenuStrip();
            this.FileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MmNew = new System.Windows.Forms.ToolStripMenuItem();
            this.MmOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.MmSave = new System.Windows.Forms.ToolStripMenuItem();
            this.MmSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.MmClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new MyToolStripSeparator();
            this.MmCompare = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new MyToolStripSeparator();
            this.MmPrn = new System.Windows.Forms.ToolStripMenuItem();
            this.MmPrnSet = new System.Windows.Forms.ToolStripMenuItem();
            this.MmExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new MyToolStripSeparator();
            this.EditMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MmUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.MmRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new MyToolStripSeparator();
            this.MmCut = new System.Windows.Forms.ToolStripMenuItem();
            this.MmCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.MmPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.MmDel = new System.Windows.Forms.ToolStripMenuItem();
            this.MmSelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new MyToolStripSeparator();
            this.MmInsBk = new System.Windows.Forms.ToolStripMenuItem();
            this.MmInsLine = new System.Windows.Forms.ToolStripMenuItem();
            this.MmDelLine = new System.Windows.Forms.ToolStripMenuItem();
            this.MmDelVline = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new MyToolStripSeparator();
            this.MmPrgTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.MmLineCmt = new System.Windows.Forms.ToolStripMenuItem();
            this.MmCmtWin = new System.Windows.Forms.ToolStripMenuItem();
            this.MmDevConvert = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MmToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.MmEditTool = new System.Windows.Forms.ToolStripMenuItem();
            this.MmPLCTool = new System.Windows.Forms.ToolStripMenuItem();
            this.MmLadTool = new System.Windows.Forms.ToolStripMenuItem();
            this.MmStatusBar = new System.Windows.Forms.ToolStripMenuItem();
            this.MmOutputWin = new System.Windows.Forms.ToolStripMenuItem();
            this.MmDigType = new System.Windows.Forms.ToolStripMenuItem();
            this.Dig10 = new System.Windows.Forms.ToolStripMenuItem();
            this.UnsignedDig10 = new System.Windows.Forms.ToolStripMenuItem();
            this.Dig16 = new System.Windows.Forms.ToolStripMenuItem();
            this.Dig2 = new System.Windows.Forms.ToolStripMenuItem();
            this.folatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MmWinSize = new System.Windows.Forms.ToolStripMenuItem();
            this.MmZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.MmZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new MyToolStripSeparator();
            this.MmMatchSize = new System.Windows.Forms.ToolStripMenuItem();
            this.Size50 = new System.Windows.Forms.ToolStripMenuItem();
            this.Size75 = new System.Windows.Forms.ToolStripMenuItem();
            this.Size100 = new System.Windows.Forms.ToolStripMenuItem();
            this.Size125 = new System.Windows.Forms.ToolStripMenuItem();
            this.Size150 = new System.Windows.Forms.ToolStripMenuItem();
            this.Size175 = new System.Windows.Forms.ToolStripMenuItem();
            this.Size200 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new MyToolStripSeparator();
            this.MmInstWin = new System.Windows.Forms.ToolStripMenuItem();
            this.MmLadWin = new System.Windows.Forms.ToolStripMenuItem();
            this.MmDeviceWin = new System.Windows.Forms.ToolStripMenuItem();
            this.MmDevUsedWin = new System.Windows.Forms.ToolStripMenuItem();
            this.MmCmtType = new System.Windows.Forms.ToolStripMenuItem();
            this.MmSymMode = new System.Windows.Forms.ToolStripMenuItem();
            this.SearchMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MmFindPrv = new System.Windows.Forms.ToolStripMenuItem();
            this.MmFindNext = new System.Windows.Forms.ToolStripMenuItem();
            this.MmJump = new System.Windows.Forms.ToolStripMenuItem();
            this.MmRep = new System.Windows.Forms.ToolStripMenuItem();
            this.MmGoTop = new System.Windows.Forms.ToolStripMenuItem();
            this.MmGoEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.CompileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MmLadToCode = new System.Windows.Forms.ToolStripMenuItem();
            this.MmCodeToLad = new System.Windows.Forms.ToolStripMenuItem();
            this.CommentMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MmDevCmt = new System.Windows.Forms.ToolStripMenuItem();
            this.MmBkCmt = new System.Windows.Forms.ToolStripMenuItem();
            this.chineseLanguageTranslateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simplifiedChineseTransdionalChineseToolStripMenuItem =
                new System.Windows.Forms.ToolStripMenuItem();
            this.transditionalChineseSimplifiedChineseToolStripMenuItem =
                new System.Windows.Forms.ToolStripMenuItem();
            this.CommMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MmTrans = new System.Windows.Forms.ToolStripMenuItem();
            this.MmCodeVerify = new System.Windows.Forms.ToolStripMenuItem();
            this.MmPassWd = new System.Windows.Forms.ToolStripMenuItem();
            this.MmRun = new System.Windows.Forms.ToolStripMenuItem();
            this.MmStop = new System.Windows.Forms.ToolStripMenuItem();
            this.MmMonitorLad = new System.Windows.Forms.ToolStripMenuItem();
            this.MmMonitorDev = new System.Windows.Forms.ToolStripMenuItem();
            this.MmForceDev = new System.Windows.Forms.ToolStripMenuItem();
            this.MmSetVal = new System.Windows.Forms.ToolStripMenuItem();
            this.MmViewReg = new System.Windows.Forms.ToolStripMenuItem();
            this.MmViewBit = new System.Windows.Forms.ToolStripMenuItem();
            this.MmBaudRateTest = new System.Windows.Forms.ToolStripMenuItem();
            this.MmPlcInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.MmViewDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.OptionMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MmCommSet = new System.Windows.Forms.ToolStripMenuItem();
            this.MmPlcType = new System.Windows.Forms.ToolStripMenuItem();
            this.setupLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traditionalLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.simplifiedChineseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.networkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.WinMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MmCascade = new System.Windows.Forms.ToolStripMenuItem();
            this.MmHorzTile = new System.Windows.Forms.ToolStripMenuItem();
            this.MmVertTile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new MyToolStripSeparator();
            this.HelpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.MmAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.MmAuxilary = new System.Windows.Forms.ToolStripMenuItem();
            this.MmAppLookUp = new System.Windows.Forms.ToolStripMenuItem();
            this.MmIndex = new System.Windows.Forms.ToolStripMenuItem();
            this.PLCToolBar = new System.Windows.Forms.ToolStrip();
            this.BnCodeToLad = new System.Windows.Forms.ToolStripButton();
            this.BnLadToCode = new System.Windows.Forms.ToolStripButton();
            this.BnInstWin = new System.Windows.Forms.ToolStripButton();
            this.BnLadWin = new System.Windows.Forms.ToolStripButton();
            this.BnDeviceWin = new System.Windows.Forms.ToolStripButton();
            this.BnForceX = new System.Windows.Forms.ToolStripButton();
            this.BnSymDisp = new System.Windows.Forms.ToolStripButton();
            this.BnCmtType = new System.Windows.Forms.ToolStripButton();
            this.BnOnline = new System.Windows.Forms.ToolStripButton();
            this.BnMonitorLad = new System.Windows.Forms.ToolStripButton();
            this.BnMonitorDev = new System.Windows.Forms.ToolStripButton();
            this.BnRun = new System.Windows.Forms.ToolStripButton();
            this.BnStop = new System.Windows.Forms.ToolStripButton();
            this.BnReadPLC = new System.Windows.Forms.ToolStripButton();
            this.BnWritePLC = new System.Windows.Forms.ToolStripButton();
            this.BnFindPrv = new System.Windows.Forms.ToolStripButton();
            this.tbSearchText = new System.Windows.Forms.ToolStripTextBox();
            this.BnFindNext = new System.Windows.Forms.ToolStripButton();
            this.CommonBar = new System.Windows.Forms.ToolStrip();
            this.BnNew = new System.Windows.Forms.ToolStripButton();
            this.BnOpen = new System.Windows.Forms.ToolStripButton();
            this.BnSave = new System.Windows.Forms.ToolStripButton();
            this.BnPrinter = new System.Windows.Forms.ToolStripButton();
            this.BnUndo = new System.Windows.Forms.ToolStripButton();
            this.BnRedo = new System.Windows.Forms.ToolStripButton();
            this.BnCut = new System.Windows.Forms.ToolStripButton();
            this.BnCopy = new System.Windows.Forms.ToolStripButton();
            this.BnPaste = new System.Windows.Forms.ToolStripButton();
            this.BnJump = new System.Windows.Forms.ToolStripButton();
            this.BnRep = new System.Windows.Forms.ToolStripButton();
            this.BnZoomIn = new System.Windows.Forms.ToolStripButton();
            this.BnZoomOut = new System.Windows.Forms.ToolStripButton();
            this.說明LToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.LadToolBar = new System.Windows.Forms.ToolStrip();
            this.tsbLD = new System.Windows.Forms.ToolStripButton();
            this.tsbLDI = new System.Windows.Forms.ToolStripButton();
            this.tsbLDP = new System.Windows.Forms.ToolStripButton();
            this.tsbLDF = new System.Windows.Forms.ToolStripButton();
            this.tsbAPP = new System.Windows.Forms.ToolStripButton();
            this.tsbOUT = new System.Windows.Forms.ToolStripButton();
            this.tsbHLine = new System.Windows.Forms.ToolStripButton();
            this.tsbVLine = new System.Windows.Forms.ToolStripButton();
            this.tsbSvVline = new System.Windows.Forms.ToolStripButton();
            this.tsbINV = new System.Windows.Forms.ToolStripButton();
            this.tsbCMP = new System.Windows.Forms.ToolStripButton();
            this.tsbDelLine = new System.Windows.Forms.ToolStripButton();
            this.tsbDelSvline = new System.Windows.Forms.ToolStripButton();
            this.tsbNCApp = new System.Windows.Forms.ToolStripButton();
            this.MainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.StatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslModeItem = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslCursorItem = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslSizeItem = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslMachineItem = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslMonitorItem = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslProgressItem = new System.Windows.Forms.ToolStripProgressBar();
            this.tsTimeSpan = new System.Windows.Forms.ToolStripStatusLabel();
            this.lb_OutputMsg = new System.Windows.Forms.ListBox();
            this.OpenDlg = new System.Windows.Forms.OpenFileDialog();
            this.SaveDlg = new System.Windows.Forms.SaveFileDialog();
            this.pal_OutputMsg = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtnCloseCompilePanel = new System.Windows.Forms.ToolStripButton();
            this.splitter_OutputWin = new System.Windows.Forms.Splitter();
            this.pdPrint = new System.Drawing.Printing.PrintDocument();
            this.ppdPrintPreview = new System.Windows.Forms.PrintPreviewDialog();
            this.pdgPrintSetup = new System.Windows.Forms.PrintDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpg1 = new System.Windows.Forms.TabPage();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.msPin = new System.Windows.Forms.MenuStrip();
            this.pin = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsSubLad = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiImport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.PLCMainMenu.SuspendLayout();
            this.PLCToolBar.SuspendLayout();
            this.CommonBar.SuspendLayout();
            this.LadToolBar.SuspendLayout();
            this.MainStatusStrip.SuspendLayout();
            this.pal_OutputMsg.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpg1.SuspendLayout();
            this.msPin.SuspendLayout();
            this.cmsSubLad.SuspendLayout();
            this.SuspendLayout();
            // 
            // PLCMainMenu
            // 
            this.PLCMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.FileMenu, this.EditMenu, this.ViewMenu, this.SearchMenu, this.CompileMenu, this.CommentMenu,
                this.CommMenu, this.OptionMenu, this.WinMenu, this.HelpMenu
            });
            resources.ApplyResources(this.PLCMainMenu, "PLCMainMenu");
            this.PLCMainMenu.MdiWindowListItem = this.WinMenu;
            this.PLCMainMenu.Name = "PLCMainMenu";
            this.PLCMainMenu.ShowItemToolTips = true;
            // 
            // FileMenu
            // 
            this.FileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.MmNew, this.MmOpen, this.MmSave, this.MmSaveAs, this.MmClose, this.toolStripSeparator1,
                this.MmCompare, this.toolStripSeparator2, this.MmPrn, this.MmPrnSet, this.MmExit, this.toolStripSeparator3
            });
            this.FileMenu.Name = "FileMenu";
            resources.ApplyResources(this.FileMenu, "FileMenu");
            // 
            // MmNew
            // 
            this.MmNew.Image = global::MLCEditor.Properties.Resources.開啟新檔;
            this.MmNew.Name = "MmNew";
            resources.ApplyResources(this.MmNew, "MmNew");
            this.MmNew.Click += new System.EventHandler(this.MmNew_Click);
            // 
            // MmOpen
            // 
            this.MmOpen.Image = global::MLCEditor.Properties.Resources.開啟舊檔;
            this.MmOpen.Name = "MmOpen";
            resources.ApplyResources(this.MmOpen, "MmOpen");
            this.MmOpen.Click += new System.EventHandler(this.MmOpen_Click);
            // 
            // MmSave
            // 
            this.MmSave.Image = global::MLCEditor.Properties.Resources.儲存;
            this.MmSave.Name = "MmSave";
            resources.ApplyResources(this.MmSave, "MmSave");
            this.MmSave.Click += new System.EventHandler(this.MmSave_Click);
            // 
            // MmSaveAs
            // 
            this.MmSaveAs.Image = global::MLCEditor.Properties.Resources.另除新檔;
            this.MmSaveAs.Name = "MmSaveAs";
            resources.ApplyResources(this.MmSaveAs, "MmSaveAs");
            this.MmSaveAs.Click += new System.EventHandler(this.MmSaveAs_Click);
            // 
            // MmClose
            // 
            this.MmClose.Image = global::MLCEditor.Properties.Resources.關閉專案;
            this.MmClose.Name = "MmClose";
            resources.ApplyResources(this.MmClose, "MmClose");
            this.MmClose.Click += new System.EventHandler(this.MmClose_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // MmCompare
            // 
            this.MmCompare.Name = "MmCompare";
            resources.ApplyResources(this.MmCompare, "MmCompare");
            this.MmCompare.Click += new System.EventHandler(this.MmCompare_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // MmPrn
            // 
            this.MmPrn.Image = global::MLCEditor.Properties.Resources.列印;
            this.MmPrn.Name = "MmPrn";
            resources.ApplyResources(this.MmPrn, "MmPrn");
            this.MmPrn.Click += new System.EventHandler(this.MmPrn_Click);
            // 
            // MmPrnSet
            // 
            this.MmPrnSet.Image = global::MLCEditor.Properties.Resources.設定列表機;
            this.MmPrnSet.Name = "MmPrnSet";
            resources.ApplyResources(this.MmPrnSet, "MmPrnSet");
            // 
            // MmExit
            // 
            this.MmExit.Name = "MmExit";
            resources.ApplyResources(this.MmExit, "MmExit");
            this.MmExit.Click += new System.EventHandler(this.MmExit_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // EditMenu
            // 
            this.EditMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.MmUndo, this.MmRedo, this.toolStripSeparator4, this.MmCut, this.MmCopy, this.MmPaste, this.MmDel,
                this.MmSelAll, this.toolStripSeparator5, this.MmInsBk, this.MmInsLine, this.MmDelLine, this.MmDelVline,
                this.toolStripSeparator6, this.MmPrgTitle, this.MmLineCmt, this.MmCmtWin, this.MmDevConvert
            });
            this.EditMenu.Name = "EditMenu";
            resources.ApplyResources(this.EditMenu, "EditMenu");
            // 
            // MmUndo
            // 
            this.MmUndo.Image = global::MLCEditor.Properties.Resources.復原;
            this.MmUndo.Name = "MmUndo";
            resources.ApplyResources(this.MmUndo, "MmUndo");
            this.MmUndo.Click += new System.EventHandler(this.MmUndo_Click);
            // 
            // MmRedo
            // 
            this.MmRedo.Image = global::MLCEditor.Properties.Resources.重做;
            this.MmRedo.Name = "MmRedo";
            resources.ApplyResources(this.MmRedo, "MmRedo");
            this.MmRedo.Click += new System.EventHandler(this.MmRedo_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // MmCut
            // 
            this.MmCut.Image = global::MLCEditor.Properties.Resources.剪下;
            this.MmCut.Name = "MmCut";
            resources.ApplyResources(this.MmCut, "MmCut");
            this.MmCut.Click += new System.EventHandler(this.MmCut_Click);
            // 
            // MmCopy
            // 
            this.MmCopy.Image = global::MLCEditor.Properties.Resources.複製;
            this.MmCopy.Name = "MmCopy";
            resources.ApplyResources(this.MmCopy, "MmCopy");
            this.MmCopy.Click += new System.EventHandler(this.MmCopy_Click);
            // 
            // MmPaste
            // 
            this.MmPaste.Image = global::MLCEditor.Properties.Resources.貼上;
            this.MmPaste.Name = "MmPaste";
            resources.ApplyResources(this.MmPaste, "MmPaste");
            this.MmPaste.Click += new System.EventHandler(this.MmPaste_Click);
            // 
            // MmDel
            // 
            this.MmDel.Image = global::MLCEditor.Properties.Resources.刪除;
            this.MmDel.Name = "MmDel";
            resources.ApplyResources(this.MmDel, "MmDel");
            this.MmDel.Click += new System.EventHandler(this.MmDel_Click);
            // 
            // MmSelAll
            // 
            this.MmSelAll.Name = "MmSelAll";
            resources.ApplyResources(this.MmSelAll, "MmSelAll");
            this.MmSelAll.Click += new System.EventHandler(this.MmSelAll_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // MmInsBk
            // 
            this.MmInsBk.Name = "MmInsBk";
            resources.ApplyResources(this.MmInsBk, "MmInsBk");
            // 
            // MmInsLine
            // 
            this.MmInsLine.Image = global::MLCEditor.Properties.Resources.插入一列;
            this.MmInsLine.Name = "MmInsLine";
            resources.ApplyResources(this.MmInsLine, "MmInsLine");
            this.MmInsLine.Click += new System.EventHandler(this.MmInsLine_Click);
            // 
            // MmDelLine
            // 
            this.MmDelLine.Image = global::MLCEditor.Properties.Resources.刪除一列;
            this.MmDelLine.Name = "MmDelLine";
            resources.ApplyResources(this.MmDelLine, "MmDelLine");
            this.MmDelLine.Click += new System.EventHandler(this.MmDelLine_Click);
            // 
            // MmDelVline
            // 
            this.MmDelVline.Image = global::MLCEditor.Properties.Resources.刪除垂直線;
            this.MmDelVline.Name = "MmDelVline";
            resources.ApplyResources(this.MmDelVline, "MmDelVline");
            this.MmDelVline.Click += new System.EventHandler(this.MmDelVline_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // MmPrgTitle
            // 
            this.MmPrgTitle.Image = global::MLCEditor.Properties.Resources.程式標題;
            this.MmPrgTitle.Name = "MmPrgTitle";
            resources.ApplyResources(this.MmPrgTitle, "MmPrgTitle");
            this.MmPrgTitle.Click += new System.EventHandler(this.MmPrgTitle_Click);
            // 
            // MmLineCmt
            // 
            this.MmLineCmt.Image = global::MLCEditor.Properties.Resources.列註解;
            this.MmLineCmt.Name = "MmLineCmt";
            resources.ApplyResources(this.MmLineCmt, "MmLineCmt");
            this.MmLineCmt.Click += new System.EventHandler(this.MmLineCmt_Click);
            // 
            // MmCmtWin
            // 
            this.MmCmtWin.Image = global::MLCEditor.Properties.Resources.裝置註解;
            this.MmCmtWin.Name = "MmCmtWin";
            resources.ApplyResources(this.MmCmtWin, "MmCmtWin");
            this.MmCmtWin.Click += new System.EventHandler(this.MmCmtWin_Click);
            // 
            // MmDevConvert
            // 
            this.MmDevConvert.Name = "MmDevConvert";
            resources.ApplyResources(this.MmDevConvert, "MmDevConvert");
            this.MmDevConvert.Click += new System.EventHandler(this.deviceSwapBySymbolToolStripMenuItem_Click);
            // 
            // ViewMenu
            // 
            this.ViewMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.MmToolBar, this.MmOutputWin, this.MmDigType, this.MmWinSize, this.toolStripSeparator8,
                this.MmInstWin, this.MmLadWin, this.MmDeviceWin, this.MmDevUsedWin, this.MmCmtType, this.MmSymMode
            });
            this.ViewMenu.Name = "ViewMenu";
            resources.ApplyResources(this.ViewMenu, "ViewMenu");
            this.ViewMenu.DropDownOpening += new System.EventHandler(this.ViewMenu_DropDownOpening);
            // 
            // MmToolBar
            // 
            this.MmToolBar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
                {this.MmEditTool, this.MmPLCTool, this.MmLadTool, this.MmStatusBar});
            this.MmToolBar.Name = "MmToolBar";
            resources.ApplyResources(this.MmToolBar, "MmToolBar");
            this.MmToolBar.DropDownOpening += new System.EventHandler(this.MmToolBar_DropDownOpening);
            // 
            // MmEditTool
            // 
            this.MmEditTool.Checked = true;
            this.MmEditTool.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MmEditTool.Name = "MmEditTool";
            resources.ApplyResources(this.MmEditTool, "MmEditTool");
            this.MmEditTool.Click += new System.EventHandler(this.MmEditTool_Click);
            // 
            // MmPLCTool
            // 
            this.MmPLCTool.Checked = true;
            this.MmPLCTool.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MmPLCTool.Name = "MmPLCTool";
            resources.ApplyResources(this.MmPLCTool, "MmPLCTool");
            this.MmPLCTool.Click += new System.EventHandler(this.MmPLCTool_Click);
            // 
            // MmLadTool
            // 
            this.MmLadTool.Checked = true;
            this.MmLadTool.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MmLadTool.Name = "MmLadTool";
            resources.ApplyResources(this.MmLadTool, "MmLadTool");
            this.MmLadTool.Click += new System.EventHandler(this.MmLadTool_Click);
            // 
            // MmStatusBar
            // 
            this.MmStatusBar.Checked = true;
            this.MmStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MmStatusBar.Name = "MmStatusBar";
            resources.ApplyResources(this.MmStatusBar, "MmStatusBar");
            this.MmStatusBar.Click += new System.EventHandler(this.MmStatusBar_Click);
            // 
            // MmOutputWin
            // 
            this.MmOutputWin.Name = "MmOutputWin";
            resources.ApplyResources(this.MmOutputWin, "MmOutputWin");
            this.MmOutputWin.Click += new System.EventHandler(this.MmOutputWin_Click);
            // 
            // MmDigType
            // 
            this.MmDigType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
                {this.Dig10, this.UnsignedDig10, this.Dig16, this.Dig2, this.folatToolStripMenuItem});
            this.MmDigType.Name = "MmDigType";
            resources.ApplyResources(this.MmDigType, "MmDigType");
            // 
            // Dig10
            // 
            this.Dig10.Checked = true;
            this.Dig10.CheckOnClick = true;
            this.Dig10.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Dig10.Name = "Dig10";
            resources.ApplyResources(this.Dig10, "Dig10");
            this.Dig10.Click += new System.EventHandler(this.Dig10_Click);
            // 
            // UnsignedDig10
            // 
            this.UnsignedDig10.Name = "UnsignedDig10";
            resources.ApplyResources(this.UnsignedDig10, "UnsignedDig10");
            this.UnsignedDig10.Click += new System.EventHandler(this.UnsignedDig10_Click);
            // 
            // Dig16
            // 
            this.Dig16.CheckOnClick = true;
            this.Dig16.Name = "Dig16";
            resources.ApplyResources(this.Dig16, "Dig16");
            this.Dig16.Click += new System.EventHandler(this.Dig16_Click);
            // 
            // Dig2
            // 
            this.Dig2.Name = "Dig2";
            resources.ApplyResources(this.Dig2, "Dig2");
            // 
            // folatToolStripMenuItem
            // 
            this.folatToolStripMenuItem.CheckOnClick = true;
            this.folatToolStripMenuItem.Name = "folatToolStripMenuItem";
            resources.ApplyResources(this.folatToolStripMenuItem, "folatToolStripMenuItem");
            this.folatToolStripMenuItem.Click += new System.EventHandler(this.folatToolStripMenuItem_Click);
            // 
            // MmWinSize
            // 
            this.MmWinSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.MmZoomIn, this.MmZoomOut, this.toolStripSeparator7, this.MmMatchSize, this.Size50, this.Size75,
                this.Size100, this.Size125, this.Size150, this.Size175, this.Size200
            });
            this.MmWinSize.Name = "MmWinSize";
            resources.ApplyResources(this.MmWinSize, "MmWinSize");
            this.MmWinSize.Tag = "1";
            // 
            // MmZoomIn
            // 
            this.MmZoomIn.Image = global::MLCEditor.Properties.Resources.放大;
            this.MmZoomIn.Name = "MmZoomIn";
            resources.ApplyResources(this.MmZoomIn, "MmZoomIn");
            this.MmZoomIn.Tag = "1";
            this.MmZoomIn.Click += new System.EventHandler(this.MmZoomIn_Click);
            // 
            // MmZoomOut
            // 
            this.MmZoomOut.Image = global::MLCEditor.Properties.Resources.縮小;
            this.MmZoomOut.Name = "MmZoomOut";
            resources.ApplyResources(this.MmZoomOut, "MmZoomOut");
            this.MmZoomOut.Tag = "2";
            this.MmZoomOut.Click += new System.EventHandler(this.MmZoomOut_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // MmMatchSize
            // 
            this.MmMatchSize.Name = "MmMatchSize";
            resources.ApplyResources(this.MmMatchSize, "MmMatchSize");
            this.MmMatchSize.Tag = "2";
            this.MmMatchSize.Click += new System.EventHandler(this.MmMatchSize_Click);
            // 
            // Size50
            // 
            this.Size50.Name = "Size50";
            resources.ApplyResources(this.Size50, "Size50");
            this.Size50.Tag = "0";
            this.Size50.Click += new System.EventHandler(this.Size50_Click);
            // 
            // Size75
            // 
            this.Size75.Name = "Size75";
            resources.ApplyResources(this.Size75, "Size75");
            this.Size75.Tag = "1";
            this.Size75.Click += new System.EventHandler(this.Size50_Click);
            // 
            // Size100
            // 
            this.Size100.Name = "Size100";
            resources.ApplyResources(this.Size100, "Size100");
            this.Size100.Tag = "2";
            this.Size100.Click += new System.EventHandler(this.Size50_Click);
            // 
            // Size125
            // 
            this.Size125.Name = "Size125";
            resources.ApplyResources(this.Size125, "Size125");
            this.Size125.Tag = "3";
            this.Size125.Click += new System.EventHandler(this.Size50_Click);
            // 
            // Size150
            // 
            this.Size150.Name = "Size150";
            resources.ApplyResources(this.Size150, "Size150");
            this.Size150.Tag = "4";
            this.Size150.Click += new System.EventHandler(this.Size50_Click);
            // 
            // Size175
            // 
            this.Size175.Name = "Size175";
            resources.ApplyResources(this.Size175, "Size175");
            this.Size175.Tag = "5";
            this.Size175.Click += new System.EventHandler(this.Size50_Click);
            // 
            // Size200
            // 
            this.Size200.Name = "Size200";
            resources.ApplyResources(this.Size200, "Size200");
            this.Size200.Tag = "6";
            this.Size200.Click += new System.EventHandler(this.Size50_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // MmInstWin
            // 
            resources.ApplyResources(this.MmInstWin, "MmInstWin");
            this.MmInstWin.Image = global::MLCEditor.Properties.Resources.指令模式;
            this.MmInstWin.Name = "MmInstWin";
            // 
            // MmLadWin
            // 
            this.MmLadWin.Image = global::MLCEditor.Properties.Resources.階梯圖模式;
            this.MmLadWin.Name = "MmLadWin";
            resources.ApplyResources(this.MmLadWin, "MmLadWin");
            this.MmLadWin.Click += new System.EventHandler(this.MmLadWin_Click);
            // 
            // MmDeviceWin
            // 
            resources.ApplyResources(this.MmDeviceWin, "MmDeviceWin");
            this.MmDeviceWin.Image = global::MLCEditor.Properties.Resources.裝置監控視窗;
            this.MmDeviceWin.Name = "MmDeviceWin";
            // 
            // MmDevUsedWin
            // 
            this.MmDevUsedWin.Name = "MmDevUsedWin";
            resources.ApplyResources(this.MmDevUsedWin, "MmDevUsedWin");
            // 
            // MmCmtType
            // 
            this.MmCmtType.CheckOnClick = true;
            this.MmCmtType.Image = global::MLCEditor.Properties.Resources.註解顯示;
            this.MmCmtType.Name = "MmCmtType";
            resources.ApplyResources(this.MmCmtType, "MmCmtType");
            this.MmCmtType.Click += new System.EventHandler(this.MmCmtType_Click);
            // 
            // MmSymMode
            // 
            this.MmSymMode.Image = global::MLCEditor.Properties.Resources.符號顯示模式1;
            this.MmSymMode.Name = "MmSymMode";
            resources.ApplyResources(this.MmSymMode, "MmSymMode");
            this.MmSymMode.Click += new System.EventHandler(this.symbolModeToolStripMenuItem_Click);
            // 
            // SearchMenu
            // 
            this.SearchMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
                {this.MmFindPrv, this.MmFindNext, this.MmJump, this.MmRep, this.MmGoTop, this.MmGoEnd});
            this.SearchMenu.Name = "SearchMenu";
            resources.ApplyResources(this.SearchMenu, "SearchMenu");
            // 
            // MmFindPrv
            // 
            resources.ApplyResources(this.MmFindPrv, "MmFindPrv");
            this.MmFindPrv.Image = global::MLCEditor.Properties.Resources.匯出;
            this.MmFindPrv.Name = "MmFindPrv";
            this.MmFindPrv.Click += new System.EventHandler(this.MmFindPrv_Click);
            // 
            // MmFindNext
            // 
            resources.ApplyResources(this.MmFindNext, "MmFindNext");
            this.MmFindNext.Image = global::MLCEditor.Properties.Resources.匯入;
            this.MmFindNext.Name = "MmFindNext";
            this.MmFindNext.Click += new System.EventHandler(this.MmFindNext_Click);
            // 
            // MmJump
            // 
            this.MmJump.Image = global::MLCEditor.Properties.Resources.跳躍;
            this.MmJump.Name = "MmJump";
            resources.ApplyResources(this.MmJump, "MmJump");
            this.MmJump.Click += new System.EventHandler(this.MmJump_Click);
            // 
            // MmRep
            // 
            this.MmRep.Image = global::MLCEditor.Properties.Resources.尋找;
            this.MmRep.Name = "MmRep";
            resources.ApplyResources(this.MmRep, "MmRep");
            this.MmRep.Click += new System.EventHandler(this.MmRep_Click);
            // 
            // MmGoTop
            // 
            this.MmGoTop.Name = "MmGoTop";
            resources.ApplyResources(this.MmGoTop, "MmGoTop");
            this.MmGoTop.Click += new System.EventHandler(this.MmGoTop_Click);
            // 
            // MmGoEnd
            // 
            this.MmGoEnd.Name = "MmGoEnd";
            resources.ApplyResources(this.MmGoEnd, "MmGoEnd");
            this.MmGoEnd.Click += new System.EventHandler(this.MmGoEnd_Click);
            // 
            // CompileMenu
            // 
            this.CompileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
                {this.MmLadToCode, this.MmCodeToLad});
            this.CompileMenu.Name = "CompileMenu";
            resources.ApplyResources(this.CompileMenu, "CompileMenu");
            // 
            // MmLadToCode
            // 
            this.MmLadToCode.Image = global::MLCEditor.Properties.Resources.階梯圖to指令;
            this.MmLadToCode.Name = "MmLadToCode";
            resources.ApplyResources(this.MmLadToCode, "MmLadToCode");
            this.MmLadToCode.Click += new System.EventHandler(this.BnLadToCode_Click);
            // 
            // MmCodeToLad
            // 
            this.MmCodeToLad.Image = global::MLCEditor.Properties.Resources.指令to階梯圖;
            this.MmCodeToLad.Name = "MmCodeToLad";
            resources.ApplyResources(this.MmCodeToLad, "MmCodeToLad");
            // 
            // CommentMenu
            // 
            this.CommentMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
                {this.MmDevCmt, this.MmBkCmt, this.chineseLanguageTranslateToolStripMenuItem});
            this.CommentMenu.Name = "CommentMenu";
            resources.ApplyResources(this.CommentMenu, "CommentMenu");
            // 
            // MmDevCmt
            // 
            resources.ApplyResources(this.MmDevCmt, "MmDevCmt");
            this.MmDevCmt.Name = "MmDevCmt";
            this.MmDevCmt.Click += new System.EventHandler(this.MmDevCmt_Click);
            // 
            // MmBkCmt
            // 
            this.MmBkCmt.Image = global::MLCEditor.Properties.Resources.區段註解;
            this.MmBkCmt.Name = "MmBkCmt";
            resources.ApplyResources(this.MmBkCmt, "MmBkCmt");
            this.MmBkCmt.Click += new System.EventHandler(this.MmBkCmt_Click);
            // 
            // chineseLanguageTranslateToolStripMenuItem
            // 
            this.chineseLanguageTranslateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.simplifiedChineseTransdionalChineseToolStripMenuItem,
                this.transditionalChineseSimplifiedChineseToolStripMenuItem
            });
            this.chineseLanguageTranslateToolStripMenuItem.Name = "chineseLanguageTranslateToolStripMenuItem";
            resources.ApplyResources(this.chineseLanguageTranslateToolStripMenuItem, "chineseLanguageTranslateToolStripMenuItem");
            // 
            // simplifiedChineseTransdionalChineseToolStripMenuItem
            // 
            this.simplifiedChineseTransdionalChineseToolStripMenuItem.Name = "simplifiedChineseTransdionalChineseToolStripMenuItem";
            resources.ApplyResources(this.simplifiedChineseTransdionalChineseToolStripMenuItem, "simplifiedChineseTransdionalChineseToolStripMenuItem");
            this.simplifiedChineseTransdionalChineseToolStripMenuItem.Click += new System.EventHandler(this.simplifiedChineseTransdionalChineseToolStripMenuItem_Click);
            // 
            // transditionalChineseSimplifiedChineseToolStripMenuItem
            // 
            this.transditionalChineseSimplifiedChineseToolStripMenuItem.Name = "transditionalChineseSimplifiedChineseToolStripMenuItem";
            resources.ApplyResources(this.transditionalChineseSimplifiedChineseToolStripMenuItem, "transditionalChineseSimplifiedChineseToolStripMenuItem");
            this.transditionalChineseSimplifiedChineseToolStripMenuItem.Click += new System.EventHandler(this.transditionalChineseSimplifiedChineseToolStripMenuItem_Click);
            // 
            // CommMenu
            // 
            this.CommMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.MmTrans, this.MmCodeVerify, this.MmPassWd, this.MmRun, this.MmStop, this.MmMonitorLad,
                this.MmMonitorDev, this.MmForceDev, this.MmSetVal, this.MmViewReg, this.MmViewBit, this.MmBaudRateTest,
                this.MmPlcInfo, this.MmViewDevice
            });
            this.CommMenu.Name = "CommMenu";
            resources.ApplyResources(this.CommMenu, "CommMenu");
            // 
            // MmTrans
            // 
            this.MmTrans.Image = global::MLCEditor.Properties.Resources.通訊程式;
            this.MmTrans.Name = "MmTrans";
            resources.ApplyResources(this.MmTrans, "MmTrans");
            this.MmTrans.Click += new System.EventHandler(this.MmTrans_Click);
            // 
            // MmCodeVerify
            // 
            this.MmCodeVerify.Name = "MmCodeVerify";
            resources.ApplyResources(this.MmCodeVerify, "MmCodeVerify");
            // 
            // MmPassWd
            // 
            this.MmPassWd.AutoToolTip = true;
            this.MmPassWd.Name = "MmPassWd";
            resources.ApplyResources(this.MmPassWd, "MmPassWd");
            // 
            // MmRun
            // 
            resources.ApplyResources(this.MmRun, "MmRun");
            this.MmRun.Image = global::MLCEditor.Properties.Resources.執行;
            this.MmRun.Name = "MmRun";
            this.MmRun.Click += new System.EventHandler(this.MmRun_Click);
            // 
            // MmStop
            // 
            resources.ApplyResources(this.MmStop, "MmStop");
            this.MmStop.Image = global::MLCEditor.Properties.Resources.停止;
            this.MmStop.Name = "MmStop";
            this.MmStop.Click += new System.EventHandler(this.MmStop_Click);
            // 
            // MmMonitorLad
            // 
            this.MmMonitorLad.Image = global::MLCEditor.Properties.Resources.階梯圖監控;
            this.MmMonitorLad.Name = "MmMonitorLad";
            resources.ApplyResources(this.MmMonitorLad, "MmMonitorLad");
            this.MmMonitorLad.Click += new System.EventHandler(this.BnMonitorLad_Click);
            // 
            // MmMonitorDev
            // 
            this.MmMonitorDev.Image = global::MLCEditor.Properties.Resources.裝置監控;
            this.MmMonitorDev.Name = "MmMonitorDev";
            resources.ApplyResources(this.MmMonitorDev, "MmMonitorDev");
            // 
            // MmForceDev
            // 
            this.MmForceDev.Name = "MmForceDev";
            resources.ApplyResources(this.MmForceDev, "MmForceDev");
            // 
            // MmSetVal
            // 
            this.MmSetVal.Name = "MmSetVal";
            resources.ApplyResources(this.MmSetVal, "MmSetVal");
            // 
            // MmViewReg
            // 
            this.MmViewReg.Name = "MmViewReg";
            resources.ApplyResources(this.MmViewReg, "MmViewReg");
            this.MmViewReg.Click += new System.EventHandler(this.MmViewReg_Click);
            // 
            // MmViewBit
            // 
            this.MmViewBit.Name = "MmViewBit";
            resources.ApplyResources(this.MmViewBit, "MmViewBit");
            this.MmViewBit.Click += new System.EventHandler(this.MmViewBit_Click);
            // 
            // MmBaudRateTest
            // 
            this.MmBaudRateTest.Name = "MmBaudRateTest";
            resources.ApplyResources(this.MmBaudRateTest, "MmBaudRateTest");
            // 
            // MmPlcInfo
            // 
            this.MmPlcInfo.Name = "MmPlcInfo";
            resources.ApplyResources(this.MmPlcInfo, "MmPlcInfo");
            // 
            // MmViewDevice
            // 
            this.MmViewDevice.Name = "MmViewDevice";
            resources.ApplyResources(this.MmViewDevice, "MmViewDevice");
            this.MmViewDevice.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // OptionMenu
            // 
            this.OptionMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.MmCommSet, this.MmPlcType, this.setupLanguageToolStripMenuItem, this.optionToolStripMenuItem, this.networkToolStripMenuItem
            });
            this.OptionMenu.Name = "OptionMenu";
            resources.ApplyResources(this.OptionMenu, "OptionMenu");
            // 
            // MmCommSet
            // 
            this.MmCommSet.Image = global::MLCEditor.Properties.Resources.通訊設定;
            this.MmCommSet.Name = "MmCommSet";
            resources.ApplyResources(this.MmCommSet, "MmCommSet");
            this.MmCommSet.Click += new System.EventHandler(this.MmCommSet_Click);
            // 
            // MmPlcType
            // 
            resources.ApplyResources(this.MmPlcType, "MmPlcType");
            this.MmPlcType.Name = "MmPlcType";
            // 
            // setupLanguageToolStripMenuItem
            // 
            this.setupLanguageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.traditionalLanguageToolStripMenuItem,
                this.simplifiedChineseToolStripMenuItem, this.englishToolStripMenuItem
            });
            this.setupLanguageToolStripMenuItem.Name = "setupLanguageToolStripMenuItem";
            resources.ApplyResources(this.setupLanguageToolStripMenuItem, "setupLanguageToolStripMenuItem");
            // 
            // traditionalLanguageToolStripMenuItem
            // 
            this.traditionalLanguageToolStripMenuItem.CheckOnClick = true;
            this.traditionalLanguageToolStripMenuItem.Name = "traditionalLanguageToolStripMenuItem";
            resources.ApplyResources(this.traditionalLanguageToolStripMenuItem, "traditionalLanguageToolStripMenuItem");
            this.traditionalLanguageToolStripMenuItem.Tag = "zh-CHT";
            this.traditionalLanguageToolStripMenuItem.Click += new System.EventHandler(this.traditionalLanguageToolStripMenuItem_Click);
            // 
            // simplifiedChineseToolStripMenuItem
            // 
            this.simplifiedChineseToolStripMenuItem.CheckOnClick = true;
            this.simplifiedChineseToolStripMenuItem.Name = "simplifiedChineseToolStripMenuItem";
            resources.ApplyResources(this.simplifiedChineseToolStripMenuItem, "simplifiedChineseToolStripMenuItem");
            this.simplifiedChineseToolStripMenuItem.Tag = "zh-CHS";
            this.simplifiedChineseToolStripMenuItem.Click += new System.EventHandler(this.simplifiedChineseToolStripMenuItem_Click);
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.CheckOnClick = true;
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            resources.ApplyResources(this.englishToolStripMenuItem, "englishToolStripMenuItem");
            this.englishToolStripMenuItem.Tag = "en-US";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // optionToolStripMenuItem
            // 
            this.optionToolStripMenuItem.Name = "optionToolStripMenuItem";
            resources.ApplyResources(this.optionToolStripMenuItem, "optionToolStripMenuItem");
            this.optionToolStripMenuItem.Click += new System.EventHandler(this.optionToolStripMenuItem_Click);
            // 
            // networkToolStripMenuItem
            // 
            resources.ApplyResources(this.networkToolStripMenuItem, "networkToolStripMenuItem");
            this.networkToolStripMenuItem.Name = "networkToolStripMenuItem";
            this.networkToolStripMenuItem.Click += new System.EventHandler(this.networkToolStripMenuItem_Click_1);
            // 
            // WinMenu
            // 
            this.WinMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.MmCascade, this.MmHorzTile, this.MmVertTile, this.toolStripSeparator9
            });
            this.WinMenu.Name = "WinMenu";
            resources.ApplyResources(this.WinMenu, "WinMenu");
            // 
            // MmCascade
            // 
            this.MmCascade.Image = global::MLCEditor.Properties.Resources.視窗重疊;
            this.MmCascade.Name = "MmCascade";
            resources.ApplyResources(this.MmCascade, "MmCascade");
            this.MmCascade.Click += new System.EventHandler(this.MmCascade_Click);
            // 
            // MmHorzTile
            // 
            this.MmHorzTile.Image = global::MLCEditor.Properties.Resources.視窗水平並排;
            this.MmHorzTile.Name = "MmHorzTile";
            resources.ApplyResources(this.MmHorzTile, "MmHorzTile");
            this.MmHorzTile.Click += new System.EventHandler(this.MmHorzTile_Click);
            // 
            // MmVertTile
            // 
            this.MmVertTile.Image = global::MLCEditor.Properties.Resources.視窗垂直並排;
            this.MmVertTile.Name = "MmVertTile";
            resources.ApplyResources(this.MmVertTile, "MmVertTile");
            this.MmVertTile.Click += new System.EventHandler(this.MmVertTile_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // HelpMenu
            // 
            this.HelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
                {this.MmAbout, this.MmAuxilary, this.MmAppLookUp, this.MmIndex});
            this.HelpMenu.Name = "HelpMenu";
            resources.ApplyResources(this.HelpMenu, "HelpMenu");
            // 
            // MmAbout
            // 
            this.MmAbout.Name = "MmAbout";
            resources.ApplyResources(this.MmAbout, "MmAbout");
            this.MmAbout.Click += new System.EventHandler(this.MmAbout_Click);
            // 
            // MmAuxilary
            // 
            this.MmAuxilary.Name = "MmAuxilary";
            resources.ApplyResources(this.MmAuxilary, "MmAuxilary");
            // 
            // MmAppLookUp
            // 
            this.MmAppLookUp.Name = "MmAppLookUp";
            resources.ApplyResources(this.MmAppLookUp, "MmAppLookUp");
            // 
            // MmIndex
            // 
            this.MmIndex.Name = "MmIndex";
            resources.ApplyResources(this.MmIndex, "MmIndex");
            // 
            // PLCToolBar
            // 
            resources.ApplyResources(this.PLCToolBar, "PLCToolBar");
            this.PLCToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.BnCodeToLad, this.BnLadToCode, this.BnInstWin, this.BnLadWin, this.BnDeviceWin, this.BnForceX,
                this.BnSymDisp, this.BnCmtType, this.BnOnline, this.BnMonitorLad, this.BnMonitorDev, this.BnRun, this.BnStop,
                this.BnReadPLC, this.BnWritePLC, this.BnFindPrv, this.tbSearchText, this.BnFindNext
            });
            this.PLCToolBar.Name = "PLCToolBar";
            // 
            // BnCodeToLad
            // 
            resources.ApplyResources(this.BnCodeToLad, "BnCodeToLad");
            this.BnCodeToLad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnCodeToLad.Image = global::MLCEditor.Properties.Resources.指令to階梯圖;
            this.BnCodeToLad.Name = "BnCodeToLad";
            // 
            // BnLadToCode
            // 
            resources.ApplyResources(this.BnLadToCode, "BnLadToCode");
            this.BnLadToCode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnLadToCode.Image = global::MLCEditor.Properties.Resources.階梯圖to指令;
            this.BnLadToCode.Name = "BnLadToCode";
            this.BnLadToCode.Click += new System.EventHandler(this.BnLadToCode_Click);
            // 
            // BnInstWin
            // 
            this.BnInstWin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnInstWin.Image = global::MLCEditor.Properties.Resources.指令模式;
            resources.ApplyResources(this.BnInstWin, "BnInstWin");
            this.BnInstWin.Name = "BnInstWin";
            // 
            // BnLadWin
            // 
            this.BnLadWin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnLadWin.Image = global::MLCEditor.Properties.Resources.階梯圖模式;
            resources.ApplyResources(this.BnLadWin, "BnLadWin");
            this.BnLadWin.Name = "BnLadWin";
            this.BnLadWin.Click += new System.EventHandler(this.BnLadWin_Click);
            // 
            // BnDeviceWin
            // 
            this.BnDeviceWin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnDeviceWin.Image = global::MLCEditor.Properties.Resources.裝置監控視窗;
            resources.ApplyResources(this.BnDeviceWin, "BnDeviceWin");
            this.BnDeviceWin.Name = "BnDeviceWin";
            // 
            // BnForceX
            // 
            this.BnForceX.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnForceX.Image = global::MLCEditor.Properties.Resources.X輸入繼電器強制設定;
            resources.ApplyResources(this.BnForceX, "BnForceX");
            this.BnForceX.Name = "BnForceX";
            // 
            // BnSymDisp
            // 
            this.BnSymDisp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnSymDisp.Image = global::MLCEditor.Properties.Resources.符號顯示模式1;
            resources.ApplyResources(this.BnSymDisp, "BnSymDisp");
            this.BnSymDisp.Name = "BnSymDisp";
            this.BnSymDisp.Click += new System.EventHandler(this.BnSymDisp_Click);
            // 
            // BnCmtType
            // 
            this.BnCmtType.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnCmtType.Image = global::MLCEditor.Properties.Resources.註解顯示;
            resources.ApplyResources(this.BnCmtType, "BnCmtType");
            this.BnCmtType.Name = "BnCmtType";
            this.BnCmtType.Click += new System.EventHandler(this.BnCmtType_Click);
            // 
            // BnOnline
            // 
            this.BnOnline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnOnline.Image = global::MLCEditor.Properties.Resources.連線模式;
            resources.ApplyResources(this.BnOnline, "BnOnline");
            this.BnOnline.Name = "BnOnline";
            this.BnOnline.Click += new System.EventHandler(this.BnOnline_Click);
            // 
            // BnMonitorLad
            // 
            this.BnMonitorLad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnMonitorLad.Image = global::MLCEditor.Properties.Resources.階梯圖監控;
            resources.ApplyResources(this.BnMonitorLad, "BnMonitorLad");
            this.BnMonitorLad.Name = "BnMonitorLad";
            this.BnMonitorLad.Click += new System.EventHandler(this.BnMonitorLad_Click);
            // 
            // BnMonitorDev
            // 
            this.BnMonitorDev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.BnMonitorDev, "BnMonitorDev");
            this.BnMonitorDev.Image = global::MLCEditor.Properties.Resources.裝置監控;
            this.BnMonitorDev.Name = "BnMonitorDev";
            this.BnMonitorDev.Click += new System.EventHandler(this.BnMonitorDev_Click);
            // 
            // BnRun
            // 
            this.BnRun.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnRun.Image = global::MLCEditor.Properties.Resources.執行;
            resources.ApplyResources(this.BnRun, "BnRun");
            this.BnRun.Name = "BnRun";
            this.BnRun.Click += new System.EventHandler(this.MmRun_Click);
            // 
            // BnStop
            // 
            this.BnStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnStop.Image = global::MLCEditor.Properties.Resources.停止;
            resources.ApplyResources(this.BnStop, "BnStop");
            this.BnStop.Name = "BnStop";
            this.BnStop.Click += new System.EventHandler(this.MmStop_Click);
            // 
            // BnReadPLC
            // 
            this.BnReadPLC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnReadPLC.Image = global::MLCEditor.Properties.Resources.程式上傳1;
            resources.ApplyResources(this.BnReadPLC, "BnReadPLC");
            this.BnReadPLC.Name = "BnReadPLC";
            this.BnReadPLC.Click += new System.EventHandler(this.BnReadPLC_Click);
            // 
            // BnWritePLC
            // 
            this.BnWritePLC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.BnWritePLC, "BnWritePLC");
            this.BnWritePLC.Image = global::MLCEditor.Properties.Resources.程式下載1;
            this.BnWritePLC.Name = "BnWritePLC";
            this.BnWritePLC.Click += new System.EventHandler(this.BnWritePLC_Click);
            // 
            // BnFindPrv
            // 
            this.BnFindPrv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnFindPrv.Image = global::MLCEditor.Properties.Resources.匯出;
            this.BnFindPrv.Name = "BnFindPrv";
            resources.ApplyResources(this.BnFindPrv, "BnFindPrv");
            this.BnFindPrv.Click += new System.EventHandler(this.MmFindPrv_Click);
            // 
            // tbSearchText
            // 
            resources.ApplyResources(this.tbSearchText, "tbSearchText");
            this.tbSearchText.Name = "tbSearchText";
            // Mono sizes a toolbar text box by its text: empty, it got no width and was never shown.
            this.tbSearchText.TextBox.MinimumSize = this.tbSearchText.Size;
            // 
            // BnFindNext
            // 
            this.BnFindNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnFindNext.Image = global::MLCEditor.Properties.Resources.匯入;
            this.BnFindNext.Name = "BnFindNext";
            resources.ApplyResources(this.BnFindNext, "BnFindNext");
            this.BnFindNext.Click += new System.EventHandler(this.MmFindNext_Click);
            // 
            // CommonBar
            // 
            this.CommonBar.AllowDrop = true;
            this.CommonBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.BnNew, this.BnOpen, this.BnSave, this.BnPrinter, this.BnUndo, this.BnRedo, this.BnCut, this.BnCopy,
                this.BnPaste, this.BnJump, this.BnRep, this.BnZoomIn, this.BnZoomOut, this.說明LToolStripButton
            });
            resources.ApplyResources(this.CommonBar, "CommonBar");
            this.CommonBar.Name = "CommonBar";
            // 
            // BnNew
            // 
            this.BnNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnNew.Image = global::MLCEditor.Properties.Resources.開啟新檔;
            resources.ApplyResources(this.BnNew, "BnNew");
            this.BnNew.Name = "BnNew";
            this.BnNew.Click += new System.EventHandler(this.MmNew_Click);
            // 
            // BnOpen
            // 
            this.BnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnOpen.Image = global::MLCEditor.Properties.Resources.開啟舊檔;
            resources.ApplyResources(this.BnOpen, "BnOpen");
            this.BnOpen.Name = "BnOpen";
            this.BnOpen.Click += new System.EventHandler(this.MmOpen_Click);
            // 
            // BnSave
            // 
            this.BnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnSave.Image = global::MLCEditor.Properties.Resources.儲存;
            resources.ApplyResources(this.BnSave, "BnSave");
            this.BnSave.Name = "BnSave";
            this.BnSave.Click += new System.EventHandler(this.MmSave_Click);
            // 
            // BnPrinter
            // 
            this.BnPrinter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnPrinter.Image = global::MLCEditor.Properties.Resources.列印;
            resources.ApplyResources(this.BnPrinter, "BnPrinter");
            this.BnPrinter.Name = "BnPrinter";
            this.BnPrinter.Click += new System.EventHandler(this.MmPrn_Click);
            // 
            // BnUndo
            // 
            this.BnUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnUndo.Image = global::MLCEditor.Properties.Resources.復原;
            resources.ApplyResources(this.BnUndo, "BnUndo");
            this.BnUndo.Name = "BnUndo";
            this.BnUndo.Click += new System.EventHandler(this.MmUndo_Click);
            // 
            // BnRedo
            // 
            this.BnRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnRedo.Image = global::MLCEditor.Properties.Resources.重做;
            resources.ApplyResources(this.BnRedo, "BnRedo");
            this.BnRedo.Name = "BnRedo";
            this.BnRedo.Click += new System.EventHandler(this.MmRedo_Click);
            // 
            // BnCut
            // 
            this.BnCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnCut.Image = global::MLCEditor.Properties.Resources.剪下;
            resources.ApplyResources(this.BnCut, "BnCut");
            this.BnCut.Name = "BnCut";
            this.BnCut.Click += new System.EventHandler(this.MmCut_Click);
            // 
            // BnCopy
            // 
            this.BnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnCopy.Image = global::MLCEditor.Properties.Resources.複製;
            resources.ApplyResources(this.BnCopy, "BnCopy");
            this.BnCopy.Name = "BnCopy";
            this.BnCopy.Click += new System.EventHandler(this.MmCopy_Click);
            // 
            // BnPaste
            // 
            this.BnPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnPaste.Image = global::MLCEditor.Properties.Resources.貼上;
            resources.ApplyResources(this.BnPaste, "BnPaste");
            this.BnPaste.Name = "BnPaste";
            this.BnPaste.Click += new System.EventHandler(this.MmPaste_Click);
            // 
            // BnJump
            // 
            this.BnJump.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnJump.Image = global::MLCEditor.Properties.Resources.跳躍;
            resources.ApplyResources(this.BnJump, "BnJump");
            this.BnJump.Name = "BnJump";
            this.BnJump.Click += new System.EventHandler(this.MmJump_Click);
            // 
            // BnRep
            // 
            this.BnRep.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnRep.Image = global::MLCEditor.Properties.Resources.尋找;
            resources.ApplyResources(this.BnRep, "BnRep");
            this.BnRep.Name = "BnRep";
            this.BnRep.Click += new System.EventHandler(this.MmRep_Click);
            // 
            // BnZoomIn
            // 
            this.BnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnZoomIn.Image = global::MLCEditor.Properties.Resources.放大;
            resources.ApplyResources(this.BnZoomIn, "BnZoomIn");
            this.BnZoomIn.Name = "BnZoomIn";
            this.BnZoomIn.Click += new System.EventHandler(this.MmZoomIn_Click);
            // 
            // BnZoomOut
            // 
            this.BnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BnZoomOut.Image = global::MLCEditor.Properties.Resources.縮小;
            resources.ApplyResources(this.BnZoomOut, "BnZoomOut");
            this.BnZoomOut.Name = "BnZoomOut";
            this.BnZoomOut.Click += new System.EventHandler(this.MmZoomOut_Click);
            // 
            // 說明LToolStripButton
            // 
            this.說明LToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.說明LToolStripButton, "說明LToolStripButton");
            this.說明LToolStripButton.Name = "說明LToolStripButton";
            // 
            // LadToolBar
            // 
            this.LadToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.tsbLD, this.tsbLDI, this.tsbLDP, this.tsbLDF, this.tsbAPP, this.tsbOUT, this.tsbHLine, this.tsbVLine,
                this.tsbSvVline, this.tsbINV, this.tsbCMP, this.tsbDelLine, this.tsbDelSvline, this.tsbNCApp
            });
            resources.ApplyResources(this.LadToolBar, "LadToolBar");
            this.LadToolBar.Name = "LadToolBar";
            // 
            // tsbLD
            // 
            this.tsbLD.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbLD, "tsbLD");
            this.tsbLD.Name = "tsbLD";
            this.tsbLD.Tag = "LD";
            this.tsbLD.Click += new System.EventHandler(this.tsbLD_Click);
            // 
            // tsbLDI
            // 
            this.tsbLDI.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbLDI, "tsbLDI");
            this.tsbLDI.Name = "tsbLDI";
            this.tsbLDI.Tag = "LDI";
            this.tsbLDI.Click += new System.EventHandler(this.tsbLD_Click);
            // 
            // tsbLDP
            // 
            this.tsbLDP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbLDP, "tsbLDP");
            this.tsbLDP.Name = "tsbLDP";
            this.tsbLDP.Tag = "LDP";
            this.tsbLDP.Click += new System.EventHandler(this.tsbLD_Click);
            // 
            // tsbLDF
            // 
            this.tsbLDF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbLDF, "tsbLDF");
            this.tsbLDF.Name = "tsbLDF";
            this.tsbLDF.Tag = "LDF";
            this.tsbLDF.Click += new System.EventHandler(this.tsbLD_Click);
            // 
            // tsbAPP
            // 
            this.tsbAPP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbAPP, "tsbAPP");
            this.tsbAPP.Name = "tsbAPP";
            this.tsbAPP.Tag = "5";
            this.tsbAPP.Click += new System.EventHandler(this.tsbAPP_Click);
            // 
            // tsbOUT
            // 
            this.tsbOUT.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbOUT, "tsbOUT");
            this.tsbOUT.Name = "tsbOUT";
            this.tsbOUT.Tag = "OUT";
            this.tsbOUT.Click += new System.EventHandler(this.tsbLD_Click);
            // 
            // tsbHLine
            // 
            this.tsbHLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbHLine, "tsbHLine");
            this.tsbHLine.Name = "tsbHLine";
            this.tsbHLine.Tag = "HLine";
            this.tsbHLine.Click += new System.EventHandler(this.tsbLD_Click);
            // 
            // tsbVLine
            // 
            this.tsbVLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbVLine, "tsbVLine");
            this.tsbVLine.Name = "tsbVLine";
            this.tsbVLine.Tag = "VLine";
            this.tsbVLine.Click += new System.EventHandler(this.tsbLD_Click);
            // 
            // tsbSvVline
            // 
            this.tsbSvVline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbSvVline, "tsbSvVline");
            this.tsbSvVline.Name = "tsbSvVline";
            this.tsbSvVline.Tag = "SvVLine";
            this.tsbSvVline.Click += new System.EventHandler(this.tsbLD_Click);
            // 
            // tsbINV
            // 
            this.tsbINV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbINV, "tsbINV");
            this.tsbINV.Name = "tsbINV";
            this.tsbINV.Tag = "INV";
            this.tsbINV.Click += new System.EventHandler(this.tsbLD_Click);
            // 
            // tsbCMP
            // 
            this.tsbCMP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbCMP, "tsbCMP");
            this.tsbCMP.Name = "tsbCMP";
            // 
            // tsbDelLine
            // 
            this.tsbDelLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbDelLine, "tsbDelLine");
            this.tsbDelLine.Name = "tsbDelLine";
            this.tsbDelLine.Tag = "DelVLine";
            this.tsbDelLine.Click += new System.EventHandler(this.tsbLD_Click);
            // 
            // tsbDelSvline
            // 
            this.tsbDelSvline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbDelSvline, "tsbDelSvline");
            this.tsbDelSvline.Name = "tsbDelSvline";
            this.tsbDelSvline.Tag = "SvDelVLine";
            this.tsbDelSvline.Click += new System.EventHandler(this.tsbLD_Click);
            // 
            // tsbNCApp
            // 
            this.tsbNCApp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbNCApp, "tsbNCApp");
            this.tsbNCApp.Name = "tsbNCApp";
            // 
            // MainStatusStrip
            // 
            this.MainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.StatusLabel1, this.tslModeItem,
                this.tslCursorItem, this.tslSizeItem, this.tslMachineItem, this.tslMonitorItem, this.tslProgressItem,
                this.tsTimeSpan
            });
            resources.ApplyResources(this.MainStatusStrip, "MainStatusStrip");
            this.MainStatusStrip.Name = "MainStatusStrip";
            // 
            // StatusLabel1
            // 
            resources.ApplyResources(this.StatusLabel1, "StatusLabel1");
            this.StatusLabel1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.StatusLabel1.Name = "StatusLabel1";
            // 
            // tslModeItem
            // 
            resources.ApplyResources(this.tslModeItem, "tslModeItem");
            this.tslModeItem.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tslModeItem.Name = "tslModeItem";
            // 
            // tslCursorItem
            // 
            resources.ApplyResources(this.tslCursorItem, "tslCursorItem");
            this.tslCursorItem.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tslCursorItem.Name = "tslCursorItem";
            // 
            // tslSizeItem
            // 
            resources.ApplyResources(this.tslSizeItem, "tslSizeItem");
            this.tslSizeItem.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tslSizeItem.Name = "tslSizeItem";
            // 
            // tslMachineItem
            // 
            resources.ApplyResources(this.tslMachineItem, "tslMachineItem");
            this.tslMachineItem.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tslMachineItem.Name = "tslMachineItem";
            // 
            // tslMonitorItem
            // 
            resources.ApplyResources(this.tslMonitorItem, "tslMonitorItem");
            this.tslMonitorItem.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tslMonitorItem.Name = "tslMonitorItem";
            // 
            // tslProgressItem
            // 
            this.tslProgressItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.tslProgressItem, "tslProgressItem");
            this.tslProgressItem.Name = "tslProgressItem";
            // 
            // tsTimeSpan
            // 
            this.tsTimeSpan.Name = "tsTimeSpan";
            resources.ApplyResources(this.tsTimeSpan, "tsTimeSpan");
            this.tsTimeSpan.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            // 
            // lb_OutputMsg
            // 
            resources.ApplyResources(this.lb_OutputMsg, "lb_OutputMsg");
            this.lb_OutputMsg.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lb_OutputMsg.Name = "lb_OutputMsg";
            this.lb_OutputMsg.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lb_OutputMsg_DrawItem);
            this.lb_OutputMsg.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lb_OutputMsg_MouseDoubleClick);
            // 
            // OpenDlg
            // 
            this.OpenDlg.DefaultExt = "gmc";
            resources.ApplyResources(this.OpenDlg, "OpenDlg");
            this.OpenDlg.FileOk += new System.ComponentModel.CancelEventHandler(this.OpenDlg_FileOk);
            // 
            // SaveDlg
            // 
            this.SaveDlg.DefaultExt = "gmc";
            resources.ApplyResources(this.SaveDlg, "SaveDlg");
            this.SaveDlg.FileOk += new System.ComponentModel.CancelEventHandler(this.SaveDlg_FileOk);
            // 
            // pal_OutputMsg
            // 
            this.pal_OutputMsg.Controls.Add(this.toolStrip1);
            this.pal_OutputMsg.Controls.Add(this.lb_OutputMsg);
            resources.ApplyResources(this.pal_OutputMsg, "pal_OutputMsg");
            this.pal_OutputMsg.Name = "pal_OutputMsg";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.tsbtnCloseCompilePanel});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // tsbtnCloseCompilePanel
            // 
            this.tsbtnCloseCompilePanel.AutoToolTip = false;
            this.tsbtnCloseCompilePanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnCloseCompilePanel.Image = global::MLCEditor.Properties.Resources.close;
            resources.ApplyResources(this.tsbtnCloseCompilePanel, "tsbtnCloseCompilePanel");
            this.tsbtnCloseCompilePanel.Name = "tsbtnCloseCompilePanel";
            this.tsbtnCloseCompilePanel.Click += new System.EventHandler(this.tsbtnCloseCompilePanel_Click);
            // 
            // splitter_OutputWin
            // 
            resources.ApplyResources(this.splitter_OutputWin, "splitter_OutputWin");
            this.splitter_OutputWin.Name = "splitter_OutputWin";
            this.splitter_OutputWin.TabStop = false;
            // 
            // ppdPrintPreview
            // 
            resources.ApplyResources(this.ppdPrintPreview, "ppdPrintPreview");
            this.ppdPrintPreview.Document = this.pdPrint;
            this.ppdPrintPreview.Name = "ppdPrintPreview";
            // 
            // pdgPrintSetup
            // 
            this.pdgPrintSetup.AllowSomePages = true;
            this.pdgPrintSetup.Document = this.pdPrint;
            this.pdgPrintSetup.UseEXDialog = true;
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tpg1);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.MouseEnter += new System.EventHandler(this.tabControl1_MouseEnter);
            this.tabControl1.MouseLeave += new System.EventHandler(this.tabControl1_MouseLeave);
            // 
            // tpg1
            // 
            this.tpg1.Controls.Add(this.treeView1);
            this.tpg1.Controls.Add(this.msPin);
            resources.ApplyResources(this.tpg1, "tpg1");
            this.tpg1.Name = "tpg1";
            this.tpg1.UseVisualStyleBackColor = true;
            // 
            // treeView1
            // 
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.ImageList = this.imgList;
            this.treeView1.LineColor = System.Drawing.Color.DimGray;
            this.treeView1.Name = "treeView1";
            this.treeView1.ShowNodeToolTips = true;
            this.treeView1.TabStop = false;
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            // 
            // imgList
            // 
            this.imgList.Images.AddStrip((System.Drawing.Image) (resources.GetObject("imgList.ImageStrip")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "Pin.png");
            this.imgList.Images.SetKeyName(1, "Pinleft.png");
            this.imgList.Images.SetKeyName(2, "階梯圖模式.ico");
            this.imgList.Images.SetKeyName(3, "開啟舊檔.ico");
            this.imgList.Images.SetKeyName(4, "裝置註解.ico");
            this.imgList.Images.SetKeyName(5, "中斷指標.ico");
            this.imgList.Images.SetKeyName(6, "列註解.ico");
            this.imgList.Images.SetKeyName(7, "程式標題.ico");
            // 
            // msPin
            // 
            resources.ApplyResources(this.msPin, "msPin");
            this.msPin.BackColor = System.Drawing.Color.DarkGray;
            this.msPin.GripMargin = new System.Windows.Forms.Padding(0);
            this.msPin.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.pin});
            this.msPin.Name = "msPin";
            // 
            // pin
            // 
            this.pin.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.pin.CheckOnClick = true;
            this.pin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pin.Name = "pin";
            resources.ApplyResources(this.pin, "pin");
            this.pin.Click += new System.EventHandler(this.pinToolStripMenuItem_Click);
            // 
            // cmsSubLad
            // 
            this.cmsSubLad.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
                {this.tsmiImport, this.tsmiExport, this.tsmiDelete, this.tsmiInfo});
            this.cmsSubLad.Name = "cmsSubLad";
            resources.ApplyResources(this.cmsSubLad, "cmsSubLad");
            // 
            // tsmiImport
            // 
            this.tsmiImport.Image = global::MLCEditor.Properties.Resources.匯入;
            this.tsmiImport.Name = "tsmiImport";
            resources.ApplyResources(this.tsmiImport, "tsmiImport");
            this.tsmiImport.Click += new System.EventHandler(this.Import_Click);
            // 
            // tsmiExport
            // 
            this.tsmiExport.Image = global::MLCEditor.Properties.Resources.匯出;
            this.tsmiExport.Name = "tsmiExport";
            resources.ApplyResources(this.tsmiExport, "tsmiExport");
            this.tsmiExport.Click += new System.EventHandler(this.Export_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Image = global::MLCEditor.Properties.Resources.刪除;
            this.tsmiDelete.Name = "tsmiDelete";
            resources.ApplyResources(this.tsmiDelete, "tsmiDelete");
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // tsmiInfo
            // 
            this.tsmiInfo.Name = "tsmiInfo";
            resources.ApplyResources(this.tsmiInfo, "tsmiInfo");
            this.tsmiInfo.Click += new System.EventHandler(this.tsmiInfo_Click);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
            this.splitter1.MouseEnter += new System.EventHandler(this.splitter1_MouseEnter);
            this.splitter1.MouseLeave += new System.EventHandler(this.splitter1_MouseLeave);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.LadToolBar);
            this.Controls.Add(this.PLCToolBar);
            this.Controls.Add(this.CommonBar);
            this.Controls.Add(this.splitter_OutputWin);
            this.Controls.Add(this.pal_OutputMsg);
            this.Controls.Add(this.MainStatusStrip);
            this.Controls.Add(this.PLCMainMenu);
            this.DoubleBuffered = true;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.PLCMainMenu;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
            this.PLCMainMenu.ResumeLayout(false);
            this.PLCMainMenu.PerformLayout();
            this.PLCToolBar.ResumeLayout(false);
            this.PLCToolBar.PerformLayout();
            this.CommonBar.ResumeLayout(false);
            this.CommonBar.PerformLayout();
            this.LadToolBar.ResumeLayout(false);
            this.LadToolBar.PerformLayout();
            this.MainStatusStrip.ResumeLayout(false);
            this.MainStatusStrip.PerformLayout();
            this.pal_OutputMsg.ResumeLayout(false);
            this.pal_OutputMsg.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpg1.ResumeLayout(false);
            this.msPin.ResumeLayout(false);
            this.msPin.PerformLayout();
            this.cmsSubLad.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        internal MenuStrip PLCMainMenu;
        internal ToolStripMenuItem FileMenu;
        internal ToolStripMenuItem MmNew;
        internal ToolStripMenuItem MmOpen;
        internal ToolStripMenuItem MmSave;
        internal ToolStripMenuItem MmSaveAs;
        internal ToolStripMenuItem MmClose;
        internal MyToolStripSeparator toolStripSeparator1;
        internal ToolStripMenuItem MmCompare;
        internal MyToolStripSeparator toolStripSeparator2;
        internal ToolStripMenuItem MmPrn;
        internal ToolStripMenuItem MmPrnSet;
        internal ToolStripMenuItem MmExit;
        internal MyToolStripSeparator toolStripSeparator3;
        internal ToolStripMenuItem EditMenu;
        internal ToolStripMenuItem MmUndo;
        internal ToolStripMenuItem MmRedo;
        internal MyToolStripSeparator toolStripSeparator4;
        internal ToolStripMenuItem MmCut;
        internal ToolStripMenuItem MmCopy;
        internal ToolStripMenuItem MmPaste;
        internal ToolStripMenuItem MmDel;
        internal ToolStripMenuItem MmSelAll;
        internal MyToolStripSeparator toolStripSeparator5;
        internal ToolStripMenuItem MmInsBk;
        internal ToolStripMenuItem MmInsLine;
        internal ToolStripMenuItem MmDelLine;
        internal ToolStripMenuItem MmDelVline;
        internal MyToolStripSeparator toolStripSeparator6;
        internal ToolStripMenuItem MmPrgTitle;
        internal ToolStripMenuItem MmLineCmt;
        internal ToolStripMenuItem MmCmtWin;
        internal ToolStripMenuItem MmDevConvert;
        internal ToolStripMenuItem ViewMenu;
        internal ToolStripMenuItem MmToolBar;
        internal ToolStripMenuItem MmEditTool;
        internal ToolStripMenuItem MmPLCTool;
        internal ToolStripMenuItem MmLadTool;
        internal ToolStripMenuItem MmStatusBar;
        internal ToolStripMenuItem MmOutputWin;
        internal ToolStripMenuItem MmDigType;
        internal ToolStripMenuItem Dig10;
        internal ToolStripMenuItem UnsignedDig10;
        internal ToolStripMenuItem Dig16;
        internal ToolStripMenuItem Dig2;
        internal ToolStripMenuItem folatToolStripMenuItem;
        internal ToolStripMenuItem MmWinSize;
        internal ToolStripMenuItem MmZoomIn;
        internal ToolStripMenuItem MmZoomOut;
        internal MyToolStripSeparator toolStripSeparator7;
        internal ToolStripMenuItem MmMatchSize;
        internal ToolStripMenuItem Size50;
        internal ToolStripMenuItem Size75;
        internal ToolStripMenuItem Size100;
        internal ToolStripMenuItem Size125;
        internal ToolStripMenuItem Size150;
        internal ToolStripMenuItem Size175;
        internal ToolStripMenuItem Size200;
        internal MyToolStripSeparator toolStripSeparator8;
        internal ToolStripMenuItem MmInstWin;
        internal ToolStripMenuItem MmLadWin;
        internal ToolStripMenuItem MmDeviceWin;
        internal ToolStripMenuItem MmDevUsedWin;
        internal ToolStripMenuItem MmCmtType;
        internal ToolStripMenuItem MmSymMode;
        internal ToolStripMenuItem SearchMenu;
        internal ToolStripMenuItem MmFindPrv;
        internal ToolStripMenuItem MmFindNext;
        internal ToolStripMenuItem MmJump;
        internal ToolStripMenuItem MmRep;
        internal ToolStripMenuItem MmGoTop;
        internal ToolStripMenuItem MmGoEnd;
        internal ToolStripMenuItem CompileMenu;
        internal ToolStripMenuItem MmLadToCode;
        internal ToolStripMenuItem MmCodeToLad;
        internal ToolStripMenuItem CommentMenu;
        internal ToolStripMenuItem MmDevCmt;
        internal ToolStripMenuItem MmBkCmt;
        internal ToolStripMenuItem chineseLanguageTranslateToolStripMenuItem;
        internal ToolStripMenuItem simplifiedChineseTransdionalChineseToolStripMenuItem;
        internal ToolStripMenuItem transditionalChineseSimplifiedChineseToolStripMenuItem;
        internal ToolStripMenuItem CommMenu;
        internal ToolStripMenuItem MmTrans;
        internal ToolStripMenuItem MmCodeVerify;
        internal ToolStripMenuItem MmPassWd;
        internal ToolStripMenuItem MmRun;
        internal ToolStripMenuItem MmStop;
        internal ToolStripMenuItem MmMonitorLad;
        internal ToolStripMenuItem MmMonitorDev;
        internal ToolStripMenuItem MmForceDev;
        internal ToolStripMenuItem MmSetVal;
        internal ToolStripMenuItem MmViewReg;
        internal ToolStripMenuItem MmViewBit;
        internal ToolStripMenuItem MmBaudRateTest;
        internal ToolStripMenuItem MmPlcInfo;
        internal ToolStripMenuItem MmViewDevice;
        internal ToolStripMenuItem OptionMenu;
        internal ToolStripMenuItem MmCommSet;
        internal ToolStripMenuItem MmPlcType;
        internal ToolStripMenuItem setupLanguageToolStripMenuItem;
        internal ToolStripMenuItem traditionalLanguageToolStripMenuItem;
        internal ToolStripMenuItem simplifiedChineseToolStripMenuItem;
        internal ToolStripMenuItem englishToolStripMenuItem;
        internal ToolStripMenuItem optionToolStripMenuItem;
        internal ToolStripMenuItem networkToolStripMenuItem;
        internal ToolStripMenuItem WinMenu;
        internal ToolStripMenuItem MmCascade;
        internal ToolStripMenuItem MmHorzTile;
        internal ToolStripMenuItem MmVertTile;
        internal MyToolStripSeparator toolStripSeparator9;
        internal ToolStripMenuItem HelpMenu;
        internal ToolStripMenuItem MmAbout;
        internal ToolStripMenuItem MmAuxilary;
        internal ToolStripMenuItem MmAppLookUp;
        internal ToolStripMenuItem MmIndex;
        internal ToolStrip PLCToolBar;
        internal ToolStripButton BnCodeToLad;
        internal ToolStripButton BnLadToCode;
        internal ToolStripButton BnInstWin;
        internal ToolStripButton BnLadWin;
        internal ToolStripButton BnDeviceWin;
        internal ToolStripButton BnForceX;
        internal ToolStripButton BnSymDisp;
        internal ToolStripButton BnCmtType;
        internal ToolStripButton BnOnline;
        internal ToolStripButton BnMonitorLad;
        internal ToolStripButton BnMonitorDev;
        internal ToolStripButton BnRun;
        internal ToolStripButton BnStop;
        internal ToolStripButton BnReadPLC;
        internal ToolStripButton BnWritePLC;
        internal ToolStripButton BnFindPrv;
        internal ToolStripTextBox tbSearchText;
        internal ToolStripButton BnFindNext;
        internal ToolStrip CommonBar;
        internal ToolStripButton BnNew;
        internal ToolStripButton BnOpen;
        internal ToolStripButton BnSave;
        internal ToolStripButton BnPrinter;
        internal ToolStripButton BnUndo;
        internal ToolStripButton BnRedo;
        internal ToolStripButton BnCut;
        internal ToolStripButton BnCopy;
        internal ToolStripButton BnPaste;
        internal ToolStripButton BnJump;
        internal ToolStripButton BnRep;
        internal ToolStripButton BnZoomIn;
        internal ToolStripButton BnZoomOut;
        internal ToolStripButton 說明LToolStripButton;
        internal ToolStrip LadToolBar;
        internal ToolStripButton tsbLD;
        internal ToolStripButton tsbLDI;
        internal ToolStripButton tsbLDP;
        internal ToolStripButton tsbLDF;
        internal ToolStripButton tsbAPP;
        internal ToolStripButton tsbOUT;
        internal ToolStripButton tsbHLine;
        internal ToolStripButton tsbVLine;
        internal ToolStripButton tsbSvVline;
        internal ToolStripButton tsbINV;
        internal ToolStripButton tsbCMP;
        internal ToolStripButton tsbDelLine;
        internal ToolStripButton tsbDelSvline;
        internal ToolStripButton tsbNCApp;
        internal StatusStrip MainStatusStrip;
        internal ToolStripStatusLabel StatusLabel1;
        internal ToolStripStatusLabel tslModeItem;
        internal ToolStripStatusLabel tslCursorItem;
        internal ToolStripStatusLabel tslSizeItem;
        internal ToolStripStatusLabel tslMachineItem;
        internal ToolStripStatusLabel tslMonitorItem;
        internal ToolStripProgressBar tslProgressItem;
        internal ToolStripStatusLabel tsTimeSpan;
        internal ListBox lb_OutputMsg;
        internal OpenFileDialog OpenDlg;
        internal SaveFileDialog SaveDlg;
        internal Panel pal_OutputMsg;
        internal ToolStrip toolStrip1;
        internal ToolStripButton tsbtnCloseCompilePanel;
        internal Splitter splitter_OutputWin;
        internal PrintDocument pdPrint;
        internal PrintPreviewDialog ppdPrintPreview;
        internal PrintDialog pdgPrintSetup;
        internal TabControl tabControl1;
        internal TabPage tpg1;
        internal TreeView treeView1;
        internal ImageList imgList;
        internal MenuStrip msPin;
        internal ToolStripMenuItem pin;
        internal ContextMenuStrip cmsSubLad;
        internal ToolStripMenuItem tsmiImport;
        internal ToolStripMenuItem tsmiExport;
        internal ToolStripMenuItem tsmiDelete;
        internal ToolStripMenuItem tsmiInfo;
        internal Splitter splitter1;
        internal Timer timer1;
        private System.ComponentModel.IContainer components;
    }
}
