/*
 * Hosts a ladder diagram held in a Ladder object (LDB) in a window, and passes its paint, mouse,
 * keyboard and context-menu events on to that object. Mouse handlers turn client coordinates into
 * diagram coordinates and call SetCursorCoord, then SetBlockRange with a phase of 1, 2 or 3 for
 * press, drag and release; a timer repeats the drag phase while the button is held. Menu handlers
 * act on the cursor cell LDB.mem_x/mem_y, then refresh MainForm's state and project tree and
 * repaint. MainData.OnlineModeFg switches the menu between editing items and value items, and some
 * handlers return early in that mode. Window placement is restored from settings on load and saved
 * on close.
 */
namespace MLCEditor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class LadderForm : Form
    {
        /// <summary>
        /// Each constructor call sets this, so it holds the most recently created form.
        /// </summary>
        public static LadderForm Control;
        /// <summary>
        /// The edited ladder; handlers read and write its cursor fields mem_x and mem_y.
        /// </summary>
        public Ladder LDB;
        /// <summary>
        /// Enabled by a left-button drag and disabled on mouse up; each 75 ms tick re-reads the
        /// mouse position so selection and scrolling go on while the mouse is held still.
        /// </summary>
        public Timer timerBlocking;
        private ToolStripMenuItem PopBkCmt;
        private ToolStripMenuItem PopCopy;
        private ToolStripMenuItem PopCut;
        private ToolStripMenuItem PopDevCmt;
        private ToolStripMenuItem PopDel;
        private ToolStripMenuItem PopDelLine;
        private ToolStripMenuItem PopDelVline;
        public ToolStripMenuItem PopInsBk;
        private ToolStripMenuItem PopInsLine;
        private ToolStripMenuItem PopLineCmt;
        private ToolStripMenuItem PopOff;
        private ToolStripMenuItem PopON;
        private ToolStripMenuItem PopChgVal;
        private ToolStripMenuItem PopPaste;
        private ToolStripMenuItem PopPulseDn;
        private ToolStripMenuItem PopPulseUp;
        private ToolStripMenuItem PopRedo;
        private ToolStripMenuItem PopTblEdit;
        private ToolStripMenuItem PopUndo;
        private SearchDialog SearchDlg;
        private IContainer components;
        private MLCEditor.Properties.Settings MySetting = new MLCEditor.Properties.Settings();

        public LadderForm(Ladder ld)
        {
            this.InitializeComponent();
            this.LDB = ld;
            Control = this;
            base.TopMost = true;
            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer make all drawing happen in
            // the Paint handler on an off-screen buffer; ResizeRedraw makes a resize repaint the
            // whole client area.
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            base.UpdateStyles();
            base.SetStyle(ControlStyles.ResizeRedraw, true);
            base.VerticalScroll.LargeChange = 10;
            base.VerticalScroll.SmallChange = 1;
            // The wheel handler does not scroll; it only refreshes monitored values.
            base.MouseWheel += new MouseEventHandler(this.LadderForm_MouseWheel);
        }

        /// <summary>
        /// Builds the context menu and wires every form event. Each item gets a Tag of "1", "2" or
        /// "3", but LDBPopup_Opening sets visibility item by item rather than from the Tag.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LadderForm));
            this.LDBPopup = new ContextMenuStrip(this.components);
            this.PopUndo = new ToolStripMenuItem();
            this.PopRedo = new ToolStripMenuItem();
            this.PopDel = new ToolStripMenuItem();
            this.PopCut = new ToolStripMenuItem();
            this.PopCopy = new ToolStripMenuItem();
            this.PopPaste = new ToolStripMenuItem();
            this.PopInsBk = new ToolStripMenuItem();
            this.PopInsLine = new ToolStripMenuItem();
            this.PopDelLine = new ToolStripMenuItem();
            this.PopDelVline = new ToolStripMenuItem();
            this.PopTblEdit = new ToolStripMenuItem();
            this.PopDevCmt = new ToolStripMenuItem();
            this.PopBkCmt = new ToolStripMenuItem();
            this.PopLineCmt = new ToolStripMenuItem();
            this.PopON = new ToolStripMenuItem();
            this.PopOff = new ToolStripMenuItem();
            this.PopChgVal = new ToolStripMenuItem();
            this.PopPulseUp = new ToolStripMenuItem();
            this.PopPulseDn = new ToolStripMenuItem();
            this.forceXInputsOnOffToolStripMenuItem = new ToolStripMenuItem();
            this.enableXInputForceOnOffToolStripMenuItem = new ToolStripMenuItem();
            this.disableXInputForceOnOffToolStripMenuItem = new ToolStripMenuItem();
            this.timerBlocking = new Timer(this.components);
            this.toolStripMenuItem1 = new MyToolStripSeparator();
            this.toolStripMenuItem2 = new MyToolStripSeparator();
            this.toolStripMenuItem3 = new MyToolStripSeparator();
            this.toolStripMenuItem4 = new MyToolStripSeparator();
            this.toolStripMenuItem5 = new MyToolStripSeparator();
            this.toolStripMenuItem6 = new MyToolStripSeparator();
            this.LDBPopup.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.LDBPopup, "LDBPopup");
            this.LDBPopup.Items.AddRange(new ToolStripItem[] {
                this.PopUndo, this.PopRedo, this.toolStripMenuItem1, this.PopDel, this.PopCut, this.PopCopy, this.PopPaste, this.toolStripMenuItem2,
                this.PopInsBk, this.PopInsLine, this.toolStripMenuItem3, this.PopDelLine, this.PopDelVline, this.toolStripMenuItem4, this.PopTblEdit, this.PopDevCmt,
                this.PopBkCmt, this.PopLineCmt, this.toolStripMenuItem5, this.PopON, this.PopOff, this.PopChgVal, this.toolStripMenuItem6, this.PopPulseUp,
                this.PopPulseDn, this.forceXInputsOnOffToolStripMenuItem });
            this.LDBPopup.Name = "LDBPopup";
            this.LDBPopup.Opening += new CancelEventHandler(this.LDBPopup_Opening);
            resources.ApplyResources(this.PopUndo, "PopUndo");
            this.PopUndo.Name = "PopUndo";
            this.PopUndo.Tag = "1";
            this.PopUndo.Click += new EventHandler(this.PopUndo_Click);
            resources.ApplyResources(this.PopRedo, "PopRedo");
            this.PopRedo.Name = "PopRedo";
            this.PopRedo.Tag = "1";
            this.PopRedo.Click += new EventHandler(this.PopRedo_Click);
            resources.ApplyResources(this.PopDel, "PopDel");
            this.PopDel.Name = "PopDel";
            this.PopDel.Tag = "1";
            this.PopDel.Click += new EventHandler(this.PopDel_Click);
            resources.ApplyResources(this.PopCut, "PopCut");
            this.PopCut.Name = "PopCut";
            this.PopCut.Tag = "1";
            this.PopCut.Click += new EventHandler(this.PopCut_Click);
            resources.ApplyResources(this.PopCopy, "PopCopy");
            this.PopCopy.Name = "PopCopy";
            this.PopCopy.Tag = "1";
            this.PopCopy.Click += new EventHandler(this.PopCopy_Click);
            resources.ApplyResources(this.PopPaste, "PopPaste");
            this.PopPaste.Name = "PopPaste";
            this.PopPaste.Tag = "1";
            this.PopPaste.Click += new EventHandler(this.PopPaste_Click);
            resources.ApplyResources(this.PopInsBk, "PopInsBk");
            this.PopInsBk.Name = "PopInsBk";
            this.PopInsBk.Tag = "1";
            this.PopInsBk.Click += new EventHandler(this.PopInsBk_Click);
            resources.ApplyResources(this.PopInsLine, "PopInsLine");
            this.PopInsLine.Name = "PopInsLine";
            this.PopInsLine.Tag = "1";
            this.PopInsLine.Click += new EventHandler(this.PopInsLine_Click);
            resources.ApplyResources(this.PopDelLine, "PopDelLine");
            this.PopDelLine.Name = "PopDelLine";
            this.PopDelLine.Tag = "1";
            this.PopDelLine.Click += new EventHandler(this.PopDelLine_Click);
            resources.ApplyResources(this.PopDelVline, "PopDelVline");
            this.PopDelVline.Name = "PopDelVline";
            this.PopDelVline.Tag = "1";
            this.PopDelVline.Click += new EventHandler(this.PopDelVline_Click);
            resources.ApplyResources(this.PopTblEdit, "PopTblEdit");
            this.PopTblEdit.Name = "PopTblEdit";
            this.PopTblEdit.Click += new EventHandler(this.PopTblEdit_Click);
            resources.ApplyResources(this.PopDevCmt, "PopDevCmt");
            this.PopDevCmt.Name = "PopDevCmt";
            this.PopDevCmt.Tag = "1";
            this.PopDevCmt.Click += new EventHandler(this.PopDevCmt_Click);
            resources.ApplyResources(this.PopBkCmt, "PopBkCmt");
            this.PopBkCmt.Name = "PopBkCmt";
            this.PopBkCmt.Tag = "1";
            this.PopBkCmt.Click += new EventHandler(this.PopBkCmt_Click);
            resources.ApplyResources(this.PopLineCmt, "PopLineCmt");
            this.PopLineCmt.Name = "PopLineCmt";
            this.PopLineCmt.Tag = "1";
            this.PopLineCmt.Click += new EventHandler(this.PopLineCmt_Click);
            resources.ApplyResources(this.PopON, "PopON");
            this.PopON.Name = "PopON";
            this.PopON.Tag = "2";
            this.PopON.Click += new EventHandler(this.PopON_Click);
            resources.ApplyResources(this.PopOff, "PopOff");
            this.PopOff.Name = "PopOff";
            this.PopOff.Tag = "2";
            this.PopOff.Click += new EventHandler(this.PopOff_Click);
            resources.ApplyResources(this.PopChgVal, "PopChgVal");
            this.PopChgVal.Name = "PopChgVal";
            this.PopChgVal.Tag = "2";
            this.PopChgVal.Click += new EventHandler(this.PopChgVal_Click);
            resources.ApplyResources(this.PopPulseUp, "PopPulseUp");
            this.PopPulseUp.Name = "PopPulseUp";
            this.PopPulseUp.Tag = "3";
            resources.ApplyResources(this.PopPulseDn, "PopPulseDn");
            this.PopPulseDn.Name = "PopPulseDn";
            this.PopPulseDn.Tag = "3";
            resources.ApplyResources(this.forceXInputsOnOffToolStripMenuItem, "forceXInputsOnOffToolStripMenuItem");
            this.forceXInputsOnOffToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.enableXInputForceOnOffToolStripMenuItem, this.disableXInputForceOnOffToolStripMenuItem });
            this.forceXInputsOnOffToolStripMenuItem.Name = "forceXInputsOnOffToolStripMenuItem";
            this.forceXInputsOnOffToolStripMenuItem.Tag = "3";
            resources.ApplyResources(this.enableXInputForceOnOffToolStripMenuItem, "enableXInputForceOnOffToolStripMenuItem");
            this.enableXInputForceOnOffToolStripMenuItem.Name = "enableXInputForceOnOffToolStripMenuItem";
            this.enableXInputForceOnOffToolStripMenuItem.Tag = "2";
            resources.ApplyResources(this.disableXInputForceOnOffToolStripMenuItem, "disableXInputForceOnOffToolStripMenuItem");
            this.disableXInputForceOnOffToolStripMenuItem.Name = "disableXInputForceOnOffToolStripMenuItem";
            this.disableXInputForceOnOffToolStripMenuItem.Tag = "2";
            this.timerBlocking.Interval = 75;
            this.timerBlocking.Tick += new EventHandler(this.timerBlocking_Tick);
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Tag = "1";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Tag = "1";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Tag = "1";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Tag = "1";
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Tag = "1";
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Tag = "2";
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.None;
            this.ContextMenuStrip = this.LDBPopup;
            this.DoubleBuffered = true;
            base.KeyPreview = true;
            base.Name = "LadderForm";
            base.ShowInTaskbar = false;
            base.Activated += new EventHandler(this.LadderForm_Activated);
            base.Deactivate += new EventHandler(this.LadderForm_Deactivate);
            base.FormClosing += new FormClosingEventHandler(this.LadderForm_FormClosing);
            base.FormClosed += new FormClosedEventHandler(this.LadderForm_FormClosed);
            base.Load += new EventHandler(this.LadderForm_Load);
            base.Paint += new PaintEventHandler(this.LadderForm_Paint);
            base.KeyDown += new KeyEventHandler(this.LadderForm_KeyDown);
            base.KeyPress += new KeyPressEventHandler(this.LadderForm_KeyPress);
            base.MouseDoubleClick += new MouseEventHandler(this.LadderForm_MouseDoubleClick);
            base.MouseDown += new MouseEventHandler(this.LadderForm_MouseDown);
            base.MouseMove += new MouseEventHandler(this.LadderForm_MouseMove);
            base.MouseUp += new MouseEventHandler(this.LadderForm_MouseUp);
            this.LDBPopup.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void LadderForm_MouseWheel(object sender, MouseEventArgs e)
        {
            if (MainData.MonitorFlag)
            {
                // Values are refreshed only while monitoring is on, so rows scrolled into view
                // show current data.
                this.LDB.MLCMonitor.LadderMonitorUpdate();
            }
        }

        private void LadderForm_Paint(object sender, PaintEventArgs e)
        {
            // All drawing is done by the ladder; the form is passed along with the Graphics.
            this.LDB.Draw(e.Graphics, this);
        }

        private void LadderForm_MouseDown(object sender, MouseEventArgs e)
        {
            // A hidden label is briefly added, made active and removed, so focus leaves any child
            // control and keys reach this form's handlers. Controls[0] is that label only when it
            // is the sole child.
            Label focusLabel = new Label();
            focusLabel.Visible = false;
            focusLabel.Name = "lbl1";
            base.Controls.Add(focusLabel);
            base.ActiveControl = base.Controls[0];
            base.Activate();
            base.Focus();
            base.Controls.Remove(focusLabel);
            // Unlike move and up, the press is not blocked in online mode, so the cursor can still
            // be placed there.
            if (e.Button == MouseButtons.Left)
            {
                // AutoScrollPosition is negative when scrolled, so subtracting it adds the offset.
                // For example, a click at Y=40 with the view scrolled down 200 px gives
                // AutoScrollPosition.Y = -200 and diagram Y = 240.
                Size scroll = new Size(base.AutoScrollPosition);
                this.LDB.SetCursorCoord(e.X - scroll.Width, e.Y - scroll.Height);
                this.LDB.SetBlockRange(this.LDB.mem_x, this.LDB.mem_y, 1);
                base.Invalidate();
            }
        }

        private void LadderForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (MainData.OnlineModeFg)
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                // The scroll check gets raw client coordinates, before the scroll offset is added.
                this.LDB.MouseMoveScrollBar(e.X, e.Y);
                Size scroll = new Size(base.AutoScrollPosition);
                this.LDB.SetCursorCoord(e.X - scroll.Width, e.Y - scroll.Height);
                this.LDB.SetBlockRange(this.LDB.mem_x, this.LDB.mem_y, 2);
                base.Invalidate();
                // Keeps the drag going through timer ticks even if no further MouseMove arrives.
                this.timerBlocking.Enabled = true;
            }
        }

        private void LadderForm_MouseUp(object sender, MouseEventArgs e)
        {
            if (MainData.OnlineModeFg)
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                // The timer stops before the final phase-3 range is set, so no tick can extend the
                // range afterward.
                this.timerBlocking.Enabled = false;
                Size scroll = new Size(base.AutoScrollPosition);
                this.LDB.SetCursorCoord(e.X - scroll.Width, e.Y - scroll.Height);
                this.LDB.SetBlockRange(this.LDB.mem_x, this.LDB.mem_y, 3);
                base.Invalidate();
            }
        }

        public void PopInsLine_Click(object sender, EventArgs e)
        {
            // mem_x is passed by value, so this action cannot move the cursor, unlike the
            // ref-taking actions below.
            this.LDB.LadderEdit.LadderInserLineAction(this.LDB.mem_x, 1);
            MainForm.Control.ProjTreeUpdate();
            MainForm.Control.UpdateState();
            base.Invalidate();
        }

        public void PopDel_Click(object sender, EventArgs e)
        {
            // The ref arguments let the delete reposition the cursor. This handler refreshes state
            // but not the project tree.
            this.LDB.LadderEdit.LadderDeleteAction(ref this.LDB.mem_x, ref this.LDB.mem_y);
            MainForm.Control.UpdateState();
            base.Invalidate();
        }

        public void PopDelLine_Click(object sender, EventArgs e)
        {
            this.LDB.LadderEdit.LadderDeleteLineAction(ref this.LDB.mem_x, ref this.LDB.mem_y);
            MainForm.Control.ProjTreeUpdate();
            MainForm.Control.UpdateState();
            base.Invalidate();
        }

        public void PopCopy_Click(object sender, EventArgs e)
        {
            this.LDB.LadderEdit.LadderCopyAction(this.LDB.mem_x, this.LDB.mem_y);
            MainForm.Control.ProjTreeUpdate();
            MainForm.Control.UpdateState();
            base.Invalidate();
        }

        public void PopPaste_Click(object sender, EventArgs e)
        {
            this.LDB.LadderEdit.LadderPasteAction(ref this.LDB.mem_x, ref this.LDB.mem_y);
            MainForm.Control.ProjTreeUpdate();
            MainForm.Control.UpdateState();
            base.Invalidate();
        }

        public void PopInsBk_Click(object sender, EventArgs e)
        {
            this.LDB.LadderEdit.LadderInserBlockAction(ref this.LDB.mem_x, ref this.LDB.mem_y);
            MainForm.Control.ProjTreeUpdate();
            MainForm.Control.UpdateState();
            base.Invalidate();
        }

        public void PopTblEdit_Click(object sender, EventArgs e)
        {
            int endRow = -1;
            int startRow = -1;
            // Finds the first and last rows of the block that contains the cursor row. If the
            // cursor is not on such a block, a localized "Input Error" message is shown instead.
            if (this.LDB.LadderEdit.isVRTDiagram(this.LDB.mem_x, ref startRow, ref endRow))
            {
                // The cursor moves to the block's first row, which is the key used to look up the
                // table data.
                this.LDB.mem_x = startRow;
                TblDataStruct tableData = MainData.TblDataList.GetItem(this.LDB.mem_x, true);
                // If no table data exists for that row, nothing is shown.
                if (tableData != null)
                {
                    TableInputDialog dialog = new TableInputDialog(tableData);
                    dialog.ShowDialog();
                    base.Invalidate();
                }
            }
            else
            {
                MessageBox.Show(MainData.rmLang.GetString("Input Error") + "!");
            }
        }

        public void PopCut_Click(object sender, EventArgs e)
        {
            this.LDB.LadderEdit.LadderCutAction(ref this.LDB.mem_x, ref this.LDB.mem_y);
            MainForm.Control.ProjTreeUpdate();
            MainForm.Control.UpdateState();
            base.Invalidate();
        }

        private void LadderForm_Activated(object sender, EventArgs e)
        {
            // Brings the main status strip's mode and cursor fields in line with this form
            // whenever it gains focus.
            this.LDB.MainStatusStrip_ModeItem_Update(MainData.InsertMode);
            this.LDB.MainStatusStrip_CursorItem_Update(this.LDB.mem_x, this.LDB.mem_y);
            MainForm.Control.ProjTreeUpdate();
            MainForm.Control.UpdateState();
        }

        public void PopUndo_Click(object sender, EventArgs e)
        {
            // The ladder undo runs first, then the row-comment undo, so both histories step back
            // together; redo keeps the same order.
            this.LDB.LadderEdit.LadderUndoAction();
            this.LDB.LadderEdit.RowCommentUndo();
            MainForm.Control.UpdateState();
            MainForm.Control.ProjTreeUpdate();
            base.Invalidate();
        }

        public void PopRedo_Click(object sender, EventArgs e)
        {
            this.LDB.LadderEdit.LadderRedoAction();
            this.LDB.LadderEdit.RowCommentRedo();
            MainForm.Control.UpdateState();
            MainForm.Control.ProjTreeUpdate();
            base.Invalidate();
        }

        public void PopBkCmt_Click(object sender, EventArgs e)
        {
            this.LDB.LadderEdit.LadderEditSegmentCommentAction();
            MainForm.Control.UpdateState();
            MainForm.Control.ProjTreeUpdate();
            base.Invalidate();
        }

        public void PopSelectAll_Click(object sender, EventArgs e)
        {
            if (MainData.OnlineModeFg)
            {
                return;
            }
            // Only offline; selects the whole ladder and repaints.
            this.LDB.LadderEdit.LadderSelectAllAction();
            MainForm.Control.UpdateState();
            MainForm.Control.ProjTreeUpdate();
            base.Invalidate();
        }

        public void PopDelVline_Click(object sender, EventArgs e)
        {
            if (MainData.OnlineModeFg)
            {
                return;
            }
            // Opens the command input dialog with the "DelVLine" command instead of deleting at
            // once.
            this.LDB.BasicCmdInputDialogCreate("DelVLine");
            MainForm.Control.UpdateState();
            MainForm.Control.ProjTreeUpdate();
            base.Invalidate();
        }

        public void PopDevCmt_Click(object sender, EventArgs e)
        {
            // Does nothing on a comment row; otherwise the instruction text at the cursor is
            // handed to the comment editor.
            if (this.LDB.isLadderCommentState(this.LDB.mem_x))
            {
                return;
            }
            string instruction = this.LDB.ConvertLadderTokentoInstruction(this.LDB.mem_x, this.LDB.mem_y);
            this.LDB.PromptCommentEdit(instruction);
        }

        private void LadderForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (MainData.OnlineModeFg)
            {
                return;
            }
            // Right double-clicks and clicks to the right of 11 × whorzlen pixels are ignored. X
            // is compared without the scroll offset.
            if ((e.Button == MouseButtons.Right) || (e.X > (this.LDB.whorzlen * 11)))
            {
                return;
            }
            CommandEditDialog dialog;
            // Comment rows open the dialog in segment-comment mode; other rows open it in command
            // mode.
            if (this.LDB.isLadderCommentState(this.LDB.mem_x))
            {
                dialog = new CommandEditDialog(this.LDB, InputCmdType.LadderSegCmt);
            }
            else
            {
                dialog = new CommandEditDialog(this.LDB, InputCmdType.LadderCmd);
            }
            // The cursor set by the preceding MouseDown is moved to its token's first cell, so the
            // dialog is filled with the whole instruction.
            this.LDB.GetSpecTokenFirst(ref this.LDB.mem_x, ref this.LDB.mem_y);
            dialog.tb_InputCmd.Clear();
            dialog.tb_InputCmd.Text = this.LDB.ConvertLadderTokentoInstruction(this.LDB.mem_x, this.LDB.mem_y);
            dialog.ShowDialog();
        }

        private void LDBPopup_Opening(object sender, CancelEventArgs e)
        {
            // Online, only ON, OFF and value change are shown, besides the items this handler
            // never touches: the last separator, the pulse items and the force submenu.
            if (MainData.OnlineModeFg)
            {
                this.PopUndo.Visible = false;
                this.PopRedo.Visible = false;
                this.toolStripMenuItem1.Visible = false;
                this.PopDel.Visible = false;
                this.PopCut.Visible = false;
                this.PopCopy.Visible = false;
                this.PopPaste.Visible = false;
                this.toolStripMenuItem2.Visible = false;
                this.PopInsBk.Visible = false;
                this.PopInsLine.Visible = false;
                this.toolStripMenuItem3.Visible = false;
                this.PopDelLine.Visible = false;
                this.PopDelVline.Visible = false;
                this.toolStripMenuItem4.Visible = false;
                this.PopTblEdit.Visible = false;
                this.PopDevCmt.Visible = false;
                this.PopBkCmt.Visible = false;
                this.PopLineCmt.Visible = false;
                this.toolStripMenuItem5.Visible = false;
                this.PopON.Visible = true;
                this.PopOff.Visible = true;
                this.PopChgVal.Visible = true;
                return;
            }
            this.PopUndo.Visible = true;
            this.PopRedo.Visible = true;
            this.toolStripMenuItem1.Visible = true;
            this.PopDel.Visible = true;
            this.PopCut.Visible = true;
            this.PopCopy.Visible = true;
            this.PopPaste.Visible = true;
            this.toolStripMenuItem2.Visible = true;
            this.PopInsBk.Visible = true;
            this.PopInsLine.Visible = true;
            this.toolStripMenuItem3.Visible = true;
            this.PopDelLine.Visible = true;
            this.PopDelVline.Visible = true;
            this.toolStripMenuItem4.Visible = true;
            this.PopTblEdit.Visible = true;
            this.PopDevCmt.Visible = true;
            this.PopBkCmt.Visible = true;
            this.PopLineCmt.Visible = true;
            this.toolStripMenuItem5.Visible = true;
            this.PopON.Visible = false;
            this.PopOff.Visible = false;
            this.PopChgVal.Visible = false;
            // Enabled states are queried again each time the menu opens, so they track the current
            // cursor and clipboard. Delete vertical line and the three comment items are always
            // enabled offline.
            this.PopUndo.Enabled = this.LDB.LadderEdit.AbleToUndo();
            this.PopRedo.Enabled = this.LDB.LadderEdit.AbleToRedo();
            this.PopDel.Enabled = this.LDB.LadderEdit.AbleToDelete();
            this.PopCut.Enabled = this.LDB.LadderEdit.AbleToCut();
            this.PopCopy.Enabled = this.LDB.LadderEdit.AbleToCopy();
            this.PopPaste.Enabled = this.LDB.LadderEdit.AbleToPaste();
            this.PopInsLine.Enabled = this.LDB.LadderEdit.AbleToInsertLine();
            this.PopDelLine.Enabled = this.LDB.LadderEdit.AbleToDeleteLine();
            this.PopTblEdit.Enabled = this.LDB.LadderEdit.AbleToEditTable();
            this.PopInsBk.Enabled = this.LDB.LadderEdit.AbleToInsertBlock();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Every key counts as an input key, so arrows, Tab and Enter raise KeyDown here
            // instead of moving focus between controls.
            return true;
        }

        protected override bool IsInputChar(char charCode)
        {
            // Likewise every typed character reaches KeyPress, to start an instruction; Mono would
            // otherwise take a letter that is a menu mnemonic (O, M, C, ...) for the main menu.
            return true;
        }

        private void LadderForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt)
            {
                // Alt+D and Ctrl+D go to the character action; SuppressKeyPress stops the same
                // keystroke from also reaching KeyPress as a letter.
                if (e.KeyCode == Keys.D)
                {
                    this.LDB.KeyDown_Char_Key_Action(e.KeyCode, e.Alt, e.Control);
                    e.SuppressKeyPress = true;
                }
                else if (e.KeyCode == Keys.F9)
                {
                    this.LDB.KeyDown_Function_Key_Action(e.KeyCode, e.Alt);
                }
            }
            else if (e.Control)
            {
                if (e.KeyCode == Keys.D)
                {
                    this.LDB.KeyDown_Char_Key_Action(e.KeyCode, e.Alt, e.Control);
                    e.SuppressKeyPress = true;
                }
            }
            else
            {
                // KeyData includes modifiers, so for example Shift+Left matches no case and is
                // ignored. F5, F10 and F12 are not handled.
                switch (e.KeyData)
                {
                    case Keys.Left:
                    case Keys.Up:
                    case Keys.Right:
                    case Keys.Down:
                        this.LDB.KeyDown_Direction_Action(e.KeyData);
                        break;

                    case Keys.Prior:
                    case Keys.Next:
                    case Keys.End:
                    case Keys.Home:
                        this.LDB.KeyDown_PageUpDown_Action(e.KeyData);
                        break;

                    case Keys.Back:
                    case Keys.Return:
                        this.LDB.KeyDown_Execute_Action(e.KeyData);
                        break;

                    case Keys.Insert:
                        this.LDB.KeyDown_Insert_Action(e.KeyData);
                        break;

                    case Keys.F1:
                    case Keys.F2:
                    case Keys.F3:
                    case Keys.F4:
                    case Keys.F6:
                    case Keys.F7:
                    case Keys.F8:
                    case Keys.F9:
                    case Keys.F11:
                        this.LDB.KeyDown_Function_Key_Action(e.KeyData, e.Alt);
                        break;
                }
            }
        }

        public void PopLineCmt_Click(object sender, EventArgs e)
        {
            // The row-comment data is revised with one more than LadLineEnd before the dialog
            // opens on that table at the cursor row.
            this.LDB.Comment.ReviseRowCmtDataSet((int)this.LDB.LadLineEnd + 1);
            RowCommentForm form = new RowCommentForm(this.LDB.Comment.dsRowCmt.Tables["RowComment"], this.LDB.mem_x);
            form.ShowDialog();
            // The modal form is disposed right after it closes, and a garbage collection is then
            // forced.
            form.Dispose();
            GC.Collect();
        }

        private void LadderForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The ladder does its own closing work only after the window has closed.
            this.LDB.FormClosingAction();
        }

        private void timerBlocking_Tick(object sender, EventArgs e)
        {
            // Cursor.Position is in screen coordinates, so it is turned into client coordinates
            // before the same drag steps as MouseMove run.
            Point point = base.PointToClient(Cursor.Position);
            this.LDB.MouseMoveScrollBar(point.X, point.Y);
            Size scroll = new Size(base.AutoScrollPosition);
            this.LDB.SetCursorCoord(point.X - scroll.Width, point.Y - scroll.Height);
            this.LDB.SetBlockRange(this.LDB.mem_x, this.LDB.mem_y, 2);
            base.Invalidate();
        }

        public void LadderFrom_SearchDialog()
        {
            // A single search dialog is kept. A new one is built only when none exists or the last
            // one was closed, and this form is its owner.
            if ((this.SearchDlg == null) || this.SearchDlg.IsDisposed)
            {
                this.SearchDlg = new SearchDialog(this.LDB, 0);
                this.SearchDlg.SearchDialogInit();
                this.SearchDlg.Show(this);
                this.SearchDlg.Focus();
                return;
            }
            // An existing dialog is re-initialized and focused instead of being created again.
            this.SearchDlg.SearchDialogInit();
            this.SearchDlg.Focus();
        }

        private void LadderForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Placement is saved on close, unless the window is minimized, and read back in
            // LadderForm_Load.
            if (base.WindowState != FormWindowState.Minimized)
            {
                MLCEditor.Properties.Settings.Default.LadderFormLastLocation = new Point(base.Location.X, base.Location.Y);
                MLCEditor.Properties.Settings.Default.LadderFormClientSize = new Size(base.ClientSize.Width, base.ClientSize.Height);
                // The window state is stored as a uint and cast back to FormWindowState in
                // LadderForm_Load.
                MLCEditor.Properties.Settings.Default.LadderFormWindowState = (uint)base.WindowState;
            }
            // Save runs even when minimized, so in that case the values stored earlier, including
            // those written by LadderForm_Load, are saved again.
            MLCEditor.Properties.Settings.Default.Save();
        }

        private void LadderForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only ASCII digits and letters start instruction input; spaces, punctuation and other
            // characters are ignored.
            if (((e.KeyChar >= '0') && (e.KeyChar <= '9')) || ((e.KeyChar >= 'a') && (e.KeyChar <= 'z')) || ((e.KeyChar >= 'A') && (e.KeyChar <= 'Z')))
            {
                this.LDB.KeyDown_Letter_Action(e.KeyChar);
            }
        }

        private void LadderForm_Deactivate(object sender, EventArgs e)
        {
            // Refreshes the main form when focus leaves, so its menus stop reflecting this window.
            MainForm.Control.UpdateState();
            MainForm.Control.ProjTreeUpdate();
        }

        private void LadderForm_Load(object sender, EventArgs e)
        {
            base.Location = MLCEditor.Properties.Settings.Default.LadderFormLastLocation;
            base.ClientSize = MLCEditor.Properties.Settings.Default.LadderFormClientSize;
            base.WindowState = (FormWindowState)MLCEditor.Properties.Settings.Default.LadderFormWindowState;
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            // Only the top-left corner is checked against the primary screen. With more than one
            // monitor, an off-screen position is kept, because it may lie on another display.
            if ((base.Location.X < 0) || (base.Location.X > bounds.Width) || (base.Location.Y < 0) || (base.Location.Y > bounds.Height))
            {
                if (Screen.AllScreens.Length <= 1)
                {
                    // Moves the window to a quarter of the screen size; on a 1920×1080 screen that
                    // is (480, 270).
                    base.Location = new Point(bounds.Width / 4, bounds.Height / 4);
                }
            }
            // The corrected placement is written back at once, so a close while minimized still
            // saves a valid position.
            MLCEditor.Properties.Settings.Default.LadderFormLastLocation = new Point(base.Location.X, base.Location.Y);
            MLCEditor.Properties.Settings.Default.LadderFormClientSize = new Size(base.ClientSize.Width, base.ClientSize.Height);
        }

        private ToolStripMenuItem enableXInputForceOnOffToolStripMenuItem;
        private ToolStripMenuItem disableXInputForceOnOffToolStripMenuItem;

        private ToolStripMenuItem forceXInputsOnOffToolStripMenuItem;

        private void PopON_Click(object sender, EventArgs e)
        {
            if (MainData.OnlineModeFg)
            {
                // Sets the status to on only in online mode; PopOff_Click sets it to off the same
                // way.
                this.LDB.LadderMonitorSetStatus(true);
            }
        }

        private void PopOff_Click(object sender, EventArgs e)
        {
            if (MainData.OnlineModeFg)
            {
                this.LDB.LadderMonitorSetStatus(false);
            }
        }

        private void PopChgVal_Click(object sender, EventArgs e)
        {
            if (!MainData.OnlineModeFg)
            {
                return;
            }
            // Builds the list of device names offered in the value dialog from the operands of the
            // instruction at the cursor. The first token is skipped as the command itself.
            string instruction = this.LDB.ConvertLadderTokentoInstruction(this.LDB.mem_x, this.LDB.mem_y);
            string[] tokens = this.LDB.LadderEdit.StringSplit(instruction);
            List<string> deviceNames = new List<string>();
            if (tokens.Length > 1)
            {
                for (int index = 1; index < tokens.Length; index++)
                {
                    string device = this.LDB.Device.CmdTokenToDeviceName(tokens[index]);
                    // K, DK and F constants and N labels are not added as devices themselves.
                    if (this.LDB.Device.Validate_Constant_K(device, 0) || this.LDB.Device.Validate_Constant_DK(device, 16) || this.LDB.Device.Validate_Constant_F(device) || this.LDB.Device.Validate_Label_N(device))
                    {
                        // In a VRT command, a K constant in the third token is a count that
                        // expands the first collected device. For example, with D100 and K3, D101
                        // and D102 are added.
                        if (this.LDB.LadderEdit.isVRTCmdString(instruction) && (index == 2) && (device[0] == 'K'))
                        {
                            int count = Convert.ToInt32(device.Substring(1, device.Length - 1));
                            for (int offset = 1; offset < count; offset++)
                            {
                                string first = deviceNames[0];
                                // The first character of the first device is kept as the prefix,
                                // and the rest is parsed as a number and offset.
                                deviceNames.Add(first[0].ToString() + Convert.ToString(Convert.ToInt32(first.Substring(1, first.Length - 1)) + offset));
                            }
                        }
                    }
                    else if (!deviceNames.Contains(device))
                    {
                        deviceNames.Add(device);
                    }
                }
            }
            EnterValueDialog dialog = new EnterValueDialog(this.LDB);
            // The dialog's combo box is bound to the collected names.
            dialog.cbDeviceName.DataSource = deviceNames;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Attached as the form's ContextMenuStrip; its Opening event drives LDBPopup_Opening.
        /// </summary>
        private ContextMenuStrip LDBPopup;
        /// <summary>
        /// Separators 1 to 5 follow the editing items' visibility; separator 6 stays visible in
        /// both modes.
        /// </summary>
        private MyToolStripSeparator toolStripMenuItem1;
        private MyToolStripSeparator toolStripMenuItem2;
        private MyToolStripSeparator toolStripMenuItem3;
        private MyToolStripSeparator toolStripMenuItem4;
        private MyToolStripSeparator toolStripMenuItem5;
        private MyToolStripSeparator toolStripMenuItem6;
    }
}
