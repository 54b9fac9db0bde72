/*
 * Edits text files too large to hold in memory. Loading scans the file once and keeps only the
 * byte offset where each line starts, in chunked lists; unedited lines are read back through an
 * open StreamReader when needed, and edited lines are kept as strings beside their offsets, marked
 * by an offset of -1. The RichTextBox holds only a window of m_nLimitLine lines starting at
 * vScrollBar1.Value: UpdateView fills it from the model, and SyncList, run on TextChanged and key
 * presses, copies what the user typed back into the model. The selection is kept in document
 * coordinates in m_ptStart and m_ptEnd, and CalSelectionRange maps it onto the window. Each edit
 * pushes an UNDO step holding the old text of the affected lines, and undoing a step pushes its
 * opposite onto the redo list; saving writes a temporary file, replaces the target and reloads it,
 * which also empties both lists.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;
using System.IO.Compression;
using System.Drawing.Drawing2D;
using System.Xml;

namespace HugeTextEditor
{
    /// <summary>
    /// The editor window; it owns the line model, the visible window, the selection, undo and redo,
    /// and file loading and saving, all as members of this one form.
    /// </summary>
    public class FormMain : Form
    {
        /// <summary>
        /// A document position. X is the column within a line and Y the zero-based line index, a
        /// long to match the Int64 line indexes the model's accessors take.
        /// </summary>
        public struct PosXY
        {
            public int X;
            public long Y;
            public PosXY(int x, long y)
            {
                X = x;
                Y = y;
            }
        };
        /// <summary>
        /// One undo or redo step. listText holds the text that lines posStart.Y through posEnd.Y
        /// had when the step was pushed. When bDelete is true, undoing the step puts removed text
        /// back. When it is false, undoing removes lines that were added, or, for a single line,
        /// sets that line back to its saved text.
        /// </summary>
        public struct UNDO
        {
            public bool bDelete;
            public PosXY posStart;
            public PosXY posEnd;
            public List<string> listText;
            /// <summary>
            /// -1 means the step is undone on its own; steps in a row that share any other value
            /// are undone together by UnDo.
            /// </summary>
            public int nGroupIndex;
            /// <summary>
            /// True when the step covered one line. It is carried over to the opposite step, but
            /// UnDo2 restores the same way whatever its value.
            /// </summary>
            public bool bByLine;
        };
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox richTextBoxEditor;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.Button buttonWrite;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem FileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OpenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CloseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripButton toolStripButtonOpen;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.ToolStripMenuItem 關於ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 關於ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripButton toolStripButtonSearch;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        /// <summary>
        /// Runs while the mouse button is held in the editor. Its Tick handler, timer1_Tick,
        /// scrolls the window during a drag selection.
        /// </summary>
        private System.Windows.Forms.Timer timerScroll;
        private System.Windows.Forms.ToolStripMenuItem NewFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveAtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CloseCurToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EditToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CopyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SelAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SearchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ReplaceToolStripMenuItem;
        /// <summary>
        /// Turns the shared CProgressGlobal values into a percentage for progressBarFind, working
        /// from a worker thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerProgress;
        private System.Windows.Forms.Timer timerProgress;
        private System.Windows.Forms.ToolStripMenuItem UndoToolStripMenuItem;
        private System.Windows.Forms.FontDialog fontDialogEdit;
        private System.Windows.Forms.ToolStripMenuItem StyleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RecentFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonUndo;
        private System.Windows.Forms.ToolStripButton toolStripButtonRedo;
        private System.Windows.Forms.ToolStripMenuItem FontToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonNew;
        private System.Windows.Forms.ToolStripMenuItem RedoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        /// <summary>
        /// Gutter at the left of the editor that shows the numbers of the visible lines;
        /// UpdateLineNumView fills it and sets its width.
        /// </summary>
        private MyRichTextBox richTextBoxLineNum;
        private System.Windows.Forms.ToolStripMenuItem EncodingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ASCIIToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DefaultEncodingToolStripMenuItem;
        /// <summary>
        /// Progress bar in the status area, shown while Search and Replace walk the lines.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBarFind;
        private System.Windows.Forms.ToolStripButton toolStripButtonReplace;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        /// <summary>
        /// Runs while the scroll bar holds mouse capture with the left button down. Its Tick
        /// handler, timer1_Tick_1, keeps scrolling when the pointer goes past the bar's ends.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Frees the designer components first; the reader is closed by the block below.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The document's reader holds the file open; a host that closes the editor frees it here.
            if (disposing && m_CurStream != null)
            {
                m_CurStream.Close();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.richTextBoxEditor = new System.Windows.Forms.RichTextBox();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.buttonWrite = new System.Windows.Forms.Button();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NewFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.SaveAtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.CloseCurToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RecentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.CloseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UndoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RedoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SelAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReplaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EncodingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ASCIIToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DefaultEncodingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.關於ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.關於ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMain = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSearch = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReplace = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRedo = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerScroll = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerProgress = new System.ComponentModel.BackgroundWorker();
            this.timerProgress = new System.Windows.Forms.Timer(this.components);
            this.fontDialogEdit = new System.Windows.Forms.FontDialog();
            this.progressBarFind = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.richTextBoxLineNum = new HugeTextEditor.MyRichTextBox();
            this.menuStrip1.SuspendLayout();
            this.toolStripMain.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // richTextBoxEditor
            // 
            this.richTextBoxEditor.CausesValidation = false;
            this.richTextBoxEditor.DetectUrls = false;
            this.richTextBoxEditor.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxEditor.HideSelection = false;
            this.richTextBoxEditor.ImeMode = System.Windows.Forms.ImeMode.On;
            this.richTextBoxEditor.Location = new System.Drawing.Point(69, 72);
            this.richTextBoxEditor.Margin = new System.Windows.Forms.Padding(4);
            this.richTextBoxEditor.Name = "richTextBoxEditor";
            this.richTextBoxEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedHorizontal;
            this.richTextBoxEditor.Size = new System.Drawing.Size(315, 342);
            this.richTextBoxEditor.TabIndex = 0;
            this.richTextBoxEditor.TabStop = false;
            this.richTextBoxEditor.Text = "";
            this.richTextBoxEditor.WordWrap = false;
            this.richTextBoxEditor.SelectionChanged += new System.EventHandler(this.richTextBox1_SelectionChanged);
            this.richTextBoxEditor.VScroll += new System.EventHandler(this.richTextBox1_VScroll);
            this.richTextBoxEditor.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            this.richTextBoxEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyDown);
            this.richTextBoxEditor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyUp);
            this.richTextBoxEditor.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseDoubleClick);
            this.richTextBoxEditor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseDown);
            this.richTextBoxEditor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.richTextBox1_MouseUp);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Location = new System.Drawing.Point(181, 471);
            this.buttonLoad.Margin = new System.Windows.Forms.Padding(4);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(112, 34);
            this.buttonLoad.TabIndex = 1;
            this.buttonLoad.TabStop = false;
            this.buttonLoad.Text = "Load";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Visible = false;
            // 
            // buttonWrite
            // 
            this.buttonWrite.Location = new System.Drawing.Point(301, 471);
            this.buttonWrite.Margin = new System.Windows.Forms.Padding(4);
            this.buttonWrite.Name = "buttonWrite";
            this.buttonWrite.Size = new System.Drawing.Size(112, 34);
            this.buttonWrite.TabIndex = 2;
            this.buttonWrite.TabStop = false;
            this.buttonWrite.Text = "Write";
            this.buttonWrite.UseVisualStyleBackColor = true;
            this.buttonWrite.Visible = false;
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(408, 51);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(18, 472);
            this.vScrollBar1.TabIndex = 3;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            this.vScrollBar1.MouseCaptureChanged += new System.EventHandler(this.vScrollBar1_MouseCaptureChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileToolStripMenuItem,
            this.EditToolStripMenuItem,
            this.StyleToolStripMenuItem,
            this.關於ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(426, 27);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.TabStopChanged += new System.EventHandler(this.menuStrip1_TabStopChanged);
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewFileToolStripMenuItem,
            this.OpenToolStripMenuItem,
            this.toolStripSeparator3,
            this.SaveAtToolStripMenuItem,
            this.SaveToolStripMenuItem,
            this.toolStripSeparator4,
            this.CloseCurToolStripMenuItem,
            this.RecentFilesToolStripMenuItem,
            this.toolStripSeparator5,
            this.CloseToolStripMenuItem});
            this.FileToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Alt)));
            this.FileToolStripMenuItem.Size = new System.Drawing.Size(73, 23);
            this.FileToolStripMenuItem.Text = "檔案(&F)";
            this.FileToolStripMenuItem.Click += new System.EventHandler(this.FileToolStripMenuItem_Click);
            // 
            // NewFileToolStripMenuItem
            // 
            this.NewFileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("NewFileToolStripMenuItem.Image")));
            this.NewFileToolStripMenuItem.Name = "NewFileToolStripMenuItem";
            this.NewFileToolStripMenuItem.Size = new System.Drawing.Size(190, 24);
            this.NewFileToolStripMenuItem.Text = "新檔案";
            this.NewFileToolStripMenuItem.Click += new System.EventHandler(this.NewFileToolStripMenuItem_Click);
            // 
            // OpenToolStripMenuItem
            // 
            this.OpenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("OpenToolStripMenuItem.Image")));
            this.OpenToolStripMenuItem.Name = "OpenToolStripMenuItem";
            this.OpenToolStripMenuItem.Size = new System.Drawing.Size(190, 24);
            this.OpenToolStripMenuItem.Text = "開啟舊檔";
            this.OpenToolStripMenuItem.Click += new System.EventHandler(this.OpenToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(187, 6);
            // 
            // SaveAtToolStripMenuItem
            // 
            this.SaveAtToolStripMenuItem.Name = "SaveAtToolStripMenuItem";
            this.SaveAtToolStripMenuItem.Size = new System.Drawing.Size(190, 24);
            this.SaveAtToolStripMenuItem.Text = "另存檔案";
            this.SaveAtToolStripMenuItem.Click += new System.EventHandler(this.SaveAtToolStripMenuItem_Click);
            // 
            // SaveToolStripMenuItem
            // 
            this.SaveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SaveToolStripMenuItem.Image")));
            this.SaveToolStripMenuItem.Name = "SaveToolStripMenuItem";
            this.SaveToolStripMenuItem.Size = new System.Drawing.Size(190, 24);
            this.SaveToolStripMenuItem.Text = "存檔";
            this.SaveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(187, 6);
            // 
            // CloseCurToolStripMenuItem
            // 
            this.CloseCurToolStripMenuItem.Name = "CloseCurToolStripMenuItem";
            this.CloseCurToolStripMenuItem.Size = new System.Drawing.Size(190, 24);
            this.CloseCurToolStripMenuItem.Text = "關閉";
            this.CloseCurToolStripMenuItem.Visible = false;
            // 
            // RecentFilesToolStripMenuItem
            // 
            this.RecentFilesToolStripMenuItem.Name = "RecentFilesToolStripMenuItem";
            this.RecentFilesToolStripMenuItem.Size = new System.Drawing.Size(190, 24);
            this.RecentFilesToolStripMenuItem.Text = "最近使用的檔案";
            this.RecentFilesToolStripMenuItem.Click += new System.EventHandler(this.RecentFilesToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(187, 6);
            // 
            // CloseToolStripMenuItem
            // 
            this.CloseToolStripMenuItem.Name = "CloseToolStripMenuItem";
            this.CloseToolStripMenuItem.Size = new System.Drawing.Size(190, 24);
            this.CloseToolStripMenuItem.Text = "結束";
            this.CloseToolStripMenuItem.Click += new System.EventHandler(this.CloseToolStripMenuItem_Click);
            // 
            // EditToolStripMenuItem
            // 
            this.EditToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UndoToolStripMenuItem,
            this.RedoToolStripMenuItem,
            this.toolStripSeparator1,
            this.CopyToolStripMenuItem,
            this.PasteToolStripMenuItem,
            this.DeleteToolStripMenuItem,
            this.toolStripSeparator2,
            this.SelAllToolStripMenuItem,
            this.SearchToolStripMenuItem,
            this.ReplaceToolStripMenuItem});
            this.EditToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EditToolStripMenuItem.Name = "EditToolStripMenuItem";
            this.EditToolStripMenuItem.Size = new System.Drawing.Size(74, 23);
            this.EditToolStripMenuItem.Text = "編輯(&E)";
            this.EditToolStripMenuItem.Click += new System.EventHandler(this.EditToolStripMenuItem_Click);
            this.EditToolStripMenuItem.Paint += new System.Windows.Forms.PaintEventHandler(this.EditToolStripMenuItem_Paint);
            // 
            // UndoToolStripMenuItem
            // 
            this.UndoToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("UndoToolStripMenuItem.Image")));
            this.UndoToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
            this.UndoToolStripMenuItem.Name = "UndoToolStripMenuItem";
            this.UndoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
            this.UndoToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
            this.UndoToolStripMenuItem.Text = "復原";
            this.UndoToolStripMenuItem.Click += new System.EventHandler(this.UndoToolStripMenuItem_Click);
            // 
            // RedoToolStripMenuItem
            // 
            this.RedoToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("RedoToolStripMenuItem.Image")));
            this.RedoToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
            this.RedoToolStripMenuItem.Name = "RedoToolStripMenuItem";
            this.RedoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
            this.RedoToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
            this.RedoToolStripMenuItem.Text = "取消復原";
            this.RedoToolStripMenuItem.Click += new System.EventHandler(this.RedoToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(195, 6);
            // 
            // CopyToolStripMenuItem
            // 
            this.CopyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("CopyToolStripMenuItem.Image")));
            this.CopyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
            this.CopyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.CopyToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
            this.CopyToolStripMenuItem.Text = "複製";
            this.CopyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // PasteToolStripMenuItem
            // 
            this.PasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("PasteToolStripMenuItem.Image")));
            this.PasteToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
            this.PasteToolStripMenuItem.Name = "PasteToolStripMenuItem";
            this.PasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.PasteToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
            this.PasteToolStripMenuItem.Text = "貼上";
            this.PasteToolStripMenuItem.Click += new System.EventHandler(this.PasteToolStripMenuItem_Click);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
            this.DeleteToolStripMenuItem.Text = "刪除";
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(195, 6);
            // 
            // SelAllToolStripMenuItem
            // 
            this.SelAllToolStripMenuItem.Name = "SelAllToolStripMenuItem";
            this.SelAllToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
            this.SelAllToolStripMenuItem.Text = "全選";
            this.SelAllToolStripMenuItem.Click += new System.EventHandler(this.SelAllToolStripMenuItem_Click);
            // 
            // SearchToolStripMenuItem
            // 
            this.SearchToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SearchToolStripMenuItem.Image")));
            this.SearchToolStripMenuItem.Name = "SearchToolStripMenuItem";
            this.SearchToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
            this.SearchToolStripMenuItem.Text = "尋找";
            this.SearchToolStripMenuItem.Click += new System.EventHandler(this.SearchToolStripMenuItem_Click);
            // 
            // ReplaceToolStripMenuItem
            // 
            this.ReplaceToolStripMenuItem.Name = "ReplaceToolStripMenuItem";
            this.ReplaceToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
            this.ReplaceToolStripMenuItem.Text = "取代";
            this.ReplaceToolStripMenuItem.Click += new System.EventHandler(this.ReplaceToolStripMenuItem_Click);
            // 
            // StyleToolStripMenuItem
            // 
            this.StyleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FontToolStripMenuItem,
            this.EncodingToolStripMenuItem});
            this.StyleToolStripMenuItem.Name = "StyleToolStripMenuItem";
            this.StyleToolStripMenuItem.Size = new System.Drawing.Size(74, 23);
            this.StyleToolStripMenuItem.Text = "格式(&S)";
            // 
            // FontToolStripMenuItem
            // 
            this.FontToolStripMenuItem.Name = "FontToolStripMenuItem";
            this.FontToolStripMenuItem.Size = new System.Drawing.Size(110, 24);
            this.FontToolStripMenuItem.Text = "字型";
            this.FontToolStripMenuItem.Click += new System.EventHandler(this.FontToolStripMenuItem_Click);
            // 
            // EncodingToolStripMenuItem
            // 
            this.EncodingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ASCIIToolStripMenuItem,
            this.DefaultEncodingToolStripMenuItem});
            this.EncodingToolStripMenuItem.Name = "EncodingToolStripMenuItem";
            this.EncodingToolStripMenuItem.Size = new System.Drawing.Size(110, 24);
            this.EncodingToolStripMenuItem.Text = "編碼";
            this.EncodingToolStripMenuItem.Visible = false;
            this.EncodingToolStripMenuItem.DropDownOpened += new System.EventHandler(this.EncodingToolStripMenuItem_DropDownOpened);
            // 
            // ASCIIToolStripMenuItem
            // 
            this.ASCIIToolStripMenuItem.Name = "ASCIIToolStripMenuItem";
            this.ASCIIToolStripMenuItem.Size = new System.Drawing.Size(142, 24);
            this.ASCIIToolStripMenuItem.Text = "ASCII";
            this.ASCIIToolStripMenuItem.Click += new System.EventHandler(this.ASCIIToolStripMenuItem_Click);
            // 
            // DefaultEncodingToolStripMenuItem
            // 
            this.DefaultEncodingToolStripMenuItem.Name = "DefaultEncodingToolStripMenuItem";
            this.DefaultEncodingToolStripMenuItem.Size = new System.Drawing.Size(142, 24);
            this.DefaultEncodingToolStripMenuItem.Text = "系統預設";
            this.DefaultEncodingToolStripMenuItem.Click += new System.EventHandler(this.DefaultEncodingToolStripMenuItem_Click);
            // 
            // 關於ToolStripMenuItem
            // 
            this.關於ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.關於ToolStripMenuItem1});
            this.關於ToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.關於ToolStripMenuItem.Name = "關於ToolStripMenuItem";
            this.關於ToolStripMenuItem.Size = new System.Drawing.Size(76, 23);
            this.關於ToolStripMenuItem.Text = "說明(&H)";
            this.關於ToolStripMenuItem.Visible = false;
            // 
            // 關於ToolStripMenuItem1
            // 
            this.關於ToolStripMenuItem1.Name = "關於ToolStripMenuItem1";
            this.關於ToolStripMenuItem1.Size = new System.Drawing.Size(110, 24);
            this.關於ToolStripMenuItem1.Text = "關於";
            this.關於ToolStripMenuItem1.Click += new System.EventHandler(this.AboutToolStripMenuItem1_Click);
            // 
            // toolStripMain
            // 
            this.toolStripMain.AllowDrop = true;
            this.toolStripMain.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNew,
            this.toolStripButtonOpen,
            this.toolStripButtonSave,
            this.toolStripSeparator6,
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripSeparator7,
            this.toolStripButtonSearch,
            this.toolStripButtonReplace,
            this.toolStripSeparator8,
            this.toolStripButtonUndo,
            this.toolStripButtonRedo});
            this.toolStripMain.Location = new System.Drawing.Point(0, 27);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStripMain.Size = new System.Drawing.Size(426, 25);
            this.toolStripMain.Stretch = true;
            this.toolStripMain.TabIndex = 5;
            this.toolStripMain.Text = "toolStrip1";
            // 
            // toolStripButtonNew
            // 
            this.toolStripButtonNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNew.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNew.Image")));
            this.toolStripButtonNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonNew.Text = "新檔案";
            this.toolStripButtonNew.Click += new System.EventHandler(this.toolStripButtonNew_Click);
            // 
            // toolStripButtonOpen
            // 
            this.toolStripButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOpen.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOpen.Image")));
            this.toolStripButtonOpen.Name = "toolStripButtonOpen";
            this.toolStripButtonOpen.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonOpen.Text = "開啟舊檔";
            this.toolStripButtonOpen.Click += new System.EventHandler(this.toolStripButtonOpen_Click);
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSave.Image")));
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSave.Text = "存檔";
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Black;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "複製";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButtonCopy_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Black;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "貼上";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButtonPaste_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonSearch
            // 
            this.toolStripButtonSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSearch.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSearch.Image")));
            this.toolStripButtonSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSearch.Name = "toolStripButtonSearch";
            this.toolStripButtonSearch.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonSearch.Text = "搜尋";
            this.toolStripButtonSearch.Click += new System.EventHandler(this.toolStripButtonSearch_Click);
            // 
            // toolStripButtonReplace
            // 
            this.toolStripButtonReplace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReplace.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonReplace.Image")));
            this.toolStripButtonReplace.ImageTransparentColor = System.Drawing.Color.Black;
            this.toolStripButtonReplace.Name = "toolStripButtonReplace";
            this.toolStripButtonReplace.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonReplace.Text = "取代";
            this.toolStripButtonReplace.Click += new System.EventHandler(this.toolStripButtonReplace_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonUndo
            // 
            this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUndo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonUndo.Image")));
            this.toolStripButtonUndo.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUndo.Text = "復原";
            this.toolStripButtonUndo.Click += new System.EventHandler(this.toolStripButtonUndo_Click);
            // 
            // toolStripButtonRedo
            // 
            this.toolStripButtonRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRedo.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRedo.Image")));
            this.toolStripButtonRedo.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripButtonRedo.Name = "toolStripButtonRedo";
            this.toolStripButtonRedo.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonRedo.Text = "取消復原";
            this.toolStripButtonRedo.Click += new System.EventHandler(this.toolStripButtonRedo_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3});
            this.statusStrip1.Location = new System.Drawing.Point(0, 520);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(426, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(137, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(137, 17);
            this.toolStripStatusLabel2.Spring = true;
            this.toolStripStatusLabel2.Text = "toolStripStatusLabel2";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.toolStripStatusLabel3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(137, 17);
            this.toolStripStatusLabel3.Spring = true;
            this.toolStripStatusLabel3.Text = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.ToolTipText = "123";
            // 
            // timerScroll
            // 
            this.timerScroll.Interval = 10;
            this.timerScroll.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // backgroundWorkerProgress
            // 
            this.backgroundWorkerProgress.WorkerReportsProgress = true;
            this.backgroundWorkerProgress.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerProgress_DoWork);
            this.backgroundWorkerProgress.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerProgress_ProgressChanged);
            // 
            // timerProgress
            // 
            this.timerProgress.Interval = 500;
            this.timerProgress.Tick += new System.EventHandler(this.timerProgress_Tick);
            // 
            // fontDialogEdit
            // 
            this.fontDialogEdit.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fontDialogEdit.ShowColor = true;
            // 
            // progressBarFind
            // 
            this.progressBarFind.Location = new System.Drawing.Point(343, 528);
            this.progressBarFind.Name = "progressBarFind";
            this.progressBarFind.Size = new System.Drawing.Size(100, 15);
            this.progressBarFind.TabIndex = 9;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick_1);
            // 
            // richTextBoxLineNum
            // 
            this.richTextBoxLineNum.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBoxLineNum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxLineNum.ForeColor = System.Drawing.SystemColors.WindowText;
            this.richTextBoxLineNum.Location = new System.Drawing.Point(36, 72);
            this.richTextBoxLineNum.Name = "richTextBoxLineNum";
            this.richTextBoxLineNum.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.richTextBoxLineNum.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextBoxLineNum.Size = new System.Drawing.Size(16, 357);
            this.richTextBoxLineNum.TabIndex = 8;
            this.richTextBoxLineNum.TabStop = false;
            this.richTextBoxLineNum.Text = "";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(426, 542);
            this.Controls.Add(this.progressBarFind);
            this.Controls.Add(this.richTextBoxLineNum);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.buttonWrite);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.richTextBoxEditor);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStripMain.ResumeLayout(false);
            this.toolStripMain.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        /// <summary>
        /// Win32 calls that hide and show the caret of the window whose handle is passed.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern long HideCaret(IntPtr hwnd);
        [DllImport("user32.dll")]
        public static extern long ShowCaret(IntPtr hwnd);
        /// <summary>
        /// Recently opened paths, most recent first. AddToRecentFiles keeps at most five and writes
        /// them to RecentFiles.xml beside the executable.
        /// </summary>
        List<string> m_listRecentFiles = new List<string>();
        /// <summary>
        /// Number of chunks that every lookup walks in m_listPos and m_listStr. It grows when
        /// loading fills a chunk or when an insertion makes the last chunk overflow.
        /// </summary>
        int m_nTotalList = 1;
        /// <summary>
        /// Index of the chunk that InitialPos appends to while a file is being loaded.
        /// </summary>
        int m_nCurPosList = 0;
        /// <summary>
        /// Number of entries a chunk keeps. InitialPos starts a new chunk when the current one
        /// reaches it, and RearrangeStrings moves anything beyond it into the next chunk.
        /// </summary>
        long m_TotalElementsPerList = 200000;
        /// <summary>
        /// Line count found by LoadFile. Only loading uses it; GetStringCount gives the live count
        /// after any edit.
        /// </summary>
        long m_nTotalLines;
        /// <summary>
        /// Rows in the current window, set when the view is rebuilt.
        /// </summary>
        long m_nCurLineCount;
        long m_lFileSize;
        /// <summary>
        /// Per line, the byte offset in the open file where the line starts, or -1 once the line's
        /// text is held in m_listStr. The list is split into chunks. After loading, both lists have
        /// the same chunk layout, so one walk over the m_listPos counts finds a line's entry in
        /// both.
        /// </summary>
        List<List<Int64>> m_listPos = new List<List<Int64>>() { new List<Int64>() };
        /// <summary>
        /// Per line, the edited text, or null for a line that is still read from the file at its
        /// offset.
        /// </summary>
        List<List<string>> m_listStr = new List<List<string>>() { new List<string>() };
        /// <summary>
        /// Number of rows the editor can show. ControlLayout recomputes it from the row height of
        /// the current font.
        /// </summary>
        private int m_nLimitLine = 25;
        /// <summary>
        /// Path of the open document, empty for a new one. A caller may set it before the form
        /// loads, and FormMain_Load then opens that file.
        /// </summary>
        public string m_strCurFilePath = "";
        public string m_strSearch = "";
        private Thread m_threadProgress;
        /// <summary>
        /// Set between MouseDown and MouseUp in the editor. SetEndPos only follows the control's
        /// selection while this flag or m_bShiftDown is set.
        /// </summary>
        private bool m_bMouseDown;
        private bool m_bShiftDown;
        /// <summary>
        /// True while GetAStringForSaveTime is reading file lines one after another without
        /// seeking.
        /// </summary>
        private bool m_bLinearPos;
        /// <summary>
        /// File offset of the next line start while LoadFile scans the file. InitialAll resets it
        /// to 0 before each scan.
        /// </summary>
        private long m_nPos;
        /// <summary>
        /// When false, SelectionChanged leaves m_ptEnd alone. Key handlers clear it while they
        /// redraw the view selection from m_ptEnd themselves.
        /// </summary>
        private bool m_bSetEndPos = true;
        /// <summary>
        /// Which end a Shift selection moves. It becomes -1 after the first Shift+Left or Shift+Up,
        /// 1 after the first Shift+Right or Shift+Down, and 0 again when Shift is released. Left
        /// and Right move m_ptStart when it is -1 and m_ptEnd otherwise.
        /// </summary>
        private int m_nDirection;
        /// <summary>
        /// Last undo group id handed out by GetUnDoGroupID.
        /// </summary>
        private int m_nUnDoGroupID;
        /// <summary>
        /// Encoding chosen in the Encoding menu; the settings store it as 0 for the system default
        /// and 1 for ASCII.
        /// </summary>
        private Encoding m_Encoding = Encoding.Default;
        /// <summary>
        /// Language file names listed in Languages.txt, indexed by m_nCurLanSel.
        /// </summary>
        List<string> m_LangDesc = new List<string>();
        List<string> m_Lang = new List<string>();
        /// <summary>
        /// Set while UnDo runs, so that PushToUndoList, when it records a redone step, does not
        /// clear the redo list.
        /// </summary>
        private bool m_bFromUnDo;
        /// <summary>
        /// Set during an auto-scroll tick, so that vScrollBar1_ValueChanged does not recompute the
        /// selection while the tick sets it itself.
        /// </summary>
        private bool m_bInScorllTimer;
        /// <summary>
        /// When set, closing skips the question about saving edits.
        /// </summary>
        private bool m_bForceExit;
        /// <summary>
        /// Set by the toolbar Undo button. The partial-window branch of SyncList then records no
        /// undo steps for the view rewrites the undo causes.
        /// </summary>
        private bool m_bUndo;
        private int m_nCurLanSel;
        /// <summary>
        /// Undo steps, newest last. A new edit made outside UnDo empties m_listRedo.
        /// </summary>
        private List<UNDO> m_listUndo = new List<UNDO>();
        private List<UNDO> m_listRedo = new List<UNDO>();
        /// <summary>
        /// Selection in document coordinates: m_ptStart is the anchor and m_ptEnd the end that
        /// moves while selecting. CheckPosOrder swaps them so that m_ptStart comes first, which is
        /// how DeleteSelection and CopyToClipboard read them.
        /// </summary>
        PosXY m_ptStart;
        PosXY m_ptEnd;
        /// <summary>
        /// When set, SaveFile and SaveAsFile refuse to save and show the text with id 34.
        /// </summary>
        public bool m_bDNCFile;
        public string m_strKey = "";
        /// <summary>
        /// Reader over the loaded file. GetAString seeks its base stream to a line's offset. It is
        /// null for a new document, whose lines are all held in memory.
        /// </summary>
        StreamReader m_CurStream;
        public FormMain()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Stores the font in GlobalParam and applies it to every child control, going down the
        /// control tree through SetControlFont.
        /// </summary>
        public void SetGlobalFont(Font font)
        {
            GlobalParam.font = font;
            SetControlFont(this, font);
        }
        /// <summary>
        /// Moves strName to the front of the list, drops the older copy of it, keeps the first five
        /// and rewrites RecentFiles.xml as a Files element with children F0, F1 and so on in list
        /// order. Example: [a, b, c] plus b gives [b, a, b, c], and removing the copy at index 2
        /// leaves [b, a, c]. Errors while writing are ignored, and the in-memory list keeps the
        /// change.
        /// </summary>
        private void AddToRecentFiles(string strName)
        {
            XmlTextWriter writer = null;
            try
            {
                int i = 0;
                m_listRecentFiles.Insert(0, strName);
                for (i = 1; i < m_listRecentFiles.Count; i++)
                {
                    if (m_listRecentFiles[i] == strName)
                        m_listRecentFiles.RemoveAt(i);
                }
                if (m_listRecentFiles.Count > 5)
                {
                    m_listRecentFiles.RemoveRange(5, m_listRecentFiles.Count - 5);
                }
                string strCurPath = Application.StartupPath;
                writer = new XmlTextWriter(Path.Combine(strCurPath, "RecentFiles.xml"), null);
                if (writer != null)
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();

                    writer.WriteStartElement("Files");

                    for (i = 0; i < m_listRecentFiles.Count; i++)
                    {
                        // An empty entry gets no element, so its F number is missing from the
                        // file.
                        if (m_listRecentFiles[i] != "")
                        {
                            writer.WriteStartElement("F" + Convert.ToString(i));
                            writer.WriteString(m_listRecentFiles[i]);
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch
            {
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }
        /// <summary>
        /// Returns the text of element F followed by strNo in RecentFiles.xml. It returns an empty
        /// string when the file is missing, the element is absent or reading fails. With DTD
        /// processing prohibited, a document type declaration makes the reader throw, and the
        /// result is empty.
        /// </summary>
        private string GetRecentFile(string strNo)
        {
            string sReturnString = "";
            string strCurPath = Application.StartupPath;
            XmlTextReader reader = null;
            try
            {
                reader = new XmlTextReader(Path.Combine(strCurPath, "RecentFiles.xml"));
                if (reader != null)
                {
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Name == "F" + strNo)
                            {
                                sReturnString = reader.ReadString();
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return sReturnString;
        }
        /// <summary>
        /// Opens the recent file whose path is the text of the clicked item. When there are undo
        /// steps it first asks with the text of id 21, with No as the default; answering No keeps
        /// the current document.
        /// </summary>
        void RecentFilesClick(object sender, EventArgs e)
        {
            if (m_listUndo.Count > 0)
            {
                DialogResult res = MessageBox.Show(CLangGlobal.m_dictLanguage["21"], ""
                        , MessageBoxButtons.YesNo, MessageBoxIcon.Information
                        , MessageBoxDefaultButton.Button2);
                if (res == DialogResult.No)
                    return;
            }
            LoadFile(((ToolStripMenuItem)sender).Text);
        }
        /// <summary>
        /// Scrolls by a fifth of the window, but at least one line; turning the wheel forward
        /// (positive Delta) shows earlier lines. Example: with 25 rows the step is 5, and with 3
        /// rows 3 / 5 is 0, so the step is 1.
        /// </summary>
        void FormMain_MouseWheel(object sender, MouseEventArgs e)
        {
            int nStep = 0;
            if (e.Delta > 0)
            {
                nStep = m_nLimitLine / 5 == 0 ? 1 : m_nLimitLine / 5;
            }
            else
            {
                nStep = -(m_nLimitLine / 5 == 0 ? 1 : m_nLimitLine / 5);
            }
            // A step that would leave the range is dropped rather than clamped, so near either end
            // the wheel can stop up to one step short.
            if (((vScrollBar1.Value - nStep) < vScrollBar1.Minimum) || ((vScrollBar1.Value - nStep) >= vScrollBar1.Maximum))
                return;
            vScrollBar1.Value -= nStep;
        }
        /// <summary>
        /// Resets to an empty document. It closes the reader, puts both chunked lists back to one
        /// empty chunk each, clears undo and redo, resets the selection, the scroll state and the
        /// progress bar, and refreshes the status and gutter. It leaves m_strCurFilePath alone;
        /// NewFile and the cancelled-load path clear that themselves.
        /// </summary>
        private void InitialAll()
        {
            m_nTotalList = 1;
            if (m_CurStream != null)
            {
                m_CurStream.Close();
                m_CurStream = null;
            }
            m_ptStart.X = 0;
            m_ptStart.Y = 0;
            m_ptEnd.X = 0;
            m_ptEnd.Y = 0;
            for (int i = 0; i < m_listPos.Count; i++)
            {
                m_listPos[i].Clear();
                m_listPos.Clear();
                m_listStr[i].Clear();
                m_listStr.Clear();
            }
            GC.Collect();

            // One empty chunk per list is put back, because every lookup starts at chunk 0 and
            // m_nTotalList is 1 again.
            m_listPos.Add(new List<Int64>());
            m_listStr.Add(new List<string>());
            richTextBoxEditor.Clear();
            ClearString();
            ClearPos();
            m_nTotalLines = 0;
            m_nCurPosList = 0;
            Text = "TextEditor";
            m_nPos = 0;
            UpdateStatusStrip();
            m_bShiftDown = false;
            m_bMouseDown = false;
            timerScroll.Enabled = false;
            m_listUndo.Clear();
            m_listRedo.Clear();
            CheckEnableItems();
            UpdateLineNumView();
            progressBarFind.Maximum = 100;
            progressBarFind.Minimum = 0;
            progressBarFind.Step = 1;
            progressBarFind.Visible = false;
        }
        /// <summary>
        /// Splits line posStart.Y at column posStart.X the way Enter does. A copy of the line is
        /// inserted, then the first copy keeps the text before the column and the second keeps the
        /// rest. Example: 'abcd' split at X 2 becomes 'ab' and 'cd'. In an empty document it only
        /// adds one empty line.
        /// </summary>
        private void EmuEnterKey(PosXY posStart)
        {
            if (GetStringCount() == 0)
            {
                InsertAString(posStart.Y, "");
                return;
            }
            InsertAString(posStart.Y, GetAString(posStart.Y));
            SetAStringValue(posStart.Y, GetAString(posStart.Y).Substring(0, posStart.X));
            SetAStringValue(posStart.Y + 1, GetAString(posStart.Y + 1).Substring(posStart.X));
        }
        /// <summary>
        /// Removes the newest step from whichever list is passed. When that list becomes empty, the
        /// matching menu item and toolbar button are disabled.
        /// </summary>
        private void PopFromUndoList(List<UNDO> listUndo)
        {
            if (listUndo == m_listUndo)
            {
                if (m_listUndo.Count > 0)
                    m_listUndo.RemoveAt(m_listUndo.Count - 1);
                if (m_listUndo.Count == 0)
                {
                    UndoToolStripMenuItem.Enabled = false;
                    toolStripButtonUndo.Enabled = false;
                }
            }
            else
            {
                if (m_listRedo.Count > 0)
                    m_listRedo.RemoveAt(m_listRedo.Count - 1);
                else
                    return;
                if (m_listRedo.Count == 0)
                {
                    RedoToolStripMenuItem.Enabled = false;
                    toolStripButtonRedo.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Records a step on the redo list in the same form as PushToUndoList, copying the current
        /// text of lines posStart.Y through posEnd.Y. UnDo2 calls it before it changes those lines,
        /// so the copy holds the state that a redo brings back.
        /// </summary>
        private void PushToRedoList(bool bDelete, PosXY posStart, PosXY posEnd, int nGroup, bool bByLine)
        {
            try
            {
                UNDO undo;
                undo.listText = null;
                if (undo.listText == null)
                    undo.listText = new List<string>();
                undo.bDelete = bDelete;
                undo.posEnd = posEnd;
                undo.posStart = posStart;
                undo.bByLine = bByLine;

                if (nGroup != -1)
                    undo.nGroupIndex = nGroup;
                else
                    undo.nGroupIndex = -1;

                if (bDelete)
                {
                    for (Int64 i = posStart.Y; i <= posEnd.Y; i++)
                    {
                        undo.listText.Add(GetAString(i));
                    }
                }
                else
                {
                    for (Int64 i = posStart.Y; i <= posEnd.Y; i++)
                    {
                        undo.listText.Add(GetAString(i));
                    }
                }
                m_listRedo.Add(undo);
                if (m_listUndo.Count > 0)
                {
                    RedoToolStripMenuItem.Enabled = true;
                    toolStripButtonRedo.Enabled = true;
                }
                if (m_listRedo.Count > int.MaxValue - 15)
                {
                    m_listRedo.RemoveRange(0, int.MaxValue - 15 - m_listRedo.Count < 0 ? 0
                        : (int.MaxValue - 15 - m_listRedo.Count));
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Records an undo step holding the current text of lines posStart.Y to posEnd.Y. For
        /// deletions and one-line changes, callers push before changing the lines, so the step
        /// holds the old text. For added lines they push after inserting, so the step spans the new
        /// lines. Errors are shown in a message box and no step is added.
        /// </summary>
        private void PushToUndoList(bool bDelete, PosXY posStart, PosXY posEnd
            , int nGroup, bool bByLine)
        {
            try
            {
                UNDO undo;
                undo.listText = null;
                if (undo.listText == null)
                    undo.listText = new List<string>();
                undo.bDelete = bDelete;
                undo.posEnd = posEnd;
                undo.posStart = posStart;
                undo.bByLine = bByLine;
                if (nGroup != -1)
                    undo.nGroupIndex = nGroup;
                else
                    undo.nGroupIndex = -1;

                if (bDelete)
                {
                    for (Int64 i = posStart.Y; i <= posEnd.Y; i++)
                    {
                        undo.listText.Add(GetAString(i));
                    }
                }
                else
                {
                    for (Int64 i = posStart.Y; i <= posEnd.Y; i++)
                    {
                        undo.listText.Add(GetAString(i));
                    }
                }
                m_listUndo.Add(undo);
                if (m_listUndo.Count > 0)
                {
                    UndoToolStripMenuItem.Enabled = true;
                    toolStripButtonUndo.Enabled = true;
                }
                // A new edit changes the text the redo steps were recorded against, so the redo
                // list is emptied; steps pushed while UnDo runs keep it.
                if (!m_bFromUnDo)
                {
                    m_listRedo.Clear();
                    RedoToolStripMenuItem.Enabled = false;
                    toolStripButtonRedo.Enabled = false;
                }
                if (m_listUndo.Count > int.MaxValue - 15)
                {
                    m_listUndo.RemoveRange(0, int.MaxValue - 15 - m_listUndo.Count < 0 ? 0
                        : (int.MaxValue - 15 - m_listUndo.Count));
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Undoes the newest step, or redoes it when given m_listRedo, together with every step
        /// below it that has the same group index, provided that index is not -1. This way an Enter
        /// with its selection delete, or all the replacements of one Replace, go back as one. Only
        /// the last step of a run redraws the view. Example: groups [.., 5, 7, 7, 7] undo all three
        /// 7 steps, while [.., 3, -1] undoes only the -1 step.
        /// </summary>
        private void UnDo(List<UNDO> listUndo)
        {
            Cursor = Cursors.WaitCursor;
            m_bFromUnDo = true;
            while (listUndo.Count > 0)
            {
                if (listUndo.Count > 1)
                {
                    if (listUndo[listUndo.Count - 2].nGroupIndex == listUndo[listUndo.Count - 1].nGroupIndex && listUndo[listUndo.Count - 1].nGroupIndex != -1)
                    {
                        UnDo2(false, listUndo);
                    }
                    else
                    {
                        UnDo2(true, listUndo);
                        break;
                    }
                }
                else
                {
                    // The last remaining step is redrawn, and the loop ends because the pop
                    // empties the list.
                    UnDo2(true, listUndo);
                }
            }
            Cursor = Cursors.Default;
            m_bFromUnDo = false;
        }

        /// <summary>
        /// Applies the newest step of listUndo to the model, then pops it. Before any change it
        /// pushes the opposite step onto the other list, using the lines' current text. Steps with
        /// bDelete put removed text back; other steps remove added lines or restore a single line.
        /// When bUpdate is false the redraw is skipped, which UnDo uses for all but the last step
        /// of a group.
        /// </summary>
        private void UnDo2(bool bUpdate, List<UNDO> listUndo)
        {
            if (listUndo.Count > 0)
            {
                int nIndex = listUndo.Count - 1;
                if (listUndo[nIndex].bDelete)
                {
                    if (listUndo == m_listUndo)
                    {
                        // The opposite step flips bDelete: putting deleted text back is itself
                        // undone by removing it again, and the reverse.
                        UNDO undo = m_listUndo[m_listUndo.Count - 1];
                        if (undo.bDelete)
                            undo.bDelete = false;
                        else
                            undo.bDelete = true;
                        PushToRedoList(undo.bDelete
                , listUndo[listUndo.Count - 1].posStart
                , listUndo[listUndo.Count - 1].posEnd
                , listUndo[listUndo.Count - 1].nGroupIndex
                , undo.bByLine);

                    }
                    else
                    {
                        UNDO undo = m_listRedo[m_listRedo.Count - 1];
                        if (undo.bDelete)
                            undo.bDelete = false;
                        else
                            undo.bDelete = true;
                        PushToUndoList(undo.bDelete
                    , listUndo[listUndo.Count - 1].posStart
                    , listUndo[listUndo.Count - 1].posEnd
                    , listUndo[listUndo.Count - 1].nGroupIndex
                    , undo.bByLine);

                    }
                    // For one line, the saved text replaces the current line, or becomes the only
                    // line of an empty document; the caret goes to the step's end position.
                    if (listUndo[nIndex].listText.Count == 1)
                    {
                        if (GetStringCount() == 0)
                        {
                            InsertAString(listUndo[nIndex].posStart.Y
                            , listUndo[nIndex].listText[0]);
                        }
                        else
                        {
                            SetAStringValue(listUndo[nIndex].posStart.Y
                                , listUndo[nIndex].listText[0]);
                        }
                        m_ptStart = listUndo[nIndex].posEnd;
                        m_ptEnd = m_ptStart;
                    }
                    else
                    {
                        // Deleted text spanning lines is put back line by line. The start line is
                        // split at nStartX, lines wholly inside the deletion are inserted whole,
                        // and the end line gets its saved prefix back in front of the text that
                        // followed the deletion.
                        int nStartX = listUndo[nIndex].posStart.X;
                        int nEndX = listUndo[nIndex].posEnd.X;
                        Int64 nStartY = listUndo[nIndex].posStart.Y;
                        Int64 nEndY = listUndo[nIndex].posEnd.Y;
                        int nCount = listUndo[nIndex].listText.Count;
                        if (nCount > 0)
                        {
                            for (Int64 i = nStartY; i <= nEndY; i++)
                            {
                                if (i == nStartY)
                                {
                                    // The deletion began at column 0 and the first saved line has
                                    // text. An empty current line simply takes the saved text;
                                    // otherwise the saved line is inserted above it, and the
                                    // remainder moves down to be completed by the end-line step.
                                    if (nStartX == 0 && listUndo[nIndex].listText[0].Length != 0)
                                    {
                                        if (GetAString(i).Length == 0)
                                        {
                                            if (GetStringCount() != 0)
                                                SetAStringValue(i, listUndo[nIndex].listText[0]);
                                            else
                                                InsertAString(i, listUndo[nIndex].listText[0]);
                                        }
                                        else
                                        {
                                            InsertAString(i, listUndo[nIndex].listText[0]);
                                        }
                                    }
                                    else
                                    {
                                        InsertAString(i, GetAString(i));
                                        SetAStringValue(i, GetAString(i).Substring(0, nStartX)
                                            + listUndo[nIndex].listText[(int)(i - nStartY)].Substring(nStartX));
                                        SetAStringValue(i + 1, GetAString(i + 1).Substring(nStartX));
                                    }
                                }
                                else if (i == listUndo[nIndex].posEnd.Y)
                                {
                                    // On the end line, the saved text up to nEndX goes in front of
                                    // what the deletion left there. When the deletion reached the
                                    // end of that saved line (nEndX at least its length and not
                                    // 0), the whole saved line is used instead.
                                    if ((nEndX >= listUndo[nIndex].listText[(int)(i - nStartY)].Length) && nEndX != 0)
                                    {
                                        if (GetAString(i).Length > 0)
                                        {
                                            InsertAString(i, listUndo[nIndex].listText[(int)(i - nStartY)]);
                                        }
                                        else
                                        {
                                            // The empty line here is the split-off rest of the
                                            // start line, which the end line's text fills, unless
                                            // the start line was not split; then it is the line
                                            // that followed the deleted range, and stays below.
                                            if (nStartX != 0 || listUndo[nIndex].listText[0].Length == 0)
                                            {
                                                if (listUndo[nIndex].listText[(int)(i - nStartY)].Length > nEndX)
                                                {
                                                    SetAStringValue(i, listUndo[nIndex].listText[(int)(i - nStartY)]
                                                     .Substring(0, nEndX) + GetAString(i));
                                                }
                                                else
                                                {
                                                    SetAStringValue(i, listUndo[nIndex].listText[(int)(i - nStartY)] + GetAString(i));
                                                }
                                            }
                                            else
                                            {
                                                InsertAString(i, listUndo[nIndex].listText[(int)(i - nStartY)]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Example: saved 'efgh' with nEndX 1 and remainder 'fgh'
                                        // gives 'e' plus 'fgh'.
                                        SetAStringValue(i, listUndo[nIndex].listText[(int)(i - nStartY)].Substring(0, nEndX) + GetAString(i));
                                    }
                                }
                                else
                                {
                                    // A line wholly inside the deletion is inserted at its old
                                    // index, which pushes the remainder line one row further down.
                                    InsertAString(i, listUndo[nIndex].listText[(int)(i - nStartY)]);
                                }
                            }
                        }
                        // The caret goes to the end of the restored range.
                        m_ptStart = listUndo[nIndex].posEnd;
                        m_ptEnd = m_ptStart;
                    }
                }
                else
                {
                    if (listUndo == m_listUndo)
                    {
                        UNDO undo = m_listUndo[m_listUndo.Count - 1];
                        if (undo.bDelete)
                            undo.bDelete = false;
                        else
                            undo.bDelete = true;
                        PushToRedoList(undo.bDelete
                    , listUndo[listUndo.Count - 1].posStart
                    , listUndo[listUndo.Count - 1].posEnd
                    , listUndo[listUndo.Count - 1].nGroupIndex
                    , undo.bByLine);
                    }
                    else
                    {
                        UNDO undo = m_listRedo[m_listRedo.Count - 1];
                        if (undo.bDelete)
                            undo.bDelete = false;
                        else
                            undo.bDelete = true;
                        PushToUndoList(undo.bDelete
                    , listUndo[listUndo.Count - 1].posStart
                    , listUndo[listUndo.Count - 1].posEnd
                    , listUndo[listUndo.Count - 1].nGroupIndex
                    , undo.bByLine);
                    }
                    if (listUndo[nIndex].listText.Count == 1)//字串代入
                    {
                        // A one-line change is undone by putting the saved text back; the caret
                        // goes to the end of that line.
                        SetAStringValue(listUndo[nIndex].posStart.Y,
                            listUndo[nIndex].listText[0]);
                        m_ptStart = listUndo[nIndex].posStart;
                        m_ptStart.X = GetAString(listUndo[nIndex].posStart.Y).Length;
                        m_ptEnd = m_ptStart;
                    }
                    else
                    {
                        int nStartX = listUndo[nIndex].posStart.X;
                        int nEndX = listUndo[nIndex].posEnd.X;
                        Int64 nStartY = listUndo[nIndex].posStart.Y;
                        Int64 nEndY = listUndo[nIndex].posEnd.Y;
                        int nCount = listUndo[nIndex].listText.Count;
                        // Removing added lines: the start line is kept up to nStartX and the end
                        // line from nEndX, the two are joined, and then the nCount - 2 lines
                        // between them are dropped. If the joined start line ends up empty, an
                        // undo removes it as well where the step added it alone (an Enter in an
                        // empty document has no end line). Otherwise, as after an Enter or a paste
                        // on an empty line, the line was there before and stays, and so does a
                        // redo, which redoes a delete that kept its joined line.
                        bool bAlone = nEndY >= GetStringCount();
                        for (int i = 0; i < nCount - 1; i++)
                        {
                            if (i == 0)
                            {
                                if (GetStringCount() > 0)
                                {
                                    SetAStringValue(nStartY + i
                                    , GetAString(nStartY + i).Substring(0, nStartX));
                                }
                                else
                                {
                                    InsertAString(nStartY + i
                                    , GetAString(nStartY + i).Substring(0, nStartX));
                                }
                                // Example: an Enter in 'abcd' at column 2 left 'ab' and 'cd', with
                                // a step from (2, y) to (0, y + 1). The start line keeps 'ab', the
                                // end line keeps all of 'cd', and the merge gives 'abcd' again.
                                if (GetAString(nEndY).Length > nEndX)
                                {
                                    SetAStringValue(nEndY, GetAString(nEndY).Substring(nEndX));
                                }
                                else
                                {
                                    SetAStringValue(nEndY, "");
                                }
                                MergeString(nStartY, nEndY);
                            }
                            else
                            {
                                // All nCount - 2 added lines between the joined pair are removed
                                // at once, and setting i to nCount - 2 makes this the last pass.
                                StringRemoveRange(nStartY + 1, nCount - 2);
                                i = nCount - 2;
                            }
                            if (i == nCount - 2)
                            {
                                if (GetAString(nStartY) == "" && listUndo == m_listUndo && bAlone)
                                    StringRemoveAt((int)nStartY);
                            }
                        }
                        m_ptStart = listUndo[nIndex].posStart;
                        m_ptEnd = m_ptStart;
                    }
                }
                // After the last step of a group, the window is redrawn. When the caret is more
                // than a window away from the current top, the window scrolls so that the line
                // above the caret end is first.
                if (bUpdate)
                {
                    UpdateView();
                    if (m_ptStart.Y > vScrollBar1.Value + m_nLimitLine
                              || m_ptStart.Y < vScrollBar1.Value - m_nLimitLine
                        )
                    {
                        // A bar whose Minimum equals its Maximum has only one valid value.
                        if (vScrollBar1.Minimum == vScrollBar1.Maximum)
                            vScrollBar1.Value = vScrollBar1.Minimum;
                        else if ((int)(m_ptEnd.Y - 1) >= vScrollBar1.Minimum)
                            vScrollBar1.Value = (int)(m_ptEnd.Y - 1);
                    }
                    CalSelectionRange();
                }
                PopFromUndoList(listUndo);
            }
        }
        /// <summary>
        /// Appends line nEndLine to line nStartLine and removes nEndLine; the joined line becomes
        /// an edited line held in memory. Callers that pass a range remove the lines between the
        /// two afterwards, so that the index of nEndLine is still right here.
        /// </summary>
        private void MergeString(Int64 nStartLine, Int64 nEndLine)
        {
            SetAStringValue(nStartLine, GetAString(nStartLine) + GetAString(nEndLine));
            StringRemoveAt((int)nEndLine);
        }
        /// <summary>
        /// Removes the text between m_ptStart and m_ptEnd, reading m_ptStart as the earlier point,
        /// after pushing a deleting undo step with the given group id (-1 for a step undone alone).
        /// An empty selection changes nothing. Afterwards the caret sits at m_ptStart, and the
        /// window scrolls to it when it is on or above the top row, or a window or more below it.
        /// </summary>
        private void DeleteSelection(int nUnDoGroupID)
        {
            if (m_ptStart.Y == m_ptEnd.Y && m_ptStart.X == m_ptEnd.X)
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            if (m_ptStart.Y == m_ptEnd.Y)
            {
                PushToUndoList(true, m_ptStart, m_ptEnd, nUnDoGroupID, true);
            }
            else
            {
                PushToUndoList(true, m_ptStart, m_ptEnd, nUnDoGroupID, false);
            }
            if (m_ptEnd.Y - m_ptStart.Y > 1)
            {
                if (GetAString(m_ptStart.Y).Length > m_ptStart.X)
                {
                    SetAStringValue(m_ptStart.Y, GetAString(m_ptStart.Y).Remove(m_ptStart.X));
                }
                else
                {
                    SetAStringValue(m_ptStart.Y, GetAString(m_ptStart.Y));
                }
                string strTemp = GetAString(m_ptEnd.Y);
                if (strTemp.Length > m_ptEnd.X)
                {
                    SetAStringValue(m_ptEnd.Y, GetAString(m_ptEnd.Y).Remove(0, m_ptEnd.X));
                }
                else
                {
                    SetAStringValue(m_ptEnd.Y, GetAString(m_ptEnd.Y).Remove(0, m_ptEnd.X));
                }

                MergeString(m_ptStart.Y, m_ptEnd.Y);

                StringRemoveRange(m_ptStart.Y + 1, m_ptEnd.Y - m_ptStart.Y - 1);
            }
            else if (m_ptEnd.Y - m_ptStart.Y > 0)
            {
                // Exactly two lines: the same cut and join, with nothing in between to remove.
                SetAStringValue(m_ptStart.Y, GetAString(m_ptStart.Y).Substring(0, m_ptStart.X));
                if (GetAString(m_ptEnd.Y).Length < m_ptEnd.X)
                {
                    SetAStringValue(m_ptEnd.Y, GetAString(m_ptEnd.Y).Substring(m_ptEnd.X));
                }
                else
                {
                    SetAStringValue(m_ptEnd.Y, GetAString(m_ptEnd.Y).Substring(m_ptEnd.X));
                }
                MergeString(m_ptStart.Y, m_ptEnd.Y);
            }
            else
            {
                // One line: the characters from start.X up to end.X are removed. When end.X lies
                // beyond the line or is not past start.X, everything from start.X on is removed
                // instead.
                if (GetAString(m_ptStart.Y).Length > 0)
                {
                    if (GetAString(m_ptStart.Y).Length >= m_ptStart.X + (m_ptEnd.X - m_ptStart.X))
                    {
                        if (m_ptEnd.X > m_ptStart.X)
                        {

                            SetAStringValue(m_ptStart.Y, GetAString(m_ptStart.Y).
                                Remove(m_ptStart.X, m_ptEnd.X - m_ptStart.X));
                        }
                        else
                        {
                            if (m_ptStart.X < GetAString(m_ptStart.Y).Length)
                                SetAStringValue(m_ptStart.Y, GetAString(m_ptStart.Y)
                                    .Remove(m_ptStart.X));
                            else
                                SetAStringValue(m_ptStart.Y, GetAString(m_ptStart.Y)
                                    .Remove(0));
                        }
                    }
                    else
                    {
                        if (m_ptStart.X < GetAString(m_ptStart.Y).Length)
                            SetAStringValue(m_ptStart.Y, GetAString(m_ptStart.Y)
                                    .Remove(m_ptStart.X));
                        else
                            SetAStringValue(m_ptStart.Y, GetAString(m_ptStart.Y).Remove(0));
                    }
                }
            }
            // The selection collapses to its start, which is where the removed text was.
            m_ptEnd = m_ptStart;
            if (m_ptEnd.Y <= vScrollBar1.Value
                || m_ptEnd.Y >= vScrollBar1.Value + m_nLimitLine)
            {
                vScrollBar1.Value = (int)m_ptEnd.Y;
            }
            UpdateView();
            CalSelectionRange();
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Fills the gutter with the numbers of the visible rows, separated by '\r'. It sizes the
        /// gutter to the widest number in the editor's font plus 4 pixels, and lays out the
        /// controls again when that width changed. It then passes each editor row's pixel position
        /// to the gutter through SetLinePosition.
        /// </summary>
        private void UpdateLineNumView()
        {
            // The last row shown is the window end or the document end, whichever comes first.
            // Example: with top 90, 25 rows and 100 lines, the gutter shows 91 to 100.
            Int64 nCount = (Int64)(vScrollBar1.Value + m_nLimitLine) > GetStringCount() ?
                GetStringCount() : (Int64)(vScrollBar1.Value + m_nLimitLine);
            int nOldWidth;
            string strLine = "";
            for (int i = vScrollBar1.Value; i < nCount; i++)
            { strLine += Convert.ToString(i + 1) + "\r"; }
            m_nCurLineCount = nCount - vScrollBar1.Value;
            nOldWidth = richTextBoxLineNum.Width;
            Graphics g;
            g = richTextBoxEditor.CreateGraphics();
            SizeF sizeF;
            // nCount is also the largest number shown, so measuring it gives the width needed.
            sizeF = g.MeasureString((Convert.ToString(nCount)), richTextBoxEditor.Font);
            richTextBoxLineNum.Width = ((int)(sizeF.Width) + 4);
            if (nOldWidth != richTextBoxLineNum.Width)
                ControlLayout();
            int nCharIndex = 0;
            Point pt;
            for (int i = 0; i < richTextBoxEditor.Lines.Length; i++)
            {
                // Lines leaves out the break after each row, so nCharIndex + i adds one character
                // per earlier row. Example: rows 'ab' and 'c' start at 0 and 3.
                pt = richTextBoxEditor.GetPositionFromCharIndex(nCharIndex + i);
                richTextBoxLineNum.SetLinePosition(i, pt);
                nCharIndex = nCharIndex + richTextBoxEditor.Lines[i].Length;
            }
            richTextBoxLineNum.SetText(strLine);
            g.Dispose();
        }
        /// <summary>
        /// Overwrites the stored offset of line nPos, finding its chunk the same way GetAPosValue
        /// does.
        /// </summary>
        private void SetAPosValue(long nPos, long value)
        {
            int nCurrentTable;
            Int64 nTotalCount = 0;
            for (nCurrentTable = 0; nCurrentTable < m_nTotalList; nCurrentTable++)
            {
                nTotalCount += m_listPos[nCurrentTable].Count;
                if (nTotalCount >= nPos)
                {
                    m_listPos[nCurrentTable][m_listPos[nCurrentTable].Count
                        - (int)(nTotalCount - nPos)] = value;
                    break;
                }
            }
        }
        /// <summary>
        /// Empties every chunk but keeps the chunks themselves and m_nTotalList.
        /// </summary>
        private void ClearPos()
        {
            for (int i = m_nTotalList - 1; i >= 0; i--)
            {
                m_listPos[i].Clear();
            }
        }
        /// <summary>
        /// Appends an offset after the last entry. It goes into the last non-empty chunk, or into
        /// the chunk after it when that chunk already holds more than m_TotalElementsPerList; when
        /// all chunks are empty it goes into chunk 0.
        /// </summary>
        private void AddPos(Int64 value)
        {
            try
            {
                int i;
                for (i = m_nTotalList - 1; i >= 0; i--)
                {
                    if (m_listPos[i].Count != 0)
                    {
                        if (m_listPos[i].Count > m_TotalElementsPerList
                            && i < m_nTotalList - 1)
                        {
                            m_listPos[i + 1].Add((Int64)value);
                        }
                        else
                        {
                            m_listPos[i].Add((Int64)value);
                        }
                        break;
                    }
                }
                if (i == -1)
                    m_listPos[0].Add((Int64)value);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Finds a line's chunk by adding up chunk counts until the total passes the index; the
        /// index within the chunk is then Count - (total - index). Example: with chunks of 200000
        /// and 50 entries, index 200010 reaches a total of 200050 in chunk 1, and 50 - 40 gives
        /// index 10 there.
        /// </summary>
        private Int64 GetAPosValue(Int64 nPos)
        {
            int nCurrentTable;
            Int64 nTotalCount = 0;
            // A negative index, or one past the end, gives -1, the same value that marks an edited
            // line; GetAString then falls back to GetAStringValue, which returns an empty string
            // for it.
            if (nPos < 0)
                return -1;
            for (nCurrentTable = 0; nCurrentTable < m_nTotalList; nCurrentTable++)
            {
                nTotalCount += m_listPos[nCurrentTable].Count;
                if (nTotalCount > nPos)
                {
                    return m_listPos[nCurrentTable][m_listPos[nCurrentTable].Count - (int)(nTotalCount - nPos)];
                }
            }
            return -1;
        }
        /// <summary>
        /// Total number of offsets across all chunks.
        /// </summary>
        private Int64 GetPosCount()
        {
            int i;
            int nCount = 0;
            for (i = m_nTotalList - 1; i >= 0; i--)
            {
                nCount += m_listPos[i].Count;
            }
            return nCount;
        }
        /// <summary>
        /// Inserts an offset before line nPos. Because the test is '&gt;=', an index equal to a
        /// chunk's running total lands at the end of that chunk, so nPos equal to the line count
        /// appends; InsertAString then moves any overflow into the next chunk.
        /// </summary>
        private void InsertAPos(Int64 nPos, int value)
        {
            int nCurrentTable;
            Int64 nTotalCount = 0;
            for (nCurrentTable = 0; nCurrentTable < m_nTotalList; nCurrentTable++)
            {
                nTotalCount += m_listPos[nCurrentTable].Count;
                if (nTotalCount >= nPos)
                {
                    m_listPos[nCurrentTable].Insert(m_listPos[nCurrentTable].Count - (int)(nTotalCount - nPos), value);
                    break;
                }
            }
        }
        /// <summary>
        /// Removes the offset of line nPos only; the text list is left unchanged.
        /// </summary>
        private void PosRemoveAt(int nPos)
        {
            int nCurrentTable;
            int nTotalCount = 0;
            for (nCurrentTable = 0; nCurrentTable < m_nTotalList; nCurrentTable++)
            {
                nTotalCount += m_listPos[nCurrentTable].Count;
                if (nTotalCount > nPos)
                {
                    m_listPos[nCurrentTable].RemoveAt(m_listPos[nCurrentTable].Count - (nTotalCount - nPos));
                    break;

                }
            }
        }
        /// <summary>
        /// Removes nCount offsets starting at nStart, across as many chunks as the range touches.
        /// The chunk where the range begins loses its tail or a slice, chunks wholly inside the
        /// range are cleared, and the chunk where it ends loses its head. Emptied chunks stay in
        /// place, and lookups pass over them.
        /// </summary>
        private void PosRemoveRange(Int64 nStart, Int64 nCount)
        {
            int nCurrentTable;
            Int64 nTotalCount = 0;
            Int64 nEnd = nStart + nCount;
            for (nCurrentTable = 0; nCurrentTable < m_nTotalList; nCurrentTable++)
            {
                nTotalCount += m_listPos[nCurrentTable].Count;
                if (nTotalCount >= nStart)
                {
                    if (nTotalCount >= nEnd)
                    {
                        if (nTotalCount - m_listPos[nCurrentTable].Count < nStart)
                        {
                            m_listPos[nCurrentTable].RemoveRange((int)(m_listPos[nCurrentTable].Count - (nTotalCount - nStart)), (int)nCount);
                        }
                        else
                        {
                            m_listPos[nCurrentTable].RemoveRange(0, (int)(m_listPos[nCurrentTable].Count-(nTotalCount-nEnd)));
                        }
                        break;
                    }
                    else
                    {
                        if (nTotalCount - m_listPos[nCurrentTable].Count <= nStart)
                        {
                            m_listPos[nCurrentTable].RemoveRange((int)(m_listPos[nCurrentTable].Count - (nTotalCount - nStart))
                                , (int)(nTotalCount - nStart));
                        }
                        else
                        {
                            m_listPos[nCurrentTable].Clear();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Stores new text for line nPos and marks its offset -1, so from then on GetAString reads
        /// the line from memory. A negative index, or one at or past the end, returns false and
        /// changes nothing. It never adds a line, which is why callers use InsertAString for an
        /// empty document.
        /// </summary>
        private bool SetAStringValue(Int64 nPos, string strValue)
        {
            int nCurrentTable;
            Int64 nTotalCount = 0;
            if (nPos < 0)
                return false;
            for (nCurrentTable = 0; nCurrentTable < m_nTotalList; nCurrentTable++)
            {
                nTotalCount += m_listPos[nCurrentTable].Count;
                if (nTotalCount > nPos)
                {
                    m_listStr[nCurrentTable][m_listPos[nCurrentTable].Count - (int)(nTotalCount - nPos)] = strValue;
                    m_listPos[nCurrentTable][m_listPos[nCurrentTable].Count - (int)(nTotalCount - nPos)] = -1;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Empties every text chunk and keeps the chunk count.
        /// </summary>
        private void ClearString()
        {
            for (int i = 0; i < m_nTotalList; i++)
            {
                m_listStr[i].Clear();
            }
        }
        /// <summary>
        /// In-memory text of line nPos, or an empty string past the end. For a line that is still
        /// read from the file this is null, because InitialString fills those entries with null.
        /// </summary>
        private string GetAStringValue(Int64 nPos)
        {
            int nCurrentTable;
            Int64 nTotalCount = 0;
            for (nCurrentTable = 0; nCurrentTable < m_nTotalList; nCurrentTable++)
            {
                nTotalCount += m_listPos[nCurrentTable].Count;
                if (nTotalCount > nPos)
                {
                    return m_listStr[nCurrentTable][m_listPos[nCurrentTable].Count - (int)(nTotalCount - nPos)];
                }
            }
            return "";
        }
        /// <summary>
        /// Line count of the document: the sum of the text chunks' counts. Each call walks every
        /// chunk.
        /// </summary>
        private Int64 GetStringCount()
        {
            int i;
            Int64 nCount = 0;
            for (i = m_nTotalList - 1; i >= 0; i--)
            {
                nCount += m_listStr[i].Count;
            }
            return nCount;
        }
        /// <summary>
        /// Moves the entries beyond m_TotalElementsPerList from each chunk to the start of the next
        /// chunk. Both lists move together so offsets and texts stay paired. A last chunk that
        /// overflows first gets a new empty chunk after it.
        /// </summary>
        private void RearrangeStrings()
        {
            for (int i = 0; i < m_nTotalList; i++)
            {
                if (m_listPos[i].Count > m_TotalElementsPerList)
                {
                    if (i == m_nTotalList - 1)
                    {
                        m_listPos.Add(new List<Int64>());
                        m_listStr.Add(new List<string>());
                        m_nTotalList++;
                    }
                    m_listPos[i + 1].InsertRange(0, m_listPos[i].GetRange((int)m_TotalElementsPerList,
                        (int)(m_listPos[i].Count - m_TotalElementsPerList)));
                    m_listStr[i + 1].InsertRange(0, m_listStr[i].GetRange((int)m_TotalElementsPerList,
                        (int)(m_listStr[i].Count - m_TotalElementsPerList)));
                    m_listPos[i].RemoveRange((int)m_TotalElementsPerList, (int)(m_listPos[i].Count - m_TotalElementsPerList));
                    m_listStr[i].RemoveRange((int)m_TotalElementsPerList, (int)(m_listStr[i].Count - m_TotalElementsPerList));
                }
            }
        }
        /// <summary>
        /// Inserts strValue as a new edited line before line nPos, where nPos equal to the count
        /// appends. The text and a -1 offset go to the same index within the chunk, and then any
        /// overflow moves into the next chunk. In an empty document index 0 lands in chunk 0.
        /// </summary>
        private void InsertAString(Int64 nPos, string strValue)
        {
            int nCurrentTable;
            Int64 nTotalCount = 0;
            for (nCurrentTable = 0; nCurrentTable < m_nTotalList; nCurrentTable++)
            {
                nTotalCount += m_listPos[nCurrentTable].Count;
                if (nTotalCount >= nPos)
                {
                    // The index within the chunk comes from m_listPos counts that the text insert
                    // does not change, so InsertAPos below finds the same chunk and index for the
                    // offset.
                    m_listStr[nCurrentTable].Insert(m_listStr[nCurrentTable].Count -
                        (int)(nTotalCount - nPos), strValue);
                    InsertAPos(nPos, -1);
                    break;
                }
            }
            RearrangeStrings();
        }
        /// <summary>
        /// Removes the text and the offset of line nPos together; an index past the end changes
        /// nothing.
        /// </summary>
        private void StringRemoveAt(int nPos)
        {
            int nCurrentTable;
            int nTotalCount = 0;
            for (nCurrentTable = 0; nCurrentTable < m_nTotalList; nCurrentTable++)
            {
                nTotalCount += m_listPos[nCurrentTable].Count;
                if (nTotalCount > nPos)
                {
                    m_listStr[nCurrentTable].RemoveAt(m_listStr[nCurrentTable].Count - (nTotalCount - nPos));
                    m_listPos[nCurrentTable].RemoveAt(m_listPos[nCurrentTable].Count - (nTotalCount - nPos));
                    break;

                }
            }
        }
        /// <summary>
        /// Removes lines nStart to nStart + nCount - 1 from both lists, chunk by chunk as
        /// PosRemoveRange does. Example: with two chunks of 200000, removing 20 from 199990 takes
        /// the last 10 of chunk 0. The running total then reaches 400000 in chunk 1, which loses
        /// 200000 - (400000 - 200010) = 10 from its head.
        /// </summary>
        private void StringRemoveRange(Int64 nStart, Int64 nCount)
        {
            int nCurrentTable;
            int nTotalCount = 0;
            Int64 nEnd = nStart + nCount;
            for (nCurrentTable = 0; nCurrentTable < m_nTotalList; nCurrentTable++)
            {
                nTotalCount += m_listPos[nCurrentTable].Count;
                if (nTotalCount > nStart)
                {
                    if (nTotalCount >= nEnd)
                    {
                        if (nTotalCount - m_listPos[nCurrentTable].Count < nStart)
                        {
                            m_listStr[nCurrentTable].RemoveRange((int)(m_listStr[nCurrentTable].Count - (nTotalCount - nStart)), (int)nCount);
                            m_listPos[nCurrentTable].RemoveRange((int)(m_listPos[nCurrentTable].Count - (nTotalCount - nStart))
                                , (int)nCount);
                        }
                        else
                        {
                            m_listStr[nCurrentTable].RemoveRange(0, (int)(m_listStr[nCurrentTable].Count-(nTotalCount-nEnd)));
                            m_listPos[nCurrentTable].RemoveRange(0, (int)(m_listPos[nCurrentTable].Count-(nTotalCount-nEnd)));
                        }
                        break;
                    }
                    else
                    {
                        if (nTotalCount - m_listPos[nCurrentTable].Count <= nStart)
                        {
                            m_listStr[nCurrentTable].RemoveRange((int)(m_listStr[nCurrentTable].Count - (nTotalCount - nStart))
                                , (int)(nTotalCount - nStart));
                            m_listPos[nCurrentTable].RemoveRange((int)(m_listPos[nCurrentTable].Count - (nTotalCount - nStart))
                                , (int)(nTotalCount - nStart));
                        }
                        else
                        {
                            m_listStr[nCurrentTable].Clear();
                            m_listPos[nCurrentTable].Clear();
                        }
                    }
                }
            }
            GC.Collect();
        }
        /// <summary>
        /// Text of line nPos. An unedited line is read from the file at its offset, and an edited
        /// one comes from memory; a negative index gives an empty string.
        /// </summary>
        private string GetAString(Int64 nPos)
        {
            if (nPos < 0)
                return "";
            Int64 nLinearPos = GetAPosValue(nPos);
            if (nLinearPos != -1)
            {
                // The reader buffers ahead, so its buffer is dropped before the base stream seeks;
                // without this, ReadLine would return text from the old position.
                m_CurStream.DiscardBufferedData();
                m_CurStream.BaseStream.Seek(nLinearPos, SeekOrigin.Begin);
                // An offset at the end of the file reads as an empty line.
                if (!m_CurStream.EndOfStream)
                    return m_CurStream.ReadLine();
                else
                    return "";
            }
            else
            {
                return GetAStringValue(nPos);
            }
        }
        /// <summary>
        /// Like GetAString, but for a pass over consecutive lines in ascending order, as SaveFile
        /// and Search make. Only the first line of a run of file lines seeks; each later one
        /// continues with ReadLine where the last one stopped. Callers clear m_bLinearPos before
        /// the pass. ReadLine gives null at the end of the stream.
        /// </summary>
        private string GetAStringForSaveTime(Int64 nPos)
        {
            Int64 nLinearPos = GetAPosValue(nPos);
            if (nLinearPos != -1)
            {
                if (!m_bLinearPos)
                {
                    m_CurStream.DiscardBufferedData();
                    m_CurStream.BaseStream.Seek(nLinearPos, SeekOrigin.Begin);
                    m_bLinearPos = true;
                }
                return m_CurStream.ReadLine();
            }
            else
            {
                // An edited line breaks the run, so the next file line seeks again.
                m_bLinearPos = false;
                return GetAStringValue(nPos);
            }
        }
        /// <summary>
        /// Rebuilds the editor text from the model, from row vScrollBar1.Value for up to
        /// m_nLimitLine lines, each ending in "\n". Setting Text fires TextChanged (SyncList,
        /// TrimAppendView) and resets the caret, so SelectionStart is restored afterwards.
        /// </summary>
        private void UpdateView()
        {
            int nCount;
            int nLimiteValue = m_nLimitLine;
            for (nCount = 3; nCount > 0; nCount--)
            {
                int nLast = (int)((Int64)(vScrollBar1.Value + m_nLimitLine) > GetStringCount() ?
                    GetStringCount() : (Int64)(vScrollBar1.Value + m_nLimitLine));
                // The caret is kept as a character offset, so after a scroll it stays at the same
                // place in the window rather than at the same document position.
                int nSelStart = richTextBoxEditor.SelectionStart;
                string strTemp = "";
                for (int i = vScrollBar1.Value; i < nLast; i++)
                { strTemp += (GetAString(i)) + "\n"; }
                richTextBoxEditor.Text = strTemp;
                richTextBoxEditor.SelectionStart = nSelStart;
                m_nCurLineCount = nLast - vScrollBar1.Value;
                if (nLimiteValue == m_nLimitLine)    //當視窗長度改變，可呈現之行數改變，再重prin一次
                    break;
            }
            UpdateStatusStrip();
        }
        /// <summary>
        /// The same rebuild in one pass, used by the scroll bar. It also redraws the gutter, and
        /// maps the document selection onto the new window only when bCalSelection is set.
        /// </summary>
        private void UpdateView(bool bCalSelection)
        {
            int nLast = (int)((Int64)(vScrollBar1.Value + m_nLimitLine) > GetStringCount() ?
                GetStringCount() : (Int64)(vScrollBar1.Value + m_nLimitLine));
            string strTemp = "";
            for (int i = vScrollBar1.Value; i < nLast; i++)
            { strTemp += (GetAString(i)) + "\n"; }
            richTextBoxEditor.Text = strTemp;
            m_nCurLineCount = nLast - vScrollBar1.Value;
            if (bCalSelection)
                CalSelectionRange();
            UpdateLineNumView();
            UpdateStatusStrip();
        }
        /// <summary>
        /// Character offset in the editor text of column nXPos on row nYPosEnd - 1. Rows from
        /// nYPosStart onward count as their length plus one break each; when nYPosEnd is 0, row 0
        /// is used.
        /// </summary>
        private int GetRichtextOffset(int nYPosStart, int nYPosEnd, int nXPos)
        {
            string strOffset = "";
            for (int i = nYPosStart; i < nYPosEnd - 1; i++)
            {
                strOffset = strOffset + richTextBoxEditor.Lines[i] + "\n";
            }
            if (nYPosEnd > 0)
            {
                strOffset += richTextBoxEditor.Lines[nYPosEnd - 1].
                    Substring(0, nXPos);
            }
            else
            {
                strOffset += richTextBoxEditor.Lines[nYPosEnd].
                    Substring(0, nXPos);
            }
            return strOffset.Length;
        }
        /// <summary>
        /// One-based number of the editor row that holds the caret: the row count of the text
        /// before SelectionStart.
        /// </summary>
        private int CalcViewStartLine()
        {
            int nLine;
            string strPre = richTextBoxEditor.Text.Substring(0, richTextBoxEditor.SelectionStart);
            string[] strPreLines = strPre.Split(new Char[] { '\n' });
            nLine = strPreLines.Length;
            return nLine;
        }
        /// <summary>
        /// Offset in the window text of ptStart, which must not be above the window: the lengths of
        /// the rows above it, plus one per break, plus its column, clamped to its line's length.
        /// Example: with top 10, rows 10 and 11 of lengths 5 and 0, and point (3, 12), it gives 6 +
        /// 1 + 3 = 10.
        /// </summary>
        private int CalcViewStart(PosXY ptStart)
        {
            string strPre = "";
            if (vScrollBar1.Value == ptStart.Y)
            {
                if (ptStart.X <= GetAString(vScrollBar1.Value).Length)
                    strPre = GetAString(vScrollBar1.Value).Substring(0, ptStart.X);
                else
                    strPre = GetAString(vScrollBar1.Value);
            }
            else
            {
                for (int i = vScrollBar1.Value; i < ptStart.Y; i++)
                {
                    strPre = strPre + GetAString(i) + "\n";
                }
                if (ptStart.X >= GetAString(ptStart.Y).Length)
                    strPre += GetAString(ptStart.Y);
                else
                    strPre += GetAString(ptStart.Y).Substring(0, ptStart.X);
            }
            return strPre.Length;
        }
        /// <summary>
        /// Offset in the window text of ptEnd, or 0 when ptEnd is above the window. On the top row
        /// the column is used as it is and must lie within the line; on a later row, a column from
        /// the line's last character on counts as the full line length.
        /// </summary>
        private int CalcViewEnd(PosXY ptEnd)
        {
            int nEnd = 0;
            if (vScrollBar1.Value == ptEnd.Y)
            {
                nEnd = GetAString(vScrollBar1.Value).Substring(0, ptEnd.X).Length;
            }
            else if (vScrollBar1.Value < ptEnd.Y)
            {
                for (int i = vScrollBar1.Value; i < ptEnd.Y; i++)
                {
                    nEnd += GetAString(i).Length + 1;
                }
                if (ptEnd.X < GetAString(ptEnd.Y).Length - 1)
                    nEnd += GetAString(ptEnd.Y).Substring(0, ptEnd.X).Length;
                else
                    nEnd += GetAString(ptEnd.Y).Length;
            }
            return nEnd;
        }
        /// <summary>
        /// Maps the document selection onto the window. The earlier point becomes SelectionStart,
        /// or 0 when it is above the window. The length runs to the later point, or to the end of
        /// the text when that point is below the window. A selection that starts below the window
        /// shows nothing.
        /// </summary>
        private void CalSelectionRange()
        {
            PosXY ptStart;
            PosXY ptEnd;
            // With the points reversed, they are swapped for the mapping only; m_ptStart and
            // m_ptEnd keep their roles.
            if (m_ptEnd.Y < m_ptStart.Y || (m_ptEnd.Y == m_ptStart.Y && m_ptEnd.X < m_ptStart.X))
            {
                ptStart = m_ptEnd;
                ptEnd = m_ptStart;
                if (ptStart.Y > vScrollBar1.Value + m_nLimitLine)
                {
                    richTextBoxEditor.SelectionStart = 0;
                    richTextBoxEditor.SelectionLength = 0;
                    return;
                }
                else if (ptStart.Y < vScrollBar1.Value)
                {
                    richTextBoxEditor.SelectionStart = 0;
                    if (ptEnd.Y > vScrollBar1.Value + m_nLimitLine)
                    {
                        richTextBoxEditor.SelectionLength = richTextBoxEditor.Text.Length;
                        return;
                    }
                    else if (ptEnd.Y >= vScrollBar1.Value)
                    {
                        richTextBoxEditor.SelectionLength = CalcViewEnd(ptEnd) - richTextBoxEditor.SelectionStart;
                        return;
                    }
                }
                else
                {
                    richTextBoxEditor.SelectionStart = CalcViewStart(ptStart);
                    if (ptEnd.Y >= vScrollBar1.Value + m_nLimitLine)
                    {
                        richTextBoxEditor.SelectionLength = richTextBoxEditor.Text.Length
                            - richTextBoxEditor.SelectionStart;
                        return;
                    }
                    else if (ptEnd.Y >= vScrollBar1.Value)
                    {
                        richTextBoxEditor.SelectionLength = CalcViewEnd(ptEnd)
                            - richTextBoxEditor.SelectionStart > 0 ?
                            CalcViewEnd(ptEnd) - richTextBoxEditor.SelectionStart + 1 : 0;
                        return;
                    }
                }
            }
            else
            {
                ptStart = m_ptStart;
                ptEnd = m_ptEnd;
                if (ptStart.Y > vScrollBar1.Value + m_nLimitLine)
                {
                    richTextBoxEditor.SelectionStart = 0;
                    richTextBoxEditor.SelectionLength = 0;
                    return;
                }
                else if (ptStart.Y < vScrollBar1.Value)
                {
                    richTextBoxEditor.SelectionStart = 0;
                    if (ptEnd.Y > vScrollBar1.Value + m_nLimitLine)
                    {
                        richTextBoxEditor.SelectionLength = richTextBoxEditor.Text.Length;
                        return;
                    }
                    else if (ptEnd.Y >= vScrollBar1.Value)
                    {
                        richTextBoxEditor.SelectionLength = CalcViewEnd(ptEnd)
                            - richTextBoxEditor.SelectionStart;
                        return;
                    }
                }
                else
                {
                    richTextBoxEditor.SelectionStart = CalcViewStart(ptStart);
                    if (ptEnd.Y >= vScrollBar1.Value + m_nLimitLine)
                    {
                        richTextBoxEditor.SelectionLength = richTextBoxEditor.Text.Length
                            - richTextBoxEditor.SelectionStart;
                        return;
                    }
                    else if (ptEnd.Y >= vScrollBar1.Value)
                    {
                        // An empty selection shows as the caret alone.
                        if (ptStart.Y == ptEnd.Y && ptStart.X == ptEnd.X)
                        {
                            richTextBoxEditor.SelectionLength = 0;
                            return;
                        }
                        else
                        {
                            richTextBoxEditor.SelectionLength = CalcViewEnd(ptEnd)
                                - richTextBoxEditor.SelectionStart > 0 ?
                                CalcViewEnd(ptEnd) - richTextBoxEditor.SelectionStart : 0;
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the file's size in bytes while a file is open, the line count, and the caret's
        /// one-based column.
        /// </summary>
        private void UpdateStatusStrip()
        {
            if (m_CurStream != null)
            {
                toolStripStatusLabel1.Text = "Size: " + Convert.ToString(m_CurStream.BaseStream.Length);
                toolStripStatusLabel2.Text = "Lines: " + Convert.ToString(GetStringCount());
                toolStripStatusLabel3.Text = "Column: " + Convert.ToString(GetCurXPos() + 1);
            }
            else
            {
                toolStripStatusLabel1.Text = "";
                toolStripStatusLabel2.Text = "Total Lines: " + Convert.ToString(GetStringCount());
                toolStripStatusLabel3.Text = "Column: " + Convert.ToString(GetCurXPos() + 1);
            }
        }
        /// <summary>
        /// Restores a full window after an edit changes how many rows the editor holds. With fewer
        /// than m_nLimitLine + 1 rows (the +1 is the empty entry after the final "\n"), the
        /// missing rows are appended from the model; with more, the text is rebuilt. Nothing
        /// happens when the whole document fits.
        /// </summary>
        private void TrimAppendView()
        {
            try
            {
                Int64 nLast = GetStringCount() < vScrollBar1.Value + m_nLimitLine
                    ? GetStringCount() : vScrollBar1.Value + m_nLimitLine;
                int nSelStart = richTextBoxEditor.SelectionStart;
                int nSelLength = richTextBoxEditor.SelectedText.Length;

                string strAppend = "";
                if (GetStringCount() > m_nLimitLine)
                {
                    if (richTextBoxEditor.Lines.Length < m_nLimitLine + 1)
                    {
                        // Missing rows are taken from the model, starting at the top line plus the
                        // editor's current row count and stopping at the window end.
                        for (int i = vScrollBar1.Value + GetTotalLines(); i < nLast; i++)
                        {
                            strAppend = strAppend + GetAString(i) + "\n";
                        }
                        if (strAppend.Length > 0)
                            richTextBoxEditor.AppendText(strAppend);
                        richTextBoxEditor.SelectionStart = nSelStart;
                        richTextBoxEditor.SelectionLength = nSelLength;
                    }
                    else if (richTextBoxEditor.Lines.Length > m_nLimitLine + 1)
                    {
                        // Too many rows: the window text is rebuilt from the model, as UpdateView
                        // would do, and the selection is restored.
                        for (int i = vScrollBar1.Value; i < nLast; i++)
                        {
                            strAppend = strAppend + GetAString(i) + "\n";
                        }
                        richTextBoxEditor.Text = strAppend;
                        richTextBoxEditor.SelectionStart = nSelStart;
                        richTextBoxEditor.SelectionLength = nSelLength;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Copies what the user typed into the window back into the model and records undo steps
        /// for lines that changed. It then resets the scroll range, the status and the gutter, and
        /// puts the view selection back. Errors are shown in a message box and the sync stops where
        /// it failed.
        /// </summary>
        private void SyncList()
        {
            try
            {
                Int64 nLast = GetStringCount() < (Int64)(vScrollBar1.Value + m_nLimitLine)
                    ? GetStringCount() : (Int64)(vScrollBar1.Value + m_nLimitLine);
                int nSelStart = richTextBoxEditor.SelectionStart;
                int nSelLength = richTextBoxEditor.SelectedText.Length;
                // The row count equals a full window plus the empty entry after the final "\n",
                // so lines were only changed. Each differing row gets a one-line undo step holding
                // its old text and is then overwritten.
                if (richTextBoxEditor.Lines.Length == m_nLimitLine + 1)
                {
                    PosXY posStart;
                    PosXY posEnd;
                    for (int i = 0; i < richTextBoxEditor.Lines.Length - 1; i++)
                    {
                        if (GetAString(vScrollBar1.Value + i) != richTextBoxEditor.Lines[i])
                        {
                            posStart.X = 0;
                            posEnd.X = 0;
                            posStart.Y = vScrollBar1.Value + i;
                            posEnd.Y = vScrollBar1.Value + i;
                            PushToUndoList(false, posStart, posEnd, -1, true);
                            SetAStringValue((vScrollBar1.Value + i), richTextBoxEditor.Lines[i]);
                        }
                    }
                }
                else
                {
                    // Undo steps are recorded only when the editor has at least as many rows as
                    // the document has from the top row on. For each changed row, posStart.X is
                    // the last column within the shorter text where the two differ, and posEnd.X
                    // is the shorter length.
                    if (richTextBoxEditor.Lines.Length >= GetStringCount() - vScrollBar1.Value)
                    {
                        PosXY posStart;
                        PosXY posEnd;
                        for (int i = 0; i < richTextBoxEditor.Lines.Length; i++)
                        {
                            string strFirst = "";
                            string strSecond = "";
                            strFirst = GetAString(vScrollBar1.Value + i);
                            strSecond = richTextBoxEditor.Lines[i];
                            if (strFirst != strSecond)
                            {
                                posStart.X = 0;
                                posEnd.X = 0;
                                if (strFirst.Length > strSecond.Length)
                                {
                                    for (int k = 0; k < strSecond.Length; k++)
                                    {
                                        if (strSecond[k] != strFirst[k])
                                            posStart.X = k;
                                    }
                                    posEnd.X = strSecond.Length;
                                }
                                else
                                {
                                    for (int k = 0; k < strFirst.Length; k++)
                                    {
                                        if (strSecond[k] != strFirst[k])
                                            posStart.X = k;
                                    }
                                    posEnd.X = strFirst.Length;
                                }
                                posStart.Y = vScrollBar1.Value + i;
                                posEnd.Y = vScrollBar1.Value + i;
                                if (!m_bUndo)
                                    PushToUndoList(false, posStart, posEnd, -1, true);
                            }
                        }
                    }
                    // The editor's last entry is the empty text after the final "\n" and is
                    // dropped. A view without a final "\n" (text typed into an empty document)
                    // has no such entry, and every row is kept.
                    if (!richTextBoxEditor.Text.EndsWith("\n"))
                    {
                        StringRemoveRange(vScrollBar1.Value, nLast - vScrollBar1.Value);
                        for (int i = 0; i < richTextBoxEditor.Lines.Length; i++)
                        {
                            InsertAString(vScrollBar1.Value + i,
                                richTextBoxEditor.Lines[i]);
                        }
                    }
                    else
                    {
                        StringRemoveRange(vScrollBar1.Value, nLast - vScrollBar1.Value);
                        for (int i = 0; i < richTextBoxEditor.Lines.Length - 1; i++)
                        {
                            InsertAString(vScrollBar1.Value + i,
                                richTextBoxEditor.Lines[i]);
                        }
                    }
                }
                // The scroll range is the line count, so the last line can become the top row.
                vScrollBar1.Maximum = (int)GetStringCount();
                UpdateStatusStrip();
                richTextBoxEditor.SelectionStart = nSelStart;
                richTextBoxEditor.SelectionLength = nSelLength;
                UpdateLineNumView();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                GC.Collect();
            }
        }
        /// <summary>
        /// Overwrites each window line in the model that differs from the editor's row, recording a
        /// one-line undo step for each, without adding or removing lines. It then refreshes the
        /// scroll range and the status and puts the selection back.
        /// </summary>
        private void CheckLineStatus()//确保显示区域每行字符正常
        {
            Int64 nLast = GetStringCount() < (Int64)(vScrollBar1.Value + m_nLimitLine)
                        ? GetStringCount() : (Int64)(vScrollBar1.Value + m_nLimitLine);
            int nSelStart = richTextBoxEditor.SelectionStart;
            int nSelLength = richTextBoxEditor.SelectedText.Length;

            PosXY posStart;
            PosXY posEnd;
            for (int i = 0; i < richTextBoxEditor.Lines.Length - 1; i++)
            {
                if (GetAString(vScrollBar1.Value + i) != richTextBoxEditor.Lines[i])
                {
                    posStart.X = 0;
                    posEnd.X = 0;
                    posStart.Y = vScrollBar1.Value + i;
                    posEnd.Y = vScrollBar1.Value + i;
                    PushToUndoList(false, posStart, posEnd, -1, true);
                    SetAStringValue((vScrollBar1.Value + i), richTextBoxEditor.Lines[i]);
                }
            }

            vScrollBar1.Maximum = (int)GetStringCount();
            UpdateStatusStrip();
            richTextBoxEditor.SelectionStart = nSelStart;
            richTextBoxEditor.SelectionLength = nSelLength;
        }
        /// <summary>
        /// After loading, gives each offset a null text at the same place, adding text chunks to
        /// match the offset chunks one for one; all later lookups rely on that pairing.
        /// </summary>
        private void InitialString(Int64 nCount)
        {
            for (int j = 0; j < m_nTotalList; j++)
            {
                if (m_listStr.Count == j)
                    m_listStr.Add(new List<string>());
                for (int i = 0; i < m_listPos[j].Count; i++)
                    m_listStr[j].Add(null);
            }
        }
        /// <summary>
        /// Appends a line-start offset during loading. Once the current chunk holds
        /// m_TotalElementsPerList entries, a new chunk is started with room for that many. Only
        /// offsets are added here; InitialString adds the matching text entries afterwards.
        /// </summary>
        private void InitialPos(Int64 value)
        {
            if (m_listPos[m_nCurPosList].Count >= m_TotalElementsPerList)
            {
                if (m_listPos[m_nCurPosList].Count >= m_TotalElementsPerList)
                {
                    m_listPos.Add(new List<Int64>());
                    m_nTotalList++;
                    m_nCurPosList++;
                    m_listPos[m_nCurPosList].Capacity = (int)m_TotalElementsPerList;
                }
            }
            m_listPos[m_nCurPosList].Add((Int64)value);
        }
        /// <summary>
        /// Shows FormProgress on its own thread, which leaves the UI thread free for the
        /// load or save loop. Update paints the form before that loop blocks it. A dialog still
        /// open from the job before (a save reloads its file) is closed first.
        /// </summary>
        private void StartProgress()
        {
            StopProgress();
            // m_bClose asks the dialog thread to end, and the load and save loops stop when
            // m_bBreak is set, so both are cleared before a new job.
            CProgressGlobal.m_bClose = false;
            CProgressGlobal.m_bBreak = false;
            m_threadProgress = new Thread(new ThreadStart(ProgressThread));
            m_threadProgress.Start();
            this.Update();
        }
        /// <summary>
        /// Sets m_bClose, then waits for the dialog's thread to end: the two threads must not draw
        /// at once under Mono.
        /// </summary>
        private void StopProgress()
        {
            CProgressGlobal.m_bClose = true;
            if (m_threadProgress != null)
                m_threadProgress.Join();
        }
        /// <summary>
        /// Opens a file by scanning its bytes once in 100 KB blocks and recording where each line
        /// starts; no line text is kept. CR, LF and CRLF each end a line, and a CRLF split between
        /// two blocks still counts once. The progress dialog runs meanwhile, and setting m_bBreak
        /// stops the scan. Afterwards the reader used for all later line reads is opened, the view
        /// shows the top of the file, and the path goes to the recent list. Errors are shown in a
        /// message box.
        /// </summary>
        private void LoadFile(string strName)
        {
            try
            {
                FileInfo file = new FileInfo(strName);

                int nBuffSize = 1024 * 100;
                byte[] buff = new byte[nBuffSize];

                // Shared progress values, with the total as the file's size in bytes; the loop
                // advances m_Pos once per block.
                CProgressGlobal.m_Pos = 0;
                CProgressGlobal.m_Total = file.Length;
                StartProgress();
                InitialAll();
                Text = "TextEditor--" + strName;
                m_strCurFilePath = strName;
                FileStream fileIn = new FileStream(strName, FileMode.Open, FileAccess.Read,
                    FileShare.Read);
                int nByteCount = 0;
                Int64 nPos = 0;
                Int64 nLeavePos = 0;
                int nCurPos = 0;
                int nTemp;
                int i;

                // The first line starts at offset 0, and every line break found adds the offset of
                // the line after it.
                InitialPos(0);
                int nMax = 0;
                while(!(CProgressGlobal.m_bBreak))
                {
                    // Within a block, nPos is where the current line starts, and m_nPos is the
                    // file offset of that same position. Each line end adds the bytes up to the
                    // next line start. Example: 'ab\r\ncd\n' records 0, 4 and 7.
                    nByteCount = fileIn.Read((Byte[])buff, (int)0, (int)(nBuffSize));
                    nPos = 0;
                    
                    // The loop stops one byte short of the block's end so that buff[i + 1] can
                    // always be read; the last byte is handled after the loop.
                    nMax = nByteCount - 1;
                    for (i = 0; i < nMax; i++)
                    {
                        nCurPos = i + 1;
                        // CR followed by LF ends the line once, and the next line starts after the
                        // LF.
                        if (buff[i] == 13)
                        {
                            if (buff[nCurPos] == 10)
                            {
                                i = nCurPos;
                                nCurPos++;

                                m_nPos += nCurPos - nPos;
                                m_nTotalLines++;
                                InitialPos(m_nPos);
                                nPos = nCurPos;
                            }
                            else if (i == nBuffSize - 1)
                            {
                                nTemp = fileIn.ReadByte();
                                if(nTemp == -1)
                                {
                                    m_nPos += nCurPos - nPos;
                                    m_nTotalLines++;
                                    InitialPos(m_nPos);
                                    nPos = nCurPos;
                                }
                                else if(nTemp == 10)
                                {
                                    m_nPos += i - nPos + 2;
                                    m_nTotalLines++;
                                    InitialPos(m_nPos);
                                    nPos = i + 2;
                                }
                            }
                            else
                            {
                                // A CR not followed by LF ends the line by itself.
                                m_nPos += nCurPos - nPos;
                                m_nTotalLines++;
                                InitialPos(m_nPos);
                                nPos = nCurPos;
                            }
                        }
                        else if (buff[i] == 10)
                        {
                            // A lone LF ends the line.
                            m_nPos += nCurPos - nPos;
                            m_nTotalLines++;
                            InitialPos(m_nPos);
                            nPos = nCurPos;
                        }
                    }
                    // The block's last byte is checked here, unless a CRLF already took it, in
                    // which case i is past nMax. An empty read leaves nMax at -1, and nothing
                    // happens.
                    if(i == nMax)
                    {
                        nCurPos = i + 1;
                        if (buff[i] == 10)
                        {
                            m_nPos += nCurPos - nPos;
                            m_nTotalLines++;
                            InitialPos(m_nPos);
                            nPos = nCurPos;
                        }
                        else if (buff[i] == 13)
                        {
                            // A CR as the block's last byte: the next byte in the file is read to
                            // tell a CRLF from a lone CR.
                            nTemp = fileIn.ReadByte();
                            if (nTemp != 10)
                            {
                                // A lone CR ends the line; a byte peeked after it starts the next
                                // line and is read again with the next block.
                                if (nTemp != -1)
                                    fileIn.Seek(-1, SeekOrigin.Current);
                                m_nPos += nCurPos - nPos;
                                m_nTotalLines++;
                                InitialPos(m_nPos);
                                nPos = nCurPos;
                            }
                            else if (buff[i] == 13 && nTemp == 10)
                            {
                                // A CRLF across the block boundary: the peek has already read the
                                // LF, so the next line starts two bytes after the CR, where the
                                // next block begins.
                                m_nPos += i - nPos + 2;
                                m_nTotalLines++;
                                InitialPos(m_nPos);
                                nPos = i + 2;
                            }
                        }
                    }

                    // Bytes after the last line start belong to a line that goes on into the next
                    // block; adding them moves m_nPos to the block's end, where the next block's
                    // nPos of 0 begins. After a CRLF across the boundary, nPos is one past the
                    // block and the negative remainder is taken as 0, since m_nPos already counts
                    // the LF.
                    nLeavePos = (nByteCount - nPos);
                    if (nLeavePos < 0)
                        nLeavePos = 0;
                    m_nPos += nLeavePos;
                    // A block shorter than the buffer is taken as the end of the file.
                    if (nByteCount < nBuffSize)
                        break;
                    CProgressGlobal.m_Pos = m_nPos;
                }
                StopProgress();
                // When the entry at index m_nTotalLines is the end-of-file offset, the file ends
                // in a line break and that entry starts no line, so it is removed. Example: "a\n"
                // gives offsets 0 and 2; 2 equals the length and is dropped, leaving one line. An
                // empty file loses its only entry and ends up with zero lines. Otherwise that
                // entry starts a last line without a break, which is counted.
                if (GetAPosValue(m_nTotalLines) == file.Length)
                    PosRemoveAt((int)m_nTotalLines);
                else
                    m_nTotalLines++;
                // This reader stays open for the life of the document, because every unedited line
                // is read through it. InitialAll, SaveFile and Dispose close it.
                m_CurStream = new StreamReader(strName, Encoding.Default);
                // When loading was cancelled, the partial index is discarded and the document is
                // left empty and unnamed, so that a later save cannot overwrite the file.
                if (!CProgressGlobal.m_bBreak)
                {
                    InitialString(m_nTotalLines);
                }
                else
                {
                    InitialAll();
                    m_strCurFilePath = "";
                }
                CProgressGlobal.m_Pos = 100;
                CProgressGlobal.m_Total = 100;

                fileIn.Close();
                fileIn.Dispose();
                vScrollBar1.Value = 0;
                vScrollBar1.Maximum = (int)m_nTotalLines;
                vScrollBar1.Minimum = 0;
                m_lFileSize = file.Length;
                m_ptStart.X = 0;
                m_ptStart.Y = 0;
                m_ptEnd.X = 0;
                m_ptEnd.Y = 0;
                UpdateView();
                AddToRecentFiles(strName);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            GC.Collect();
        }
        /// <summary>
        /// Swaps m_ptStart and m_ptEnd when the end comes first, so that m_ptStart is the earlier
        /// position.
        /// </summary>
        private void CheckPosOrder()
        {
            if (m_ptEnd.Y < m_ptStart.Y || (m_ptEnd.Y == m_ptStart.Y && m_ptEnd.X < m_ptStart.X))
            {
                PosXY posTemp = m_ptStart;
                m_ptStart = m_ptEnd;
                m_ptEnd = posTemp;
            }
        }
        /// <summary>
        /// Redraws the window for the new top line. During a Shift selection or an auto-scroll
        /// tick, the selection is not recomputed here, because those paths set the view selection
        /// themselves after scrolling.
        /// </summary>
        private void vScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            bool bCal;

            if (m_bShiftDown || m_bInScorllTimer)
            {
                bCal = false;
            }
            else
            {
                bCal = true;
            }
            UpdateView(bCal);
        }
        /// <summary>
        /// The view text ends in "\n", which leaves an empty last row. A caret on that row, or
        /// past the document's last line, moves to Text.Length - 1, just before that final break.
        /// </summary>
        private void LimitCaret()
        {
            if (GetCaretLinePos() >= m_nLimitLine)
            {
                if (richTextBoxEditor.Text.Length > 0)
                {
                    richTextBoxEditor.SelectionStart = richTextBoxEditor.Text.Length - 1;
                }
            }
            else
            {
                if (GetCaretLinePos() + vScrollBar1.Value >= GetStringCount())
                {
                    if (richTextBoxEditor.Text.Length > 0)
                        richTextBoxEditor.SelectionStart = richTextBoxEditor.Text.Length - 1;
                }
            }
        }
        /// <summary>
        /// Does only selection bookkeeping on key up. Ctrl (17) on its own, and Ctrl with 67, 45 or
        /// 86, which KeyDown has already handled, do nothing here.
        /// </summary>
        private void richTextBox1_KeyUp(object sender, KeyEventArgs e)
        {
            if ((int)e.KeyCode == 17 || (e.Control && ((int)e.KeyCode == 67 || (int)e.KeyCode == 45 || (int)e.KeyCode == 86)))
            {
                e.SuppressKeyPress = true;
                return;
            }
            // After a Shift+Insert paste, the selection collapses to m_ptStart.
            if (e.Shift && (int)e.KeyCode == 45)
            {
                m_ptEnd.X = m_ptStart.X;
                m_ptEnd.Y = m_ptStart.Y;
                CalSelectionRange();
                e.SuppressKeyPress = true;
                return;
            }
            if (e.Shift && ((int)e.KeyCode == 37 || (int)e.KeyCode == 38 || (int)e.KeyCode == 39 || (int)e.KeyCode == 40 || (int)e.KeyCode == 33 || (int)e.KeyCode == 34))
            {
                e.SuppressKeyPress = true;
                return;
            }
            if ((int)e.KeyCode == 17)
            {
                e.SuppressKeyPress = true;
                CalSelectionRange();
                return;
            }
            // Releasing Shift (16) ends the Shift selection: the direction is reset and the two
            // points are put in order.
            if ((int)e.KeyCode == 16)
            {
                m_bShiftDown = false;
                m_nDirection = 0;
                CheckPosOrder();
            }
        }
        /// <summary>
        /// Asks before dropping edits when there are undo steps (text id 22, with No as the
        /// default), then lets the user pick a file and loads it. Errors are shown in a message
        /// box.
        /// </summary>
        private void OpenFile()
        {
            try
            {
                if (m_listUndo.Count > 0)
                {
                    DialogResult res = MessageBox.Show(CLangGlobal.m_dictLanguage["22"], ""
                        , MessageBoxButtons.YesNo, MessageBoxIcon.Information
                        , MessageBoxDefaultButton.Button2);
                    if (res == DialogResult.No)
                        return;
                }
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "NC files (*.NC)|*.NC|All files (*.*)|*.*";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    m_strCurFilePath = dlg.FileName;
                    LoadFile(dlg.FileName);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Saves under a name chosen in a dialog that starts from the current path, and returns
        /// true only when SaveFile succeeded. The finally block sets the progress values to 100
        /// whatever happened.
        /// </summary>
        private bool SaveAsFile()
        {
            if (m_bDNCFile)
            {
                MessageBox.Show(CLangGlobal.m_dictLanguage["34"]);
                return false;
            }
            try
            {
                GC.Collect();
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "All files (*.*)|*.*|NC files (*.NC)|*.NC";
                dlg.FileName = m_strCurFilePath;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // A document with no lines is not saved, and the result is false.
                    if (GetStringCount() > 0 && GetPosCount() > 0)
                    {
                        if (!SaveFile(dlg.FileName, false))
                            return false;
                        else
                            return true;
                    }
                }
                return false;
            }
            catch (System.Exception ex)
            {
                CProgressGlobal.m_Pos = 100;
                CProgressGlobal.m_Total = 100;
                MessageBox.Show(ex.Message);
                return false;
            }
            finally
            {
                CProgressGlobal.m_Pos = 100;
                CProgressGlobal.m_Total = 100;
            }
        }
        /// <summary>
        /// Writes every line to strName + '.tm_'. Unless the write was stopped through m_bBreak, it
        /// then closes the reader, replaces strName with the temporary file and reloads it, so the
        /// document reads from the new file and its undo history is empty. With bCheck set,
        /// overwriting an existing file asks first (text id 22); an empty name shows text id 23.
        /// The finally block deletes a temporary file left by a stop or an error; after the move
        /// there is none to delete.
        /// </summary>
        private bool SaveFile(string strName, bool bCheck)
        {
            if (m_bDNCFile)
            {
                MessageBox.Show(CLangGlobal.m_dictLanguage["34"]);
                return false;
            }
            if (strName != "" && File.Exists(strName))
            {
                if (bCheck && MessageBox.Show(CLangGlobal.m_dictLanguage["22"],"", MessageBoxButtons.OKCancel
                    , MessageBoxIcon.Warning,MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    return false;
                }
            }
            StreamWriter writer = null;
            string strTempName = strName + ".tm_";
            try
            {
                GC.Collect();
                if (strName.Length > 0)
                {
                    CProgressGlobal.m_Pos = 0;
                    CProgressGlobal.m_Total = GetStringCount();
                    StartProgress();
                    // WriteLine ends every line with Environment.NewLine, so the saved file uses
                    // CRLF (LF under Mono) and ends with a line break. Mono's default encoding is
                    // UTF-8, written without the byte-order mark an ANSI file never has.
                    writer = new StreamWriter(strTempName, false, Encoding.Default is UTF8Encoding ? new UTF8Encoding(false) : Encoding.Default);
                    Int64 nCount = GetStringCount();
                    // The lines are read in order, so each run of unedited lines needs only one
                    // seek.
                    m_bLinearPos = false;
                    string strTemp = "";
                    for (Int64 i = 0; i < nCount; i++)
                    {
                        strTemp = GetAStringForSaveTime(i);
                        // A null line, read at the end of the file, is skipped.
                        if (strTemp != null)
                            writer.WriteLine(strTemp);
                        CProgressGlobal.m_Pos = i;
                        if (CProgressGlobal.m_bBreak)
                            break;
                    }
                    StopProgress();
                    writer.Flush();
                    writer.Close();
                    writer = null;
                    if (!CProgressGlobal.m_bBreak)
                    {
                        if (m_CurStream != null)
                        {
                            m_CurStream.Close();
                        }
                        // The reader is closed first because it holds the file open, and the old
                        // file is deleted because File.Move does not overwrite an existing target.
                        File.Delete(strName);
                        File.Move(strTempName, strName);
                        // Reloading rebuilds the offsets from the new file, whose line positions
                        // differ from the old one's.
                        LoadFile(strName);
                        this.Text = "TextEditor--" + strName;
                        m_strCurFilePath = strName;
                    }
                    else
                    { File.Delete(strTempName); }
                }
                else
                {
                    MessageBox.Show(CLangGlobal.m_dictLanguage["23"]);
                    return false;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                CProgressGlobal.m_Pos = 100;
                CProgressGlobal.m_Total = 100;
                MessageBox.Show(ex.Message);
                return false;
            }
            finally
            {
                if (writer != null)
                    writer.Close();
                CProgressGlobal.m_Pos = 100;
                CProgressGlobal.m_Total = 100;
                File.Delete(strTempName);
            }
        }
        /// <summary>
        /// Sets the progress values to 100 afterwards, also when the dialog was cancelled.
        /// </summary>
        private void OpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFile();
            CProgressGlobal.m_Pos = 100;
            CProgressGlobal.m_Total = 100;
        }
        /// <summary>
        /// Applies the font to each child and, recursively, to the children of every child that has
        /// any.
        /// </summary>
        private void SetControlFont(Control control, Font font)
        {
            foreach (Control item in control.Controls)
            {
                item.Font = font;
                if (item.HasChildren)
                {
                    SetControlFont(item, font);
                }
            }
        }
        /// <summary>
        /// Prepares the form. It applies GlobalParam.font to the strips and menus, resets the
        /// model, hooks the wheel, reads the recent paths, applies the saved font, encoding and
        /// color, and loads the language texts. Then it lays out the controls, and opens
        /// m_strCurFilePath when a caller set it to an existing file.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            Text = "TextEditor";
            for (int i = 0; i < toolStripMain.Items.Count; i++)
            {
                toolStripMain.Items[i].Font = GlobalParam.font;
            }
            for (int i = 0; i < statusStrip1.Items.Count; i++)
            {
                statusStrip1.Items[i].Font = GlobalParam.font;
            }
            for (int i = 0; i < menuStrip1.Items.Count; i++)
            {
                menuStrip1.Items[i].Font = GlobalParam.font;
            }
            for (int i = 0; i < FileToolStripMenuItem.DropDownItems.Count; i++)
            {
                FileToolStripMenuItem.DropDownItems[i].Font = GlobalParam.font;
            }
            for (int i = 0; i < EditToolStripMenuItem.DropDownItems.Count; i++)
            {
                EditToolStripMenuItem.DropDownItems[i].Font = GlobalParam.font;
            }
            for (int i = 0; i < StyleToolStripMenuItem.DropDownItems.Count; i++)
            {
                StyleToolStripMenuItem.DropDownItems[i].Font = GlobalParam.font;
            }
            InitialAll();
            richTextBoxEditor.MouseWheel+=new MouseEventHandler(FormMain_MouseWheel);
            // Entries F0 to F7 are read from RecentFiles.xml; missing ones are skipped.
            for (int i = 0; i < 8; i++)
            {
                if (GetRecentFile(Convert.ToString(i)) != "")
                {
                    m_listRecentFiles.Add(GetRecentFile(Convert.ToString(i)));
                }
            }
            for (int i = 0; i < m_listRecentFiles.Count; i++)
            {
                if (m_listRecentFiles[i] != "")
                {
                    RecentFilesToolStripMenuItem.DropDownItems.Add(m_listRecentFiles[i]);
                    RecentFilesToolStripMenuItem.DropDownItems[i].Click += new EventHandler(RecentFilesClick);
                }
            }
            // A saved font replaces the designer's font in both the editor and the gutter.
            if (HugeTextEditor.Properties.Settings.Default.Font != null)
            {
                richTextBoxEditor.Font = HugeTextEditor.Properties.Settings.Default.Font;
                richTextBoxLineNum.Font = HugeTextEditor.Properties.Settings.Default.Font;
            }
            if (HugeTextEditor.Properties.Settings.Default.Encoding == 0)
            {
                m_Encoding = Encoding.Default;
            }
            else if (HugeTextEditor.Properties.Settings.Default.Encoding == 1)
            {
                m_Encoding = Encoding.ASCII;
            }
            richTextBoxEditor.ForeColor = HugeTextEditor.Properties.Settings.Default.FontColor;
            GetLang();
            vScrollBar1.Maximum = 0;
            vScrollBar1.Minimum = 0;
            ControlLayout();
            richTextBoxEditor.AutoWordSelection = false;
            if (m_strCurFilePath != "" && File.Exists(m_strCurFilePath) && File.GetAttributes(m_strCurFilePath) != FileAttributes.Directory)//检查档名不为空，并文件存在，并不为目录
            {
                LoadFile(m_strCurFilePath);
            }
            else
            {
                m_strCurFilePath = "";
            }
        }

        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            OpenFile();
        }

        /// <summary>
        /// Without a path, the document is saved under a new name; otherwise it overwrites the
        /// current file after a confirmation.
        /// </summary>
        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_strCurFilePath == "")
                SaveAsFile();
            else
                SaveFile(m_strCurFilePath, true);
        }
        private void CloseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Places the controls around the client area: the gutter at the left, the editor next to
        /// it, the scroll bar at the right and the status strip at the bottom. It then recomputes
        /// m_nLimitLine, the number of rows that fit in the editor.
        /// </summary>
        private void ControlLayout()
        {
            statusStrip1.Left = 0;
            statusStrip1.Top = this.ClientSize.Height - statusStrip1.Height;
            vScrollBar1.Top = toolStripMain.Bottom + 1;
            vScrollBar1.Left = ClientSize.Width - vScrollBar1.Width;
            vScrollBar1.Height = ClientSize.Height - toolStripMain.Height - menuStrip1.Height - statusStrip1.Height;
            richTextBoxLineNum.Left = 0;
            richTextBoxLineNum.Top = toolStripMain.Top + toolStripMain.Height + 2;
            richTextBoxLineNum.Height = vScrollBar1.Height;
            richTextBoxEditor.Top = toolStripMain.Top + toolStripMain.Height;
            richTextBoxEditor.Left = richTextBoxLineNum.Right;
            richTextBoxEditor.Height = vScrollBar1.Height;
            richTextBoxEditor.Width = (ClientSize.Width - vScrollBar1.Width) - richTextBoxLineNum.Width;
            progressBarFind.Left = statusStrip1.Right - progressBarFind.Width - 30;
            progressBarFind.Top = statusStrip1.Top + 5;
            richTextBoxLineNum.Font = richTextBoxEditor.Font;
            richTextBoxLineNum.ResetText();
            richTextBoxLineNum.ForeColor = richTextBoxLineNum.BackColor;
            if (richTextBoxEditor.Lines.Length > 2)
            {
                Point pt = richTextBoxEditor.GetPositionFromCharIndex(richTextBoxEditor.GetFirstCharIndexFromLine(0));
                Point pt1 = richTextBoxEditor.GetPositionFromCharIndex(richTextBoxEditor.GetFirstCharIndexFromLine(1));
                Point pt2 = richTextBoxEditor.GetPositionFromCharIndex(richTextBoxEditor.GetFirstCharIndexFromLine(2));
                // With three or more rows, the row pitch is the mean of the first two row gaps,
                // each plus 1, and the rows that fit are rounded to the nearest whole number.
                // Example: gaps of 19 px give (20 + 20) / 2 = 20, and a height of 342 gives 17.1 +
                // 0.5, so 17.
                m_nLimitLine = (int)((float)richTextBoxEditor.ClientRectangle.Height / (float)((pt1.Y - pt.Y + 1 + pt2.Y - pt1.Y + 1) / 2) + 0.5);
            }
            else
            {
                // With fewer rows, the font height stands in for the pitch, and the result is
                // rounded down.
                m_nLimitLine = (int)((float)richTextBoxEditor.ClientRectangle.Height / (float)richTextBoxEditor.Font.Height);
            }
            toolStripStatusLabel1.Width = this.Width / 3;
            toolStripStatusLabel2.Width = this.Width / 3;
            toolStripStatusLabel3.Width = this.Width / 3;
        }
        /// <summary>
        /// A new size changes how many rows fit, so the window is refilled and the selection mapped
        /// onto it again.
        /// </summary>
        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            ControlLayout();
            UpdateView();
            CalSelectionRange();

        }

        private void AboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            FormAbout dlg = new FormAbout();
            dlg.ShowDialog();
        }
        /// <summary>
        /// Runs the Find dialog. In line mode it makes line m_nLine (one-based) the top of the
        /// window and stops there. Otherwise it looks for the text from the caret on, selects each
        /// match and asks whether to go on; Cancel stops the search, and at the end the number of
        /// matches seen is shown.
        /// </summary>
        private void Search()
        {
            FormSearch Search = new FormSearch();
            bool bFind = false;
            int nCount = 0;
            Search.m_str = m_strSearch;
            // The dialog starts with the last search text.
            if (Search.ShowDialog() == DialogResult.OK)
            {
                Update();
                if (Search.m_bSearchLine)
                {
                    if ((int)(Search.m_nLine) < vScrollBar1.Maximum && Search.m_nLine != 0)
                    {
                        vScrollBar1.Value = (int)Search.m_nLine - 1;
                        return;
                    }
                    else if ((int)(Search.m_nLine) >= vScrollBar1.Maximum)
                    {
                        vScrollBar1.Value = Math.Max(vScrollBar1.Maximum - 1, 0);
                        return;
                    }
                    else
                    {
                        vScrollBar1.Value = 0;
                        return;
                    }
                }
                if (Search.m_bIgnoreCase)
                {
                    // With case ignored the pattern is kept in upper case, and the comparison
                    // below ignores case as well.
                    m_strSearch = Search.m_str.ToUpper();
                }
                else
                {
                    m_strSearch = Search.m_str;
                }
                progressBarFind.Visible = true;

                int nTotalCount = (int)GetStringCount();
                // Lines are read with GetAStringForSaveTime, so the pass has to start with a seek.
                m_bLinearPos = false;
                int nPos = -1;
                string strTemp = "";
                int nOriginal = m_ptStart.Y < nTotalCount ? (int)m_ptStart.Y : 0;
                int nLastCompare = -1;
                // Searches from the caret's line and column to the end, then wraps to the first
                // line and stops on reaching the start line again. A search started on the first
                // line does not wrap, and neither does one from a caret line that an undo took
                // away past the last line: it starts on the first line.
                for (int i = nOriginal; i < nTotalCount; )
                {
                    // The bar is updated only every 1000 lines, as a percentage of the line count.
                    if (i % 1000 == 0)
                        progressBarFind.Value = (i * 100) / nTotalCount;
                    bFind = false;
                    // A line is read only once, even while several matches on it are found.
                    if (nLastCompare != i)
                    {
                        strTemp = GetAStringForSaveTime(i);
                        nLastCompare = i;
                    }
                    if (Search.m_bIgnoreCase)
                    {
                        // The search starts at m_ptStart.X on the current line, just after the
                        // previous match; a line shorter than that column is skipped.
                        if (strTemp != null && strTemp.Length >= m_ptStart.X)
                        {
                            nPos = strTemp.IndexOf(m_strSearch, (int)(m_ptStart.X), StringComparison.OrdinalIgnoreCase);
                            if (nPos != -1)
                            {
                                bFind = true;
                            }
                        }
                    }
                    else
                    {
                        if (strTemp != null && strTemp.Length >= m_ptStart.X)
                        {
                            nPos = strTemp.IndexOf(m_strSearch, (int)(m_ptStart.X), StringComparison.Ordinal);
                            if (nPos != -1)
                            {
                                bFind = true;
                            }
                        }
                    }
                    if (bFind)
                    {
                        // The line with the match becomes the top of the window, and the match
                        // becomes the selection.
                        vScrollBar1.Value = i;
                        m_ptStart.Y = i;
                        m_ptEnd.Y = i;

                        if (Search.m_bIgnoreCase)
                        {
                            m_ptStart.X = nPos;
                            m_ptEnd.X = nPos + m_strSearch.Length;
                        }
                        else
                        {
                            m_ptStart.X = nPos;
                            m_ptEnd.X = nPos + m_strSearch.Length;
                        }
                        if (m_ptStart.X < 0)
                            m_ptStart.X = 0;
                        if (m_ptEnd.X < 0)
                            m_ptEnd.X = 0;
                        nCount++;
                        CalSelectionRange();
                        if (MessageBox.Show(this, CLangGlobal.m_dictLanguage["24"], "",
                            MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                            break;
                        // The next search on this line starts after the match, so overlapping
                        // matches are not found. Example: 'aa' in 'aaa' is found at 0 only.
                        m_ptStart.X = nPos + m_strSearch.Length;
                    }
                    else
                    {
                        m_ptStart.X = 0;
                        m_ptEnd.X = 0;
                        i++;
                        if (i == nTotalCount && nOriginal != 0)
                        {
                            i = 0;
                        }
                        else if (nOriginal != 0 && i == nOriginal)
                        {
                            break;
                        }
                    }
                }
                progressBarFind.Visible = false;
                if (nCount > 0)
                    MessageBox.Show(CLangGlobal.m_dictLanguage["25"] + nCount);
                else
                    MessageBox.Show(CLangGlobal.m_dictLanguage["26"]);
            }
        }
        private void toolStripButtonSearch_Click(object sender, EventArgs e)
        {
            Search();
            GC.Collect();
        }
        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            if (m_strCurFilePath == "")
                SaveAsFile();
            else
                SaveFile(m_strCurFilePath, true);
        }
        /// <summary>
        /// Row count of the editor, or 1 when it has text but Lines is empty.
        /// </summary>
        private int GetTotalLines()
        {
            int nTotal = 0;
            nTotal = richTextBoxEditor.Lines.Length;
            if (nTotal == 0 && (richTextBoxEditor.TextLength > 0))
                nTotal = 1;
            return nTotal;
        }
        /// <summary>
        /// Window row of the caret: the number of breaks before SelectionStart. Example: in
        /// 'ab\ncd\n' with the caret at 4, the text before it splits into 2 parts, so the row is 1.
        /// </summary>
        private int GetCurSelLineStart()
        {
            string strTemp = richTextBoxEditor.Text.Substring(0, richTextBoxEditor.SelectionStart);
            string[] strTempStrings = strTemp.Split(new Char[] { '\n' });
            if (strTempStrings.Length > 1)
                return strTempStrings.Length - 1;
            else
                return 0;
        }
        /// <summary>
        /// Document line of the selection end. A selection ending just after a "\n" holds that break
        /// and ends on the next line; a caret just after a "\n" counts as the line before it. The
        /// selection's length is taken from SelectedText here and below: Mono's SelectionLength
        /// counts each selected line break twice.
        /// </summary>
        private int GetCurSelLineEnd()
        {
            int nEnd = 0;
            string strTemp = richTextBoxEditor.Text.Substring(0, richTextBoxEditor.SelectionStart + richTextBoxEditor.SelectedText.Length);
            string[] strTempStrings = strTemp.Split(new Char[] { '\n' });
            for (int i = 0; i < strTemp.Length; i++)
            {
                if (strTemp[i] == '\n')
                    nEnd++;
            }
            // Example: in 'ab\ncd\n' with the caret at 3, the row is 0. With 'c' selected from 3,
            // the row is 1, and so it is with 'ab\n' selected from 0. The window's top line is
            // then added.
            if (strTemp.Length > 0 && (strTemp[strTemp.Length - 1] != '\n' || richTextBoxEditor.SelectedText.Length > 0))
            {
                nEnd = strTempStrings.Length - 1;
            }
            else
            {
                nEnd--;
            }
            nEnd += vScrollBar1.Value;
            return nEnd;
        }
        /// <summary>
        /// Column of the caret within its window row: the number of characters since the last break
        /// before SelectionStart.
        /// </summary>
        private int GetCurXPos()
        {
            string strTemp = richTextBoxEditor.Text.Substring(0, richTextBoxEditor.SelectionStart);
            string[] strTempStrings = strTemp.Split(new Char[] { '\n' });
            if (strTempStrings.Length > 0)
            {

                return strTempStrings[strTempStrings.Length - 1].Length;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Column of the selection end, 0 when a selection holds the break before it. For a caret,
        /// trailing "\n" are trimmed first, so one right after a break gives the previous line's
        /// length.
        /// </summary>
        private int GetCurSelEndPos()
        {
            if (richTextBoxEditor.SelectionStart + richTextBoxEditor.SelectedText.Length > 0)
            {
                string strTemp = richTextBoxEditor.Text.Substring(0, richTextBoxEditor.SelectionStart + richTextBoxEditor.SelectedText.Length);
                // Example: in 'ab\ncd' with the caret at 3, the text trims to 'ab' and the column
                // is 2; with 'ab\n' selected it is 0.
                string[] strTempStrings = (richTextBoxEditor.SelectedText.Length > 0 ? strTemp : strTemp.TrimEnd(new Char[] { '\n' })).Split(new Char[] { '\n' });
                if (strTempStrings.Length > 0)
                {
                    return strTempStrings[strTempStrings.Length - 1].Length;
                }
                else
                {
                    return 0;
                }
            }
            return 0;
        }
        /// <summary>
        /// Window row of the moving end: the selection start when m_ptStart lies below m_ptEnd, and
        /// the selection end otherwise.
        /// </summary>
        private int GetCaretLinePos()
        {
            if (m_ptStart.Y > m_ptEnd.Y)
            {
                string strTemp = richTextBoxEditor.Text.Substring(0, richTextBoxEditor.SelectionStart);
                string[] strTempStrings = strTemp.Split(new Char[] { '\n' });
                if (strTempStrings.Length > 0)
                {
                    return strTempStrings.Length - 1;
                }
            }
            else
            {
                string strTemp = richTextBoxEditor.Text.Substring(0, richTextBoxEditor.SelectionStart + richTextBoxEditor.SelectedText.Length);
                string[] strTempStrings = strTemp.Split(new Char[] { '\n' });
                if (strTempStrings.Length > 0)
                {
                    return strTempStrings.Length - 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Puts the caret on window row nLine at column nXPos, with nothing selected; the callers
        /// pass column 0. A row past the text leaves the caret where it was. It always returns 0.
        /// </summary>
        private int SetCaretLinePos(int nLine, int nXPos)
        {
            string strText = richTextBoxEditor.Text;
            string[] strTextLines = strText.Split(new Char[] { '\n' });
            string strPre = "";
            for (int i = 0; i < strTextLines.Length; i++)
            {
                strPre = strPre + strTextLines[i] + "\n";
                if (i == nLine)
                {
                    if (strTextLines[i].Length >= nXPos)
                        richTextBoxEditor.SelectionStart = strPre.Length - (strTextLines[i].Length + 1 - nXPos);
                    else
                        richTextBoxEditor.SelectionStart = strPre.Length + nXPos;
                    richTextBoxEditor.SelectionLength = 0;
                    break;
                }
            }
            return 0;
        }
        /// <summary>
        /// Moves the caret to the start of its window row and always returns 0.
        /// </summary>
        private int MoveCaretToLineStart()
        {
            string strTemp = richTextBoxEditor.Text.Substring(0, richTextBoxEditor.SelectionStart + richTextBoxEditor.SelectedText.Length);
            string[] strTempStrings = strTemp.Split(new Char[] { '\n' });
            string strPre = "";
            if (strTempStrings.Length > 0)
            {
                for (int i = 0; i < GetCaretLinePos(); i++)
                {
                    strPre = strPre + strTempStrings[i] + "\n";
                }
                richTextBoxEditor.SelectionStart = strPre.Length;
            }
            return 0;
        }
        /// <summary>
        /// Collapses the document selection to the caret's place in the window and shows it;
        /// single-character edits call it first so that they act at the visible caret.
        /// </summary>
        private void SyncCaret()
        {
            m_ptStart.Y = GetCurSelLineStart() + vScrollBar1.Value;
            m_ptStart.X = GetCurXPos();
            m_ptEnd.X = m_ptStart.X;
            m_ptEnd.Y = m_ptStart.Y;
            CalSelectionRange();
        }
        /// <summary>
        /// Deletes the character before m_ptStart. At column 0 it joins the line to the one above
        /// instead, with the caret at the old end of that line; at the start of the document
        /// nothing changes. Each deletion is its own undo step.
        /// </summary>
        private void BackspaceOne()
        {
            if (GetAString((int)(m_ptStart.Y)).Length >= 0)
            {
                if (m_ptStart.X > 0)
                {
                    m_ptStart.X--;
                    m_ptEnd = m_ptStart;
                    // Start and end both mark the removed column; the step saves the whole line,
                    // and undo puts it back.
                    PushToUndoList(true, m_ptStart, m_ptEnd, -1, false);
                    SetAStringValue((int)(m_ptStart.Y), GetAString((int)(m_ptStart.Y)).Remove(m_ptStart.X, 1));
                }
                else if (m_ptStart.Y > 0)
                {
                    m_ptStart.Y--;
                    m_ptStart.X = GetAString(m_ptStart.Y).Length;
                    m_ptEnd.X = 0;
                    // The step runs from the end of the upper line to the start of the lower one,
                    // so undo splits the joined line there again. Example: 'ab' and 'cd' join to
                    // 'abcd', and undo cuts it at column 2.
                    PushToUndoList(true, m_ptStart, m_ptEnd, -1, false);
                    MergeString(m_ptStart.Y, m_ptStart.Y + 1);
                    m_ptEnd = m_ptStart;
                }
            }
            m_ptEnd = m_ptStart;
            UpdateView();
            CalSelectionRange();
        }
        /// <summary>
        /// Deletes the character at m_ptStart. At a line's end it joins the next line onto it
        /// instead; at the end of the last line nothing changes.
        /// </summary>
        private void DeleteOne()
        {
            if (m_ptStart.X < GetAString((int)(m_ptStart.Y)).Length)
            {
                PushToUndoList(true, m_ptStart, m_ptEnd, -1, false);
                SetAStringValue((int)(m_ptStart.Y), GetAString((int)(m_ptStart.Y)).Remove(m_ptStart.X, 1));
            }
            else if (m_ptStart.Y < GetStringCount() - 1)
            {
                m_ptEnd.Y++;
                if (GetAString((int)(m_ptStart.Y)).Length > 0)
                {
                    m_ptStart.X = GetAString((int)(m_ptStart.Y)).Length;
                }
                else
                {
                    m_ptStart.X = 0;
                }
                m_ptEnd.X = 0;
                // The step spans the two lines, from the upper line's end to column 0 of the lower
                // one, so undo splits them at the same place.
                PushToUndoList(true, m_ptStart, m_ptEnd, -1, false);
                MergeString(m_ptStart.Y, m_ptEnd.Y);
            }
            m_ptEnd = m_ptStart;
            UpdateView();
            CalSelectionRange();
        }
        /// <summary>
        /// Key values are Windows virtual-key codes, read from KeyCode: under Mono KeyValue also
        /// carries the modifier bits. Keys that change text are applied to the model here and
        /// suppressed, so the RichTextBox does not apply them a second time.
        /// </summary>
        private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key stops the drag auto-scroll.
            if (timerScroll.Enabled)
            {
                timerScroll.Enabled = false;
            }
            // The first Shift press anchors the selection at the caret when nothing is selected
            // yet.
            if (e.Shift && !m_bShiftDown)
            {
                m_bShiftDown = true;
                if (m_ptStart.X == m_ptEnd.X && m_ptStart.Y == m_ptEnd.Y)
                    SyncCaret();
            }
            // Every Ctrl combination is handled here and suppressed: copy, paste, jumps to the
            // start or end, undo (90), redo (89) and removal of the selection (88).
            if (e.Control)
            {
                if ((int)e.KeyCode == 67 || (int)e.KeyCode == 45)    //VK_INSERT
                {
                    CopyToClipboard();
                }
                else if ((int)e.KeyCode == 86)  //v
                {
                    PasteFromClipboard();
                }
                else if ((int)e.KeyCode == 36)  //VK_HOME
                {
                    // Ctrl+Home shows the first line. Ctrl+End shows the last window of lines, or
                    // the start when the whole document fits.
                    vScrollBar1.Value = 0;
                    UpdateView();
                }
                else if ((int)e.KeyCode == 35)  //VK_END
                {
                    if (GetStringCount() > m_nLimitLine)
                    {
                        vScrollBar1.Value = (int)GetStringCount() - m_nLimitLine;
                    }
                    UpdateView();
                }
                else if ((int)e.KeyCode == 90)
                {
                    UnDo(m_listUndo);
                }
                else if ((int)e.KeyCode == 89)
                {
                    UnDo(m_listRedo);
                }
                else if ((int)e.KeyCode == 88)  //x
                {
                    // Removes the selection, or the character at the caret when nothing is
                    // selected, provided the window shows text.
                    if (richTextBoxEditor.Text.Length > 0)
                    {
                        if (m_ptStart.Y != m_ptEnd.Y || m_ptStart.X != m_ptEnd.X)
                        {
                            DeleteSelection(-1);
                        }
                        else
                        {
                            SyncCaret();
                            DeleteOne();
                        }
                    }
                }
                e.SuppressKeyPress = true;
                return;
            }
            // Shift+Insert pastes while SelectionChanged is kept from moving m_ptEnd, then
            // collapses the selection to m_ptStart.
            if (e.Shift && (int)e.KeyCode == 45)
            {
                m_bSetEndPos = false;
                PasteFromClipboard();
                m_bSetEndPos = true;
                UpdateView();
                m_ptEnd.X = m_ptStart.X;
                m_ptEnd.Y = m_ptStart.Y;
                CalSelectionRange();
                e.SuppressKeyPress = true;
                return;
            }
            else
            {
                // Backspace removes the selection if there is one, and otherwise the character
                // before the caret.
                if ((int)e.KeyCode == 8)   //backspace
                {
                    if (m_ptStart.Y != m_ptEnd.Y || m_ptStart.X != m_ptEnd.X)
                    {
                        DeleteSelection(-1);
                    }
                    else
                    {
                        SyncCaret();
                        BackspaceOne();
                    }
                    e.SuppressKeyPress = true;
                }
                else if ((int)e.KeyCode == 46)   //del
                {
                    // Delete needs some text in the window; it removes the selection or the
                    // character at the caret.
                    if (richTextBoxEditor.Text.Length > 0)
                    {
                        if (m_ptStart.Y != m_ptEnd.Y || m_ptStart.X != m_ptEnd.X)
                        {
                            DeleteSelection(-1);
                        }
                        else
                        {
                            SyncCaret();
                            DeleteOne();
                        }
                    }
                    e.SuppressKeyPress = true;
                }
                else if ((int)e.KeyCode == 38)    //上鍵
                {
                    if (e.Shift)
                    {
                        if (GetStringCount() > 0)
                        {
                            if (m_nDirection == 0)
                                m_nDirection = -1;
                            // On the top row the window scrolls up one line first, with
                            // m_bSetEndPos cleared so that the redraw does not move m_ptEnd.
                            if (m_ptEnd.Y - 1 < vScrollBar1.Value && m_ptEnd.Y > 0)
                            {
                                m_bSetEndPos = false;
                                vScrollBar1.Value -= 1;
                                m_ptEnd.Y--;
                            }
                            else if (m_ptEnd.Y > 0)
                            {
                                m_ptEnd.Y--;
                            }
                            string strTemp = GetAString(m_ptEnd.Y);
                            // A column past the new line's last character is pulled back to that
                            // character, or to 0 for a short line.
                            if (strTemp.Length - 1 < m_ptEnd.X)
                            {
                                if ((GetAString(m_ptEnd.Y).Length - 1) > 0)
                                    m_ptEnd.X = GetAString(m_ptEnd.Y).Length - 1;
                                else
                                    m_ptEnd.X = 0;
                            }
                        }
                        // m_ptEnd is set above; SelectionChanged must not move it while the view
                        // selection is redrawn (under Mono it fires before the new length is set).
                        m_bSetEndPos = false;
                        CalSelectionRange();
                        e.SuppressKeyPress = true;
                        m_bSetEndPos = true;
                        return;
                    }
                    else
                    {
                        // Plain Up collapses the selection to the caret. On the top row the window
                        // scrolls up one line, and since the key is not suppressed, the control
                        // then moves the caret itself.
                        ResetSelection();
                        if (GetCaretLinePos() == 0 && vScrollBar1.Value > 0)
                        {
                            vScrollBar1.Value = vScrollBar1.Value - 1;
                        }
                    }
                }
                else if ((int)e.KeyCode == 40) //下鍵
                {
                    if (e.Shift)
                    {
                        if (GetStringCount() > 0)
                        {
                            if (m_nDirection == 0)
                                m_nDirection = 1;
                            // On the bottom row the window scrolls down one line first, as long as
                            // m_ptEnd is before vScrollBar1.Maximum.
                            if (m_ptEnd.Y + 1 >= m_nLimitLine + vScrollBar1.Value)
                            {
                                if (m_ptEnd.Y < vScrollBar1.Maximum)
                                {
                                    m_bSetEndPos = false;
                                    vScrollBar1.Value += 1;
                                    m_ptEnd.Y++;
                                }
                            }
                            else
                            {
                                m_ptEnd.Y++;
                            }
                            if (GetAString(m_ptEnd.Y).Length - 1 < m_ptEnd.X)
                            {
                                if ((GetAString(m_ptEnd.Y).Length - 1) > 0)
                                    m_ptEnd.X = GetAString(m_ptEnd.Y).Length - 1;
                                else
                                    m_ptEnd.X = 0;
                            }
                        }
                        m_bSetEndPos = false;
                        CalSelectionRange();
                        e.SuppressKeyPress = true;
                        m_bSetEndPos = true;
                        return;
                    }
                    else
                    {
                        // Plain Down collapses the selection; on the last row the window scrolls
                        // so that the row below comes into view.
                        ResetSelection();

                        if (GetCaretLinePos() + 1 >= m_nLimitLine)
                        {
                            vScrollBar1.Value = vScrollBar1.Value + 1;
                        }
                    }
                }
                else if ((int)e.KeyCode == 37)  //←鍵
                {
                    if (e.Shift)
                    {
                        if (GetStringCount() > 0)
                        {
                            m_bSetEndPos = false;
                            if (m_nDirection == 0)
                                m_nDirection = -1;
                            // With direction -1, m_ptStart moves left, so a selection made
                            // leftwards grows at its start; otherwise m_ptEnd moves back and a
                            // rightward selection shrinks. At column 0 the point goes to the last
                            // character of the line above, and the window scrolls up when that
                            // line is above it.
                            if (m_nDirection == -1)
                            {
                                if (m_ptStart.X > 0)
                                {
                                    m_ptStart.X--;
                                }
                                else if (m_ptStart.Y > 0)
                                {
                                    if (m_ptStart.Y - 1 < vScrollBar1.Value)
                                        MoveUpOneLine();
                                    m_ptStart.Y--;
                                    m_ptStart.X = GetAString(m_ptStart.Y).Length - 1;
                                    if (m_ptStart.X < 0)
                                        m_ptStart.X = 0;
                                    if (m_ptStart.Y < 0)
                                        m_ptStart.Y = 0;
                                }
                            }
                            else
                            {
                                if (m_ptEnd.X > 0)
                                {
                                    m_ptEnd.X--;
                                }
                                else if (m_ptEnd.Y > 0)
                                {
                                    if (m_ptEnd.Y - 1 < vScrollBar1.Value)
                                        MoveUpOneLine();
                                    m_ptEnd.Y--;
                                    m_ptEnd.X = GetAString(m_ptEnd.Y).Length - 1;
                                    if (m_ptEnd.X < 0)
                                        m_ptEnd.X = 0;
                                    if (m_ptEnd.Y < 0)
                                        m_ptEnd.Y = 0;
                                }
                            }
                        }
                        CalSelectionRange();
                        e.SuppressKeyPress = true;
                        m_bSetEndPos = true;
                        return;
                    }
                    else if (!m_bShiftDown)
                    {
                        // Plain Left only syncs the document selection to the caret; the control
                        // then moves the caret.
                        m_ptStart.Y = GetCurSelLineStart() + vScrollBar1.Value;
                        m_ptStart.X = GetCurXPos();
                        m_ptEnd.X = m_ptStart.X;
                        m_ptEnd.Y = m_ptStart.Y;
                        CalSelectionRange();
                    }
                }
                else if ((int)e.KeyCode == 39) //→鍵
                {
                    if (e.Shift)
                    {
                        if (GetStringCount() > 0)
                        {
                            m_bSetEndPos = false;
                            if (m_nDirection == 0)
                                m_nDirection = 1;

                            // With direction -1, m_ptStart moves right and shrinks a leftward
                            // selection; otherwise m_ptEnd grows. Past a line's last character the
                            // point goes to column 0 of the next line, and the window scrolls down
                            // when that line is below it.
                            if (m_nDirection == -1)
                            {
                                if (m_ptStart.X + 1 < GetAString(m_ptStart.Y).Length)
                                {
                                    m_ptStart.X++;
                                }
                                else
                                {
                                    m_ptStart.Y++;
                                    if (m_ptStart.Y >= vScrollBar1.Value + m_nLimitLine)
                                        MoveDownOneLine();
                                    m_ptStart.X = 0;
                                }
                            }
                            else
                            {
                                if (m_ptEnd.X + 1 < GetAString(m_ptEnd.Y).Length)
                                {
                                    m_ptEnd.X++;
                                }
                                else
                                {
                                    m_ptEnd.Y++;
                                    if (m_ptEnd.Y >= vScrollBar1.Value + m_nLimitLine)
                                        MoveDownOneLine();
                                    m_ptEnd.X = 0;
                                }
                            }
                        }
                        CalSelectionRange();
                        e.SuppressKeyPress = true;
                        m_bSetEndPos = true;
                        return;
                    }
                    else if (!m_bShiftDown)
                    {
                        m_ptStart.Y = GetCurSelLineStart() + vScrollBar1.Value;
                        m_ptStart.X = GetCurXPos();
                        m_ptEnd.X = m_ptStart.X;
                        m_ptEnd.Y = m_ptStart.Y;
                        CalSelectionRange();
                    }
                }
                else if ((int)e.KeyCode == 33)    //pageup鍵
                {
                    if (e.Shift)
                    {
                        if (GetStringCount() > 0)
                        {
                            // Shift+PageUp moves m_ptEnd and the window up by one window, or to
                            // the top when there is not a full window above.
                            if (m_ptEnd.Y - m_nLimitLine < vScrollBar1.Value && m_ptEnd.Y > m_nLimitLine)
                            {
                                m_bSetEndPos = false;
                                vScrollBar1.Value -= m_nLimitLine;
                                m_ptEnd.Y -= m_nLimitLine;
                            }
                            else
                            {
                                m_bSetEndPos = false;
                                vScrollBar1.Value = 0;
                                m_ptEnd.Y = 0;
                            }
                            if (GetAString(m_ptEnd.Y).Length - 1 < m_ptEnd.X)
                            {
                                if ((GetAString(m_ptEnd.Y).Length - 1) > 0)
                                    m_ptEnd.X = GetAString(m_ptEnd.Y).Length - 1;
                                else
                                    m_ptEnd.X = 0;
                            }
                        }
                        m_bSetEndPos = false;
                        CalSelectionRange();
                        e.SuppressKeyPress = true;
                        m_bSetEndPos = true;
                        return;
                    }
                    else
                    {
                        // Plain PageUp moves the window up by its height, or to the top; the caret
                        // keeps its row in the window and goes to column 0.
                        int nPos = GetCaretLinePos();
                        if (vScrollBar1.Value - m_nLimitLine >= 0)
                        {
                            vScrollBar1.Value -= m_nLimitLine;
                        }
                        else
                        {
                            vScrollBar1.Value = 0;
                            nPos = GetCaretLinePos();
                        }
                        ResetSelection();
                        SetCaretLinePos(nPos, 0);
                        LimitCaret();
                        e.SuppressKeyPress = true;
                        return;
                    }
                }
                else if ((int)e.KeyCode == 34)    //pagedown鍵
                {
                    if (e.Shift)
                    {
                        if (GetStringCount() > 0)
                        {
                            // Shift+PageDown moves m_ptEnd and the window down by one window, or
                            // to vScrollBar1.Maximum when there is not a full window left.
                            if (m_ptEnd.Y + m_nLimitLine < vScrollBar1.Maximum)
                            {
                                m_bSetEndPos = false;
                                vScrollBar1.Value += m_nLimitLine;
                                m_ptEnd.Y += m_nLimitLine;
                            }
                            else
                            {
                                vScrollBar1.Value = vScrollBar1.Maximum;
                                m_ptEnd.Y = vScrollBar1.Maximum;
                            }
                            if (GetAString(m_ptEnd.Y).Length - 1 < m_ptEnd.X)
                            {
                                if ((GetAString(m_ptEnd.Y).Length - 1) > 0)
                                    m_ptEnd.X = GetAString(m_ptEnd.Y).Length - 1;
                                else
                                    m_ptEnd.X = 0;
                            }
                        }
                        m_bSetEndPos = false;
                        CalSelectionRange();
                        e.SuppressKeyPress = true;
                        m_bSetEndPos = true;
                        return;
                    }
                    else
                    {
                        // Plain PageDown moves the window only while its new top stays before the
                        // last line; the caret keeps its row and goes to column 0.
                        int nPos = GetCaretLinePos();
                        if (vScrollBar1.Value + m_nLimitLine < vScrollBar1.Maximum - 1)
                        {
                            vScrollBar1.Value += m_nLimitLine;
                        }
                        ResetSelection();
                        SetCaretLinePos(nPos, 0);
                        LimitCaret();
                        e.SuppressKeyPress = true;
                        return;
                    }
                }
                else if ((int)e.KeyCode == 229 || (int)e.KeyCode == 16 || (int)e.KeyCode == 18)//處理輸入時的IMEkeydown
                {
                    // Shift (16) and Alt (18) alone type nothing, so the selection stays.
                    e.SuppressKeyPress = true;
                    return;
                }
                else if ((int)e.KeyCode == 36 || (int)e.KeyCode == 35)  //VK_HOME, VK_END
                {
                    // Home and End type nothing: as Left and Right, they only move the caret.
                    if (!m_bShiftDown)
                        SyncCaret();
                }
                else if ((int)e.KeyCode != 9 && (int)e.KeyCode != 27 && (int)e.KeyCode != 45 && ((int)e.KeyCode < 112 || (int)e.KeyCode > 135))
                {
                    // Any other key but Tab (9), Escape (27), Insert (45) and F1 to F24 (112 to
                    // 135), which type nothing, types over the selection. The selection is deleted in the
                    // model first, then the control inserts the character and TextChanged records
                    // it.
                    if (m_bShiftDown)
                        m_bShiftDown = false;
                    DeleteSelection(-1);
                }
            }
            // Runs for every key not returned from above, so that the model matches the window
            // before Enter is applied.
            SyncList();
            // Enter is applied to the model. Deleting the selection and splitting the line share
            // one undo group, so one undo puts both back; the step spans the split line and the
            // new line below it.
            if ((int)e.KeyCode == 13)
            {
                int nUndoGroupId = GetUnDoGroupID();
                DeleteSelection(nUndoGroupId);
                SyncCaret();
                EmuEnterKey(m_ptStart);
                m_ptEnd.X = 0;
                m_ptEnd.Y = m_ptStart.Y + 1;
                PushToUndoList(false, m_ptStart, m_ptEnd, nUndoGroupId, false);
                // When the caret was on the last row of the window, the window scrolls down one
                // line so that the new line stays visible.
                if (vScrollBar1.Value < GetStringCount() - 1 && GetCaretLinePos() + 1 >= m_nLimitLine
                    && vScrollBar1.Value < vScrollBar1.Maximum)
                {
                    vScrollBar1.Value = vScrollBar1.Value + 1;
                }
                // The caret goes to column 0 of the new line.
                m_ptStart = m_ptEnd;
                UpdateView();
                CalSelectionRange();
                e.SuppressKeyPress = true;
            }
            // Keeps the caret off the empty row after the final "\n".
            LimitCaret();
        }
        /// <summary>
        /// While dragging or shift-selecting, m_ptEnd follows the editor selection. With nothing
        /// selected, or above the anchor row, it takes the selection start (a caret at a line's
        /// start stays there); below it, the selection end. On the anchor's row it takes the
        /// selection start when the caret is left of the anchor, and the selection end otherwise.
        /// </summary>
        private void SetEndPos()
        {
            if (m_bMouseDown || m_bShiftDown)
            {
                Int64 nY = 0;
                int nX = 0;
                if (GetCurSelLineStart() + vScrollBar1.Value < m_ptStart.Y || richTextBoxEditor.SelectedText.Length == 0)
                {
                    nY = GetCurSelLineStart() + vScrollBar1.Value;
                    nX = GetCurXPos();
                }
                else if (GetCurSelLineStart() + vScrollBar1.Value > m_ptStart.Y)
                {
                    nY = GetCurSelLineEnd();
                    nX = GetCurSelEndPos();
                }
                else
                {
                    nY = GetCurSelLineEnd();
                    if (GetCurXPos() < m_ptStart.X)
                        nX = GetCurXPos();
                    else
                        nX = GetCurSelEndPos();
                }
                m_ptEnd.Y = nY;
                m_ptEnd.X = nX;
            }
        }
        /// <summary>
        /// Keeps m_ptEnd following the control's selection, unless a handler has cleared
        /// m_bSetEndPos.
        /// </summary>
        private void richTextBox1_SelectionChanged(object sender, EventArgs e)
        {
            if (m_bSetEndPos)
            {
                m_bSetEndPos = true;
                SetEndPos();
            }
        }
        /// <summary>
        /// Collapses the document selection to the caret, as SyncCaret does.
        /// </summary>
        private void ResetSelection()
        {
            m_ptStart.Y = GetCurSelLineStart() + vScrollBar1.Value;
            m_ptStart.X = GetCurXPos();
            m_ptEnd.X = m_ptStart.X;
            m_ptEnd.Y = m_ptStart.Y;
            CalSelectionRange();
        }
        /// <summary>
        /// Without Shift, a click sets the anchor at the clicked place; with Shift the anchor stays
        /// and the drag extends from it.
        /// </summary>
        private void richTextBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (!m_bShiftDown)
            {
                m_ptStart.Y = GetCurSelLineStart() + vScrollBar1.Value;
                m_ptStart.X = GetCurXPos();
                m_ptEnd.X = m_ptStart.X;
                m_ptEnd.Y = m_ptStart.Y;
                CalSelectionRange();
            }
            m_bMouseDown = true;
            // The auto-scroll interval is 200 ms divided by the rows plus one. Example: 25 rows
            // give 200 / 26 = 7 ms.
            timerScroll.Interval = 200 / (m_nLimitLine + 1);
            timerScroll.Enabled = true;
            LimitCaret();
            UpdateStatusStrip();
        }
        private void richTextBox1_VScroll(object sender, EventArgs e)
        {
        }
        private void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }
        /// <summary>
        /// Scrolls one line down during a Shift selection, then selects from the anchor, or from
        /// the window top when the anchor is above it, to the end of the window text.
        /// </summary>
        private void MoveDownOneLine()
        {
            if (vScrollBar1.Value < GetStringCount() - 1)
            {
                vScrollBar1.Value++;
                if (m_ptStart.Y <= vScrollBar1.Value)
                {
                    richTextBoxEditor.SelectionStart = 0;
                }
                else if (m_ptStart.Y <= vScrollBar1.Value + m_nLimitLine)
                {
                    richTextBoxEditor.SelectionStart = CalcViewStart(m_ptStart);
                }
                richTextBoxEditor.SelectionLength = richTextBoxEditor.TextLength - richTextBoxEditor.SelectionStart;

            }
        }
        /// <summary>
        /// Scrolls one line up during a Shift selection, then clears the view selection and maps
        /// the document selection onto the new window.
        /// </summary>
        private void MoveUpOneLine()
        {
            if (vScrollBar1.Value > 0)
            {
                vScrollBar1.Value -= 1;
                if (m_ptStart.Y <= vScrollBar1.Value)
                {
                    richTextBoxEditor.SelectionStart = 0;
                }
                else if (m_ptStart.Y <= vScrollBar1.Value + m_nLimitLine)
                {
                    richTextBoxEditor.SelectionStart = 0;
                }
                richTextBoxEditor.SelectionLength = 1;
                richTextBoxEditor.SelectionLength = 0;
                CalSelectionRange();
            }
        }
        /// <summary>
        /// Auto-scroll while dragging. The timer is stopped during the tick. When the pointer is
        /// less than 30 px above the form's bottom edge, the window scrolls one line down and the
        /// view is selected from the anchor to the end of the window. Otherwise, when the pointer
        /// is less than 30 px below the form's top, it scrolls one line up. Both tests use screen
        /// coordinates.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timerScroll.Enabled = false;
            m_bInScorllTimer = true;
            if (m_bMouseDown)
            {
                bool bScrolledDown = false;
                if (vScrollBar1.Value < GetStringCount() - 1)
                {
                    Point ms = MousePosition;
                    if (ms.Y > (Location.Y + this.Height - 30))
                    {
                        richTextBoxEditor.SelectionBackColor = SystemColors.Highlight;
                        richTextBoxEditor.SelectionColor = richTextBoxEditor.BackColor;
                        vScrollBar1.Value++;
                        if (m_ptStart.Y <= vScrollBar1.Value)
                        {
                            richTextBoxEditor.SelectionStart = 0;
                            richTextBoxEditor.SelectionLength = richTextBoxEditor.Text.Substring(richTextBoxEditor.SelectionStart).Length;
                        }
                        else if (m_ptStart.Y <= vScrollBar1.Value + m_nLimitLine)
                        {
                            richTextBoxEditor.SelectionStart = CalcViewStart(m_ptStart);
                            richTextBoxEditor.SelectionLength = richTextBoxEditor.Text.Substring(richTextBoxEditor.SelectionStart).Length;
                        }
                        richTextBoxEditor.SelectionBackColor = richTextBoxEditor.BackColor;
                        richTextBoxEditor.SelectionColor = richTextBoxEditor.ForeColor;
                        bScrolledDown = true;
                    }
                }
                if (!bScrolledDown && vScrollBar1.Value > 0)
                {
                    Point pt = MousePosition;
                    if (pt.Y < (Location.Y + 30))
                    {
                        richTextBoxEditor.SelectionBackColor = SystemColors.Highlight;
                        richTextBoxEditor.SelectionColor = richTextBoxEditor.BackColor;
                        vScrollBar1.Value -= 1;
                        if (m_ptStart.Y <= vScrollBar1.Value)
                        {
                            richTextBoxEditor.SelectionStart = 0;
                        }
                        else if (m_ptStart.Y <= vScrollBar1.Value + m_nLimitLine)
                        {
                            richTextBoxEditor.SelectionStart = 0;
                        }
                        richTextBoxEditor.SelectionBackColor = richTextBoxEditor.BackColor;
                        richTextBoxEditor.SelectionColor = richTextBoxEditor.ForeColor;
                    }
                }
            }
            m_bInScorllTimer = false;
            timerScroll.Enabled = true;
        }
        /// <summary>
        /// Ends a drag selection: auto-scroll stops and the two points are put in order.
        /// </summary>
        private void richTextBox1_MouseUp(object sender, MouseEventArgs e)
        {
            m_bMouseDown = false;
            timerScroll.Enabled = false;
            if (m_bShiftDown)
            {
                CalSelectionRange();
            }
            CheckPosOrder();
        }
        /// <summary>
        /// Copies the text from m_ptStart to m_ptEnd, reading m_ptStart as the earlier point, with
        /// lines joined by '\n'; an empty selection clears the clipboard instead. After a copy, the
        /// paste items are enabled; they are found by their label, the text with id 11. Errors are
        /// shown in a message box.
        /// </summary>
        private void CopyToClipboard()
        {
            try
            {
                string strCopy = "";
                if (m_ptStart.Y == m_ptEnd.Y && m_ptStart.X == m_ptEnd.X)
                {
                    Clipboard.Clear();
                    return;
                }
                if (m_ptStart.Y == m_ptEnd.Y)
                {
                    // On one line, the copy runs to the line end when end.X equals the length;
                    // otherwise it takes end.X - start.X characters, cut off at the line end.
                    if (GetAString(m_ptStart.Y).Length == m_ptEnd.X)
                    {
                        strCopy = strCopy + GetAString(m_ptStart.Y).Substring(m_ptStart.X);
                    }
                    else if (m_ptEnd.X != m_ptStart.X)
                    {
                        if (m_ptStart.X + (m_ptEnd.X - m_ptStart.X) < GetAString(m_ptStart.Y).Length)
                        {
                            strCopy += GetAString(m_ptStart.Y).Substring(m_ptStart.X, m_ptEnd.X - m_ptStart.X);
                        }
                        else
                        {
                            strCopy += GetAString(m_ptStart.Y).Substring(m_ptStart.X);
                        }
                    }
                }
                else
                {
                    // The first line gives its text from start.X on, the middle lines come whole,
                    // and the last line gives its text up to end.X. Example: from (2, 0) to (1, 1)
                    // on 'abcd' and 'efgh', the copy is 'cd\ne'.
                    for (Int64 i = m_ptStart.Y; i <= m_ptEnd.Y; i++)
                    {
                        if (i == m_ptStart.Y)
                        {
                            if (m_ptEnd.Y - m_ptStart.Y > 0)
                            {
                                strCopy = strCopy + GetAString(i).Substring(m_ptStart.X,
                                GetAString(i).Length - m_ptStart.X) + "\n";
                            }
                            else
                            {
                                strCopy += GetAString(i).Substring(m_ptStart.X,
                                GetAString(i).Length - m_ptStart.X);
                            }
                        }
                        else if (i == m_ptEnd.Y)
                        {
                            if (GetAString(i).Length == m_ptEnd.X)
                            {
                                strCopy = strCopy + GetAString(i).Substring(0, m_ptEnd.X);
                            }
                            else if (m_ptEnd.X < GetAString(i).Length)
                            {
                                strCopy += GetAString(i).Substring(0, m_ptEnd.X);
                            }
                            else
                            {
                                strCopy += GetAString(i);
                            }
                        }
                        else
                        {
                            strCopy = strCopy + GetAString(i) + "\n";
                        }
                    }
                }
                if (strCopy.Length > 0)
                {
                    Clipboard.Clear();
                    Clipboard.SetDataObject(strCopy);
                    EnableMenuItem(CLangGlobal.m_dictLanguage["11"], true);
                    EnableToolStripItem(CLangGlobal.m_dictLanguage["11"], true);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Inserts the clipboard text at the caret in place of the selection. Carriage returns are
        /// dropped, trailing breaks are trimmed, and the text is split at '\n'. The first piece
        /// goes into the caret line, whole lines follow, and the last piece goes in front of the
        /// text that followed the caret. A one-line paste is one undo step holding the old line; a
        /// multi-line paste is one step spanning the inserted lines.
        /// </summary>
        private void PasteFromClipboard()
        {
            PosXY posStart = m_ptStart;
            PosXY posEnd = m_ptEnd;
            int nCount = 0;
            string strClips = Clipboard.GetText();
            strClips = strClips.Replace("\r", "");
            if (strClips == null || strClips.Length == 0)//沒有訊息
                return;
            // Trimming the trailing breaks means that 'x\n' pastes one piece; the break still
            // decides below whether the last piece gets a line of its own.
            string[] strTemp = strClips.TrimEnd(new Char[] { '\n' }).Split(new Char[] { '\n' });
            DeleteSelection(-1);
            SyncCaret();
            if (m_ptStart.Y != m_ptEnd.Y || m_ptStart.X != m_ptEnd.X)
            {
                DeleteSelection(-1);
            }
            int nUnDoId = GetUnDoGroupID();
            int nPos = 0;
            // Example: with the caret at column 2 of 'abcd' and the clipboard holding '12\n34',
            // the lines become 'ab12' and '34cd'. The step from (2, y) to (2, y + 1) lets undo cut
            // 'ab' and 'cd' and join them.
            for (int i = 0; i < strTemp.Length; i++)
            {
                nPos = (int)m_ptStart.Y + i;
                if (i == 0)
                {
                    // A multi-line paste splits the caret line: a copy of its prefix is inserted,
                    // and the original keeps the text from the caret onward, even when that is
                    // empty, so the last piece goes in front of it and the lines below stay.
                    if (strTemp.Length > 1)
                    {
                        InsertAString(nPos, GetAString(nPos).Substring(0, m_ptStart.X));
                        if (m_ptStart.X != 0)
                        {
                            SetAStringValue(nPos + 1, GetAString(nPos + 1).Substring(m_ptStart.X));
                        }
                    }
                    else
                    {
                        posStart.Y = m_ptStart.Y;
                        posEnd.Y = m_ptStart.Y;
                        PushToUndoList(false, posStart, posEnd, -1, true);
                    }
                    if (GetStringCount() == 0)
                    {
                        InsertAString(0, GetAString(nPos).Insert(m_ptStart.X, strTemp[i]));
                    }
                    else
                    {
                        SetAStringValue(nPos, GetAString(nPos).Insert(m_ptStart.X, strTemp[i]));
                    }
                    nCount++;
                    posStart.X = m_ptStart.X;
                }
                else if (i == strTemp.Length - 1)
                {
                    // A clipboard that ends in a break puts the last piece on its own line, unless
                    // the line there is empty.
                    if (strClips[strClips.Length - 1] == '\n' && GetAString(nPos).Length != 0)
                    {
                        InsertAString(nPos, strTemp[i]);
                        // The step then ends at the start of the line below, which holds the text
                        // from the caret onward, so undo joins that text to the prefix again.
                        posEnd.Y = nPos + 1;
                        posEnd.X = 0;
                    }
                    else
                    {
                        // An index at the end of the document gets a new line, since
                        // SetAStringValue only changes existing lines.
                        if (nPos >= GetStringCount())
                        {
                            InsertAString(nPos, GetAString(nPos).Insert(0, strTemp[i]));
                        }
                        else
                        {
                            SetAStringValue(nPos, GetAString(nPos).Insert(0, strTemp[i]));
                        }
                        posEnd.Y = nPos;
                        if (strTemp[i].Length > 0)
                            posEnd.X = strTemp[i].Length;
                        else
                            posEnd.X = 0;
                    }
                    nCount++;
                }
                else
                {
                    // Middle pieces become whole new lines, each pushing the text that followed
                    // the caret down by one.
                    InsertAString(nPos, strTemp[i]);
                    nCount++;
                }
            }
            // A paste of two or more pieces gets one step spanning from the caret to the end of
            // the last piece.
            if (nCount > 1)
            {
                posStart.Y = m_ptStart.Y;
                PushToUndoList(false, posStart, posEnd, nUnDoId, false);
            }
            // The scroll range ends at the last line and never goes below Minimum.
            if (GetStringCount() > 0)
            {
                vScrollBar1.Maximum = (int)GetStringCount() - 1;
            }
            else
            {
                vScrollBar1.Maximum = 0;
            }
            if (vScrollBar1.Maximum < vScrollBar1.Minimum)
                vScrollBar1.Maximum = vScrollBar1.Minimum;
            UpdateView();
            UpdateLineNumView();
            GC.Collect();
        }
        private void SearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Search();
        }
        /// <summary>
        /// Selects from the start of the document to the end of its last line; with no lines, both
        /// points stay at 0.
        /// </summary>
        private void SelAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_ptStart.Y = 0;
            m_ptStart.X = 0;
            m_ptEnd.Y = 0;
            m_ptEnd.X = 0;
            if (GetStringCount() > 0)
            {
                m_ptEnd.Y = GetStringCount() - 1;
                if (m_ptEnd.Y < 0)
                    m_ptEnd.Y = 0;
                if (GetAString(GetStringCount() - 1).Length > 0)
                {
                    m_ptEnd.X = GetAString(GetStringCount() - 1).Length;
                }
            }
            CalSelectionRange();
        }
        /// <summary>
        /// Returns a new group id for steps that undo together. When the counter overflows past
        /// int.MaxValue it restarts at 0, so -1 stays reserved for steps undone alone.
        /// </summary>
        private int GetUnDoGroupID()
        {
            m_nUnDoGroupID++;
            if (m_nUnDoGroupID < 0)
                m_nUnDoGroupID = 0;
            return m_nUnDoGroupID;
        }
        /// <summary>
        /// Runs the Replace dialog and replaces m_str with m_strNew from the caret line on,
        /// wrapping as Search does. Each replacement is pushed as a one-line undo step in a group
        /// taken at the start, so one undo reverts the whole run. Replace All changes lines without
        /// asking or redrawing; otherwise each match is shown and confirmed (text id 27), and
        /// Cancel stops the run.
        /// </summary>
        private void Replace()
        {
            string strReplace = "";
            bool bFind = false;
            int nCount = 0;
            int nUndoGroupId = GetUnDoGroupID();

            FormReplace Replace = new FormReplace();
            if (Replace.ShowDialog() == DialogResult.OK)
            {
                Update();
                progressBarFind.Visible = true;
                Cursor = Cursors.WaitCursor;
                m_strSearch = Replace.m_str;
                strReplace = Replace.m_strNew;
                int nTotalCount = (int)GetStringCount();
                m_bLinearPos = false;
                int nPos = -1;
                string strTemp = "";
                string strSel = "";
                string strReplaceAll = "";
                // As in Search, a caret line past the last line starts on the first line.
                int nOriginal = m_ptStart.Y < nTotalCount ? (int)m_ptStart.Y : 0;
                int nLastCompare = -1;
                // The search begins at column 0 of the caret line.
                m_ptStart.X = 0;
                m_ptEnd.X = 0;
                // The loop also stops when CProgressGlobal.m_bBreak is set; one left over from a
                // cancelled load or save is cleared first.
                CProgressGlobal.m_bBreak = false;
                for (int i = nOriginal; i < nTotalCount && !CProgressGlobal.m_bBreak; )
                {
                    if (i % 1000 == 0)
                        progressBarFind.Value = (i * 100) / nTotalCount;
                    bFind = false;
                    if (nLastCompare != i)
                    {
                        strTemp = GetAString(i);
                        nLastCompare = i;
                    }
                    if (Replace.m_bIgnoreCase)
                    {
                        // A line no longer than the current column is skipped; after each
                        // replacement the column moves past the inserted text.
                        if (strTemp != null && strTemp.Length > m_ptStart.X)
                        {
                            nPos = strTemp.IndexOf(m_strSearch, (int)(m_ptStart.X), StringComparison.OrdinalIgnoreCase);
                            if (nPos != -1)
                            {
                                strSel = strTemp.Substring(nPos, m_strSearch.Length);
                                bFind = true;
                            }
                        }
                    }
                    else
                    {
                        if (strTemp != null && strTemp.Length > m_ptStart.X)
                        {
                            nPos = strTemp.IndexOf(m_strSearch, (int)(m_ptStart.X), StringComparison.Ordinal);
                            if (nPos != -1)
                            {
                                strSel = strTemp.Substring(nPos, m_strSearch.Length);
                                bFind = true;
                            }
                        }
                    }
                    if (bFind)
                    {
                        if(!Replace.m_bReplaceAll)
                            vScrollBar1.Value = i;
                        m_ptStart.Y = i;
                        m_ptEnd.Y = i;
                        m_ptStart.X = nPos;
                        m_ptEnd.X = nPos + m_strSearch.Length;
                        if (m_ptEnd.X < 0)
                            m_ptEnd.X = 0;
                        if (!Replace.m_bReplaceAll)
                            CalSelectionRange();
                        Cursor = Cursors.Default;
                        if (Replace.m_bReplaceAll)
                        {
                            // The step saves the line before the change, so undo restores it
                            // whole.
                            PushToUndoList(false, m_ptStart, m_ptEnd, nUndoGroupId, true);
                            strReplaceAll = GetAString(i);
                            strReplaceAll = strReplaceAll.Remove(nPos, strSel.Length);
                            strReplaceAll = strReplaceAll.Insert(nPos, strReplace);
                            SetAStringValue(i, strReplaceAll);
                            strTemp = strReplaceAll;
                            m_ptStart.Y = i;
                            m_ptEnd.Y = i;
                            // The search goes on after the inserted text, so a replacement that
                            // contains the search text is not matched again. Example: replacing
                            // 'a' with 'aa' in 'aa' gives 'aaaa' after two matches.
                            m_ptStart.X = nPos + strReplace.Length;
                            m_ptEnd.X = nPos + strReplace.Length;
                            nCount++;
                        }
                        else
                        {
                            if (MessageBox.Show(this, CLangGlobal.m_dictLanguage["27"], "",
                                MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                PushToUndoList(false, m_ptStart, m_ptEnd, nUndoGroupId, true);
                                strReplaceAll = GetAString(i);
                                strReplaceAll = strReplaceAll.Remove(nPos, strSel.Length);
                                strReplaceAll = strReplaceAll.Insert(nPos, strReplace);
                                SetAStringValue(i, strReplaceAll);
                                strTemp = strReplaceAll;
                                m_ptStart.Y = i;
                                m_ptEnd.Y = i;
                                m_ptStart.X = nPos + strReplace.Length;
                                m_ptEnd.X = nPos + strReplace.Length;
                                UpdateView();
                                nCount++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        m_ptStart.X = 0;
                        m_ptEnd.X = 0;
                        i++;
                        if (i == nTotalCount && nOriginal != 0)
                        {
                            i = 0;
                        }
                        else if (nOriginal != 0 && i == nOriginal)
                        {
                            break;
                        }
                    }
                }
                if (m_ptStart.X < 0)
                    m_ptStart.X = 0;
                if (m_ptEnd.X < 0)
                    m_ptEnd.X = 0;

                // Afterwards the window's top goes to m_ptEnd.Y, the line of the last replacement
                // when there was one.
                vScrollBar1.Value = (int)m_ptEnd.Y;
                CalSelectionRange();
                UpdateView();
                progressBarFind.Visible = false;
                Cursor = Cursors.Default;
                if (nCount == 0)
                    MessageBox.Show(CLangGlobal.m_dictLanguage["28"]);
                else
                    MessageBox.Show(CLangGlobal.m_dictLanguage["39"] + Convert.ToInt64(nCount)
                        + CLangGlobal.m_dictLanguage["30"]);
            }
        }
        private void ReplaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Replace();
            GC.Collect();
        }
        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyToClipboard();
        }
        private void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }
        private void PasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }
        private void DeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteSelection(-1);
        }
        private void SaveAtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAsFile();
        }
        #region 进度条处理
        /// <summary>
        /// Reads the shared progress values every 500 ms and reports them as a percentage, until
        /// 100 is reached or no total is set. Example: m_Pos 250 of an m_Total of 1000 reports 25.
        /// </summary>
        private void backgroundWorkerProgress_DoWork(object sender,
            DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            int nPercentCount = 0;
            while (nPercentCount < 100 && CProgressGlobal.m_Total > 0)
            {
                nPercentCount = (int)(CProgressGlobal.m_Pos * 100 / CProgressGlobal.m_Total);
                worker.ReportProgress(nPercentCount);
                Thread.Sleep(500);
            }
        }
        private void timerProgress_Tick(object sender, EventArgs e)
        {
        }
        private void backgroundWorkerProgress_ProgressChanged(object sender,
            ProgressChangedEventArgs e)
        {
            progressBarFind.Value = e.ProgressPercentage;
            progressBarFind.Update();
        }
        /// <summary>
        /// Runs the dialog's own message loop until it closes. ShowDialog would do so too, but
        /// under Mono it disables and repaints every open window from this thread.
        /// </summary>
        private static void ProgressThread()
        {
            FormProgress progress = new FormProgress();
            Application.Run(progress);
        }
        #endregion
        private void EditToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void menuStrip1_TabStopChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Enables or disables each Edit menu item whose text equals str; items are matched by
        /// label, so the language texts decide which items match.
        /// </summary>
        private void EnableMenuItem(string str, bool bEnable)
        {
            for (int i = 0; i < EditToolStripMenuItem.DropDownItems.Count; i++)
            {
                if (EditToolStripMenuItem.DropDownItems[i].Text == str)
                    EditToolStripMenuItem.DropDownItems[i].Enabled = bEnable;
            }
        }
        /// <summary>
        /// Enables or disables each toolbar item whose text equals str, matched the same way.
        /// </summary>
        private void EnableToolStripItem(string str, bool bEnable)
        {
            for (int i = 0; i < toolStripMain.Items.Count; i++)
            {
                if (toolStripMain.Items[i].Text == str)
                    toolStripMain.Items[i].Enabled = bEnable;
            }
        }
        /// <summary>
        /// Sets Undo, Redo and Paste from the sizes of the two lists and from whether the clipboard
        /// holds text; it runs each time the Edit menu is painted.
        /// </summary>
        private void CheckEnableItems()
        {
            string strClips = Clipboard.GetText();
            if (m_listUndo.Count > 0)
            {
                UndoToolStripMenuItem.Enabled = true;
                toolStripButtonUndo.Enabled = true;
            }
            else
            {
                UndoToolStripMenuItem.Enabled = false;
                toolStripButtonUndo.Enabled = false;
            }
            if (m_listRedo.Count > 0)
            {
                RedoToolStripMenuItem.Enabled = true;
                toolStripButtonRedo.Enabled = true;
            }
            else
            {
                RedoToolStripMenuItem.Enabled = false;
                toolStripButtonRedo.Enabled = false;
            }
            if (strClips.Length == 0)
            {
                PasteToolStripMenuItem.Enabled = false;
                toolStripButton2.Enabled = false;
            }
            else
            {
                PasteToolStripMenuItem.Enabled = true;
                toolStripButton2.Enabled = true;
            }
        }

        private void EditToolStripMenuItem_Paint(object sender, PaintEventArgs e)
        {
            CheckEnableItems();
        }
        /// <summary>
        /// Asks for confirmation (text id 31) when a document is open or text is shown, then
        /// empties the model and clears the path, so the next save asks for a name.
        /// </summary>
        private void NewFile()
        {
            if (vScrollBar1.Maximum > 0 || richTextBoxEditor.Text.Length != 0)
            {
                if (MessageBox.Show(CLangGlobal.m_dictLanguage["31"], ""
                    , MessageBoxButtons.OKCancel, MessageBoxIcon.Warning
                    , MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                    return;
            }
            m_strCurFilePath = "";
            m_bDNCFile = false;
            InitialAll();
            UpdateView();
        }
        private void NewFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewFile();
        }
        private void FormMain_Resize(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// After a double-click selects a word, sets m_ptEnd from the control's selection the same
        /// way SetEndPos does. Unless Shift is held, the anchor is first set at the caret. Negative
        /// coordinates are clamped to 0.
        /// </summary>
        private void richTextBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!m_bShiftDown)
            {
                m_ptStart.Y = GetCurSelLineStart() + vScrollBar1.Value;
                m_ptStart.X = GetCurXPos();
                m_ptEnd.X = m_ptStart.X;
                m_ptEnd.Y = m_ptStart.Y;
            }
            System.Int64 nY = 0;
            int nX = 0;
            if (GetCurSelLineStart() + vScrollBar1.Value < m_ptStart.Y)
            {
                nY = GetCurSelLineStart() + vScrollBar1.Value;
                nX = GetCurXPos();
            }
            else if (GetCurSelLineStart() + vScrollBar1.Value > m_ptStart.Y)
            {
                nY = GetCurSelLineEnd();
                nX = GetCurSelEndPos();
            }
            else
            {
                nY = GetCurSelLineEnd();
                if (GetCurXPos() < m_ptStart.X)
                    nX = GetCurXPos();
                else
                    nX = GetCurSelEndPos();
            }
            m_ptEnd.Y = nY;
            m_ptEnd.X = nX;
            if (m_ptStart.Y < 0)
                m_ptStart.Y = 0;
            if (m_ptStart.X < 0)
                m_ptStart.X = 0;
            if (m_ptEnd.Y < 0)
                m_ptEnd.Y = 0;
            if (m_ptEnd.X < 0)
                m_ptEnd.X = 0;
        }
        /// <summary>
        /// When there are undo steps, asks whether to save them. Cancel keeps the form open; Yes
        /// saves, and keeps the form open if the save fails or is cancelled; No closes without
        /// saving. m_bForceExit skips the question. The clipboard is cleared on every close that
        /// goes ahead.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_bForceExit)
            {
                if (m_listUndo.Count > 0)
                {
                    DialogResult res = MessageBox.Show(CLangGlobal.m_dictLanguage["32"], "", MessageBoxButtons.YesNoCancel
                        , MessageBoxIcon.Information, MessageBoxDefaultButton.Button3);
                    if (res == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else if (res == DialogResult.Yes)
                    {
                        if (m_strCurFilePath == "")
                        {
                            if (!SaveAsFile())
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        else if (!SaveFile(m_strCurFilePath, true))
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }
            Clipboard.Clear();
        }
        /// <summary>
        /// Runs on every change in the control, whether from typing or from a view rebuild; the
        /// change is copied into the model and the window is filled up again.
        /// </summary>
        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            SyncList();
            TrimAppendView();
        }

        private void UndoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnDo(m_listUndo);
        }

        /// <summary>
        /// Applies the chosen font and color to the editor and the gutter, stores them in the
        /// settings together with the current encoding index, and lays out the controls again,
        /// since the rows that fit depend on the font.
        /// </summary>
        private void FontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fontDialogEdit.Font = richTextBoxEditor.Font;
            fontDialogEdit.Color = richTextBoxEditor.ForeColor;
            if (fontDialogEdit.ShowDialog() == DialogResult.OK)
            {
                richTextBoxEditor.Font = fontDialogEdit.Font;
                richTextBoxEditor.ForeColor = fontDialogEdit.Color;
                richTextBoxLineNum.Font = fontDialogEdit.Font;
                richTextBoxEditor.SelectionStart = 0;
                richTextBoxEditor.SelectionLength = 0;

                if (m_Encoding == Encoding.Default)
                {
                    HugeTextEditor.Properties.Settings.Default.Encoding = 0;
                }
                else if (m_Encoding == Encoding.ASCII)
                {
                    HugeTextEditor.Properties.Settings.Default.Encoding = 1;
                }
                HugeTextEditor.Properties.Settings.Default.FontColor = fontDialogEdit.Color;
                HugeTextEditor.Properties.Settings.Default.Font = fontDialogEdit.Font;
                HugeTextEditor.Properties.Settings.Default.Save();
                ControlLayout();
                UpdateView();
                CalSelectionRange();
            }
        }

        private void RecentFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds the recent files submenu from m_listRecentFiles each time the File menu is
        /// clicked, so that paths added since the form loaded appear.
        /// </summary>
        private void FileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RecentFilesToolStripMenuItem.DropDownItems.Clear();
            for (int i = 0; i < m_listRecentFiles.Count; i++)
            {
                if (m_listRecentFiles[i] != "")
                {
                    RecentFilesToolStripMenuItem.DropDownItems.Add(m_listRecentFiles[i]);
                    RecentFilesToolStripMenuItem.DropDownItems[i].Click += new EventHandler(RecentFilesClick);
                }
            }
        }

        /// <summary>
        /// m_bUndo is set only while this undo runs, so the view rewrites it causes are not
        /// recorded as new edits.
        /// </summary>
        private void toolStripButtonUndo_Click(object sender, EventArgs e)
        {
            m_bUndo = true;
            UnDo(m_listUndo);
            m_bUndo = false;
        }

        private void toolStripButtonNew_Click(object sender, EventArgs e)
        {
            NewFile();
        }

        private void RedoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UnDo(m_listRedo);
        }

        private void toolStripButtonRedo_Click(object sender, EventArgs e)
        {
            UnDo(m_listRedo);
        }

        /// <summary>
        /// Chooses ASCII, stores 1 in the settings, and shows text id 33 when that changed the
        /// stored value.
        /// </summary>
        private void ASCIIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_Encoding = Encoding.ASCII;
            uint uTemp = HugeTextEditor.Properties.Settings.Default.Encoding;
            if (m_Encoding == Encoding.Default)
            {
                HugeTextEditor.Properties.Settings.Default.Encoding = 0;
            }
            else if (m_Encoding == Encoding.ASCII)
            {
                HugeTextEditor.Properties.Settings.Default.Encoding = 1;
            }
            HugeTextEditor.Properties.Settings.Default.Save();
            if (uTemp != HugeTextEditor.Properties.Settings.Default.Encoding)
                MessageBox.Show(CLangGlobal.m_dictLanguage["33"]);
        }

        /// <summary>
        /// Chooses the system default, stores 0 in the settings, and shows text id 33 when that
        /// changed the stored value.
        /// </summary>
        private void DefaultEncodingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            uint uTemp = HugeTextEditor.Properties.Settings.Default.Encoding;
            m_Encoding = Encoding.Default;
            if (m_Encoding == Encoding.Default)
            {
                HugeTextEditor.Properties.Settings.Default.Encoding = 0;
            }
            else if (m_Encoding == Encoding.ASCII)
            {
                HugeTextEditor.Properties.Settings.Default.Encoding = 1;
            }
            HugeTextEditor.Properties.Settings.Default.Save();
            if (uTemp != HugeTextEditor.Properties.Settings.Default.Encoding)
                MessageBox.Show(CLangGlobal.m_dictLanguage["33"]);
        }

        /// <summary>
        /// Ticks the item of the current encoding: item 0 for ASCII and item 1 for the system
        /// default.
        /// </summary>
        private void EncodingToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            if (m_Encoding == Encoding.Default)
            {
                ((ToolStripMenuItem)((ToolStripMenuItem)sender).DropDown.Items[0]).Checked = false;
                ((ToolStripMenuItem)((ToolStripMenuItem)sender).DropDown.Items[1]).Checked = true;
            }
            else if (m_Encoding == Encoding.ASCII)
            {
                ((ToolStripMenuItem)((ToolStripMenuItem)sender).DropDown.Items[0]).Checked = true;
                ((ToolStripMenuItem)((ToolStripMenuItem)sender).DropDown.Items[1]).Checked = false;
            }
        }

        private void toolStripButtonReplace_Click(object sender, EventArgs e)
        {
            Replace();
        }
        /// <summary>
        /// Loads the interface language. Languages.txt in TextEditLanguage holds the selected index
        /// on its first line, followed by one 'name=file' line per language. The file at that index
        /// is XML whose 'string' elements carry an id and a text as their first and second
        /// attributes; the texts go into CLangGlobal.m_dictLanguage and onto the menus and buttons.
        /// A missing Languages.txt throws out of this method, since only the XML part catches.
        /// </summary>
        private void GetLang()
        {
            StreamReader sr = null;
            try
            {
                string strFilePath = Path.Combine(System.Windows.Forms.Application.StartupPath, "TextEditLanguage", "Languages.txt");
                sr = new StreamReader(strFilePath);
                m_LangDesc.Clear();
                string strReadLine = sr.ReadLine();
                if (strReadLine != null)
                {
                    m_nCurLanSel = Convert.ToInt16(strReadLine);
                }
                while (!sr.EndOfStream)
                {
                    strReadLine = sr.ReadLine();
                    if (strReadLine != null)
                    {
                        string[] list1 = strReadLine.Split('=');
                        // Only the part after the first '=' is kept, up to any second one; a line
                        // without '=' throws.
                        m_LangDesc.Add(list1[1]);
                    }
                }
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
            try
            {
                XmlReaderSettings xmlSettings = new XmlReaderSettings();
                xmlSettings.IgnoreComments = true;
                xmlSettings.IgnoreWhitespace = true;
                xmlSettings.ValidationType = ValidationType.None;
                XmlReader reader = XmlReader.Create(Path.Combine(System.Windows.Forms.Application.StartupPath, "TextEditLanguage",
                    m_LangDesc[m_nCurLanSel]), xmlSettings);
                CLangGlobal.m_dictLanguage.Clear();
                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;
                    if (nType == XmlNodeType.Element && reader.LocalName == "string")
                    {
                        string strID = "";
                        string strMsg = "";
                        // Elements with any other number of attributes are skipped; a repeated id
                        // makes Dictionary.Add throw, and the catch below shows the error.
                        if (reader.AttributeCount == 2)
                        {
                            strID = reader.GetAttribute(0);
                            strMsg = reader.GetAttribute(1);
                            CLangGlobal.m_dictLanguage.Add(strID, strMsg);
                        }
                    }
                }
                reader.Close();
                // The ids map to fixed items, so every id from 0 to 20 must be present; a missing
                // one throws here and the remaining labels keep their designer text.
                FileToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["0"];
                NewFileToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["1"];
                toolStripButtonNew.Text = CLangGlobal.m_dictLanguage["1"];
                OpenToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["2"];
                toolStripButtonOpen.Text = CLangGlobal.m_dictLanguage["2"];
                SaveAtToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["3"];
                SaveToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["4"];
                toolStripButtonSave.Text = CLangGlobal.m_dictLanguage["4"];
                RecentFilesToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["5"];
                CloseToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["6"];
                EditToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["7"];
                UndoToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["8"];
                toolStripButtonUndo.Text = CLangGlobal.m_dictLanguage["8"];
                RedoToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["9"];
                toolStripButtonRedo.Text = CLangGlobal.m_dictLanguage["9"];
                CopyToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["10"];
                toolStripButton1.Text = CLangGlobal.m_dictLanguage["10"];
                PasteToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["11"];
                toolStripButton2.Text = CLangGlobal.m_dictLanguage["11"];
                DeleteToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["12"];
                SelAllToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["13"];
                SearchToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["14"];
                toolStripButtonSearch.Text = CLangGlobal.m_dictLanguage["14"];
                ReplaceToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["15"];
                toolStripButtonReplace.Text = CLangGlobal.m_dictLanguage["15"];
                StyleToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["16"];
                FontToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["17"];
                EncodingToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["18"];
                ASCIIToolStripMenuItem.Tag = CLangGlobal.m_dictLanguage["19"];
                DefaultEncodingToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["20"];
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Set when the scroll bar loses mouse capture without the left button held; the next
        /// EndScroll keeps the current value.
        /// </summary>
        bool m_bSuppressScroll;
        /// <summary>
        /// After the mouse capture ends without the left button, the scroll that ends it is
        /// cancelled by keeping the current value. Under Mono OldValue is -1, and the capture ends
        /// after the EndScroll of an arrow click, so only an EndScroll is cancelled.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            if (m_bSuppressScroll && e.Type == ScrollEventType.EndScroll)
            {
                m_bSuppressScroll = false;
                e.NewValue = vScrollBar1.Value;
            }
        }

        /// <summary>
        /// When the left button is held as the bar takes or loses capture, timer1 starts, so
        /// holding the pointer past the bar's ends keeps scrolling; otherwise the timer stops.
        /// </summary>
        private void vScrollBar1_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (MouseButtons == MouseButtons.Left)
            {
                timer1.Enabled = true;
            }
            else
            {
                timer1.Enabled = false;
                m_bSuppressScroll = true;
            }
        }

        /// <summary>
        /// While the left button is held, scrolls ten lines up when the pointer is above the scroll
        /// bar's top, and ten lines down when it is below its bottom, clamped to Minimum and to
        /// Maximum - 1.
        /// </summary>
        private void timer1_Tick_1(object sender, EventArgs e)
        {
            if (MouseButtons == MouseButtons.Left)
            {
                Point ptMouse = MousePosition;
                if (ptMouse.Y < this.PointToScreen(vScrollBar1.Location).Y)
                {
                    if (vScrollBar1.Value - 10 < vScrollBar1.Minimum)
                        vScrollBar1.Value = vScrollBar1.Minimum;
                    else
                        vScrollBar1.Value -= 10;
                    return;
                }
            }
            if (MouseButtons == MouseButtons.Left)
            {
                Point ptMouse = MousePosition;
                if (ptMouse.Y > this.PointToScreen(vScrollBar1.Location).Y + vScrollBar1.Height)
                {
                    // Example: with Value 95 and Maximum 100, adding 10 would pass the end, so the
                    // value becomes 99.
                    if (vScrollBar1.Value + 10 >= vScrollBar1.Maximum)
                        vScrollBar1.Value = Math.Max(vScrollBar1.Maximum - 1, vScrollBar1.Minimum);
                    else
                        vScrollBar1.Value += 10;
                }
            }


        }
    }
}
