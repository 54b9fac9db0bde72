/*
 * Shows two FormOrg parameter views side by side in a split container and marks the parameters
 * whose values differ between them. SetForms docks each view into one panel, hands it this form's
 * per-category compare methods and its tab, go-to-ID and scroll sync callbacks, runs CompareAll,
 * and then shows both views. The diff state does not live here: it sits in lists owned by each
 * FormOrg (m_listDiff, m_listServoDiff[] and the per-category *Diff lists). The compare methods
 * add an ID to, or remove it from, the matching list on both sides together and then ask both
 * views to redraw. SaveToXLS writes both views' list contents side by side into an XML
 * spreadsheet, and closing the form offers to save when either view reports a change.
 */
namespace ParamEditor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Thin coordinator around two FormOrg instances. Most public methods dereference m_frmOrg1 and
    /// m_frmOrg2 without a null check, so SetForms must have attached both views before the
    /// compare, sync or export methods run.
    /// </summary>
    public class FormCompare : Form
    {
        private IContainer components;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Left-hand view, docked in Panel1. It is assigned only by SetForms, and only when the
        /// form passed in exists and is not disposed. Its diff lists are the ones CompareAll checks
        /// to decide its return value.
        /// </summary>
        public FormOrg m_frmOrg1;
        /// <summary>
        /// Right-hand view, docked in Panel2. Compare methods write every diff entry into this
        /// view's lists as well as into m_frmOrg1's, so the two views mark the same IDs.
        /// </summary>
        public FormOrg m_frmOrg2;

        /// <summary>
        /// Standard designer dispose pattern. The container is released only during an explicit
        /// dispose, and only when one was created, before the base Form releases its own handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout. The split container fills a client area of 0x2ef by 0x227 (751 by
        /// 551) with the splitter at 0x177 (375), which is 751 / 2 in integer division.
        /// FormCompare_Load recomputes that distance from the real client width, because the form
        /// opens maximized. The SuspendLayout/ResumeLayout pairs batch these property changes into
        /// a single layout pass. The icon comes from the form's embedded resources under the
        /// "$this.Icon" key.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FormCompare));
            this.splitContainer1 = new SplitContainer();
            this.splitContainer1.SuspendLayout();
            base.SuspendLayout();
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Size = new Size(0x2ef, 0x227);
            this.splitContainer1.SplitterDistance = 0x177;
            this.splitContainer1.TabIndex = 0;
            base.AutoScaleDimensions = new SizeF(9f, 19f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x2ef, 0x227);
            base.Controls.Add(this.splitContainer1);
            base.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Margin = new Padding(4, 5, 4, 5);
            base.Name = "FormCompare";
            this.Text = "FormCompare";
            base.WindowState = FormWindowState.Maximized;
            base.FormClosing += new FormClosingEventHandler(this.FormCompare_FormClosing);
            base.Load += new EventHandler(this.FormCompare_Load);
            base.Shown += new EventHandler(this.FormCompare_Shown);
            this.splitContainer1.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Builds only the empty split layout. The two views arrive later through SetForms, so no
        /// comparison can run until that call.
        /// </summary>
        public FormCompare()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// On first load, applies the shared GlobalParam.font to this form and its direct child
        /// controls, then centres the splitter.
        /// </summary>
        private void FormCompare_Load(object sender, EventArgs e)
        {
            this.Font = GlobalParam.font;
            foreach (Control control in this.Controls)
            {
                control.Font = this.Font;
            }
            // Integer halving of the maximized client width: a width of 1280 gives a splitter
            // distance of 640, so both panels get equal room.
            this.splitContainer1.SplitterDistance = base.ClientSize.Width / 2;
            // InitializeFont repeats the font assignment and also forwards it to whichever
            // attached views are still alive.
            this.InitializeFont();
        }

        /// <summary>
        /// True only when both views are attached and at least one of them has its m_bChanged flag
        /// set. With a single view attached, this reports no change even if that view was edited.
        /// The trailing "|| false" does not alter the result.
        /// </summary>
        public bool FormChanged()
        {
            return ((((this.m_frmOrg1 != null) && (this.m_frmOrg2 != null)) && (this.m_frmOrg1.m_bChanged || this.m_frmOrg2.m_bChanged)) || false);
        }

        /// <summary>
        /// Forwards new parameter and group data to each attached view that is still alive. This
        /// method does not rerun CompareAll, so the diff lists keep whatever state they had before
        /// the reload.
        /// </summary>
        public void InitDatas(CParams Params, CGroupMap Groups)
        {
            if ((this.m_frmOrg1 != null) && !this.m_frmOrg1.IsDisposed)
            {
                this.m_frmOrg1.InitDatas(Params, Groups);
            }
            if ((this.m_frmOrg2 != null) && !this.m_frmOrg2.IsDisposed)
            {
                this.m_frmOrg2.InitDatas(Params, Groups);
            }
        }

        /// <summary>
        /// Attaches up to two views, wires them to this form, and builds the window title from
        /// their captions. Example: views titled A and B produce "[A][B]". The order matters: both
        /// views are docked and wired first, CompareAll then fills their diff lists, and only after
        /// that are the views shown, so they are populated before they first appear.
        /// </summary>
        public void SetForms(FormOrg frmOrg1, FormOrg frmOrg2)
        {
            this.Text = "";
            if ((frmOrg1 != null) && !frmOrg1.IsDisposed)
            {
                this.m_frmOrg1 = frmOrg1;
                // Re-parenting turns the view form into a child control of Panel1. Together with
                // DockStyle.Fill and the border removal a few lines below, this makes it sit
                // inside the panel rather than as a separate window.
                frmOrg1.Parent = this.splitContainer1.Panel1;
                frmOrg1.Dock = DockStyle.Fill;
                // Both views receive the same set of compare handlers. Whichever view invokes one,
                // the handler checks that single ID against both views and updates both views'
                // diff lists.
                frmOrg1.DoCompareAnID = new CompareAnID_(this.CompareAnID);
                frmOrg1.DoCompareAServoID = new CompareAServoID_(this.CompareAServoID);
                frmOrg1.DoCompareAnUserVarID = new CompareAnUserVarID_(this.CompareAnUserVarID);
                frmOrg1.DoCompareEquipVarID = new CompareEquipVarID_(this.CompareEquipVarID);
                frmOrg1.DoCompareLatheCutterOffsetID = new CompareLatheCutterOffsetID_(this.CompareLatheCutterOffsetID);
                frmOrg1.DoCompareLatheCutterWearID = new CompareLatheCutterWearID_(this.CompareLatheCutterWearID);
                frmOrg1.CompareLatheCutterPointID = new CompareLatheCutterPointID_(this.CompareLatheCutterPointID);
                frmOrg1.DoCompareCutterInfoID = new CompareCutterInfoID_(this.CompareCutterInfoID);
                frmOrg1.DoCompareGCoordID = new CompareGCoordID_(this.CompareGCoordID);
                frmOrg1.DoCompareHoldVarID = new CompareHoldVarID_(this.CompareHoldVarID);
                frmOrg1.DoCompareExtendedVarID = new CompareExtendedVarID_(this.CompareExtendedVarID);
                frmOrg1.DoCompareMLCHoldVar_D_ID = new CompareMLCHoldVar_D_ID_(this.CompareMLCHoldVar_D_ID);
                frmOrg1.DoCompareMLCHoldVar_M_ID = new CompareMLCHoldVar_M_ID_(this.CompareMLCHoldVar_M_ID);
                frmOrg1.FormBorderStyle = FormBorderStyle.None;
                // The sync callbacks route tab, go-to-ID and scroll changes back to this form,
                // which then applies them to both views (see SyncViewGroup, SyncViewID and
                // SyncViewScroll).
                frmOrg1.SyncViewCallback(new SyncViewCallback(this.SyncViewGroup));
                frmOrg1.SyncViewIDCallback(new SyncViewIDCallback(this.SyncViewID));
                frmOrg1.SyncViewScrollCallback(new SyncViewScrollCallback(this.SyncViewScroll));
                this.Text = this.Text + "[" + frmOrg1.Text + "]";
            }
            // Same wiring as the first view, but docked into Panel2. Its caption is appended
            // second, so the title reads left view first, then right view.
            if ((frmOrg2 != null) && !frmOrg2.IsDisposed)
            {
                this.m_frmOrg2 = frmOrg2;
                frmOrg2.Parent = this.splitContainer1.Panel2;
                frmOrg2.Dock = DockStyle.Fill;
                frmOrg2.DoCompareAnID = new CompareAnID_(this.CompareAnID);
                frmOrg2.DoCompareAServoID = new CompareAServoID_(this.CompareAServoID);
                frmOrg2.DoCompareAnUserVarID = new CompareAnUserVarID_(this.CompareAnUserVarID);
                frmOrg2.DoCompareEquipVarID = new CompareEquipVarID_(this.CompareEquipVarID);
                frmOrg2.DoCompareLatheCutterOffsetID = new CompareLatheCutterOffsetID_(this.CompareLatheCutterOffsetID);
                frmOrg2.DoCompareLatheCutterWearID = new CompareLatheCutterWearID_(this.CompareLatheCutterWearID);
                frmOrg2.CompareLatheCutterPointID = new CompareLatheCutterPointID_(this.CompareLatheCutterPointID);
                frmOrg2.DoCompareCutterInfoID = new CompareCutterInfoID_(this.CompareCutterInfoID);
                frmOrg2.DoCompareGCoordID = new CompareGCoordID_(this.CompareGCoordID);
                frmOrg2.DoCompareHoldVarID = new CompareHoldVarID_(this.CompareHoldVarID);
                frmOrg2.DoCompareExtendedVarID = new CompareExtendedVarID_(this.CompareExtendedVarID);
                frmOrg2.DoCompareMLCHoldVar_D_ID = new CompareMLCHoldVar_D_ID_(this.CompareMLCHoldVar_D_ID);
                frmOrg2.DoCompareMLCHoldVar_M_ID = new CompareMLCHoldVar_M_ID_(this.CompareMLCHoldVar_M_ID);
                frmOrg2.FormBorderStyle = FormBorderStyle.None;
                frmOrg2.SyncViewCallback(new SyncViewCallback(this.SyncViewGroup));
                frmOrg2.SyncViewIDCallback(new SyncViewIDCallback(this.SyncViewID));
                frmOrg2.SyncViewScrollCallback(new SyncViewScrollCallback(this.SyncViewScroll));
                this.Text = this.Text + "[" + frmOrg2.Text + "]";
            }
            // One full comparison pass over every category, run while the views are still hidden.
            // The boolean result is not used here.
            this.CompareAll();
            if ((frmOrg1 != null) && !frmOrg1.IsDisposed)
            {
                frmOrg1.Show();
            }
            if ((frmOrg2 != null) && !frmOrg2.IsDisposed)
            {
                frmOrg2.Show();
            }
        }

        private void FormCompare_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Exports both views as an XML spreadsheet (SpreadsheetML), with one worksheet per tab of
        /// the first view. Each row holds the first view's cells followed by the second view's
        /// cells. The ExcelHeader setting is written first and is expected to open the Workbook
        /// element that the final write closes. Any exception is shown in a message box, and the
        /// finally block closes the writer, which also flushes it.
        /// </summary>
        public void SaveToXLS(string strName)
        {
            int nRowCount;
            StreamWriter writer = null;
            try
            {
                // Opens with append set to false, so an existing file at strName is overwritten.
                // The output is encoded as UTF-8.
                writer = new StreamWriter(strName, false, Encoding.UTF8);
                writer.Write(ParamEditor.Properties.Settings.Default.ExcelHeader);
                // The tab control is disabled while the loop switches tabs programmatically. It is
                // enabled again once every worksheet has been written.
                this.m_frmOrg1.GetTabControl().Enabled = false;
                for (int i = 0; i < this.m_frmOrg1.GetTabControl().TabPages.Count; i++)
                {
                    // The worksheet content is taken from whatever both list views show after this
                    // switch. The loop count comes from the first view's tab pages.
                    this.m_frmOrg1.SwitchTab(i);
                    // The row count is the larger of the two views' item counts. Example: 10 items
                    // on the left and 12 on the right give 12 data rows, and the shorter side is
                    // padded with empty cells.
                    if (this.m_frmOrg1.GetListView().Items.Count < this.m_frmOrg2.GetListView().Items.Count)
                    {
                        nRowCount = this.m_frmOrg2.GetListView().Items.Count;
                    }
                    else
                    {
                        nRowCount = this.m_frmOrg1.GetListView().Items.Count;
                    }
                    // The worksheet name is the current tab's caption, inserted as-is into the
                    // attribute.
                    writer.Write("<Worksheet ss:Name=\"" + this.m_frmOrg1.GetTabControl().TabPages[i].Text + "\">");
                    // The declared column count is the sum of both views' columns. The declared
                    // row count is nRowCount + 3, while the code writes one title row, one header
                    // row and nRowCount data rows.
                    writer.Write(string.Concat(new object[] { "<Table ss:ExpandedColumnCount=\"", this.m_frmOrg1.GetListView().Columns.Count + this.m_frmOrg2.GetListView().Columns.Count, "\" ss:ExpandedRowCount=\"", nRowCount + 3, "\" x:FullColumns=\"1\" x:FullRows=\"1\" ss:DefaultColumnWidth=\"40\" ss:DefaultRowHeight=\"12\">" }));
                    if (this.m_frmOrg1 != null)
                    {
                        writer.Write("<Row>");
                        if (this.m_frmOrg1.GetListView().Columns.Count > 0)
                        {
                            // The title cell spans the left view's columns. Example: 4 columns
                            // give MergeAcross="3", which merges 4 cells under the view's caption.
                            // The check against zero columns keeps MergeAcross from becoming -1.
                            writer.Write(string.Concat(new object[] { "<Cell ss:MergeAcross=\"", this.m_frmOrg1.GetListView().Columns.Count - 1, "\" ss:StyleID=\"sStr\"><Data ss:Type=\"String\">", this.m_frmOrg1.Text, "</Data></Cell>\n" }));
                        }
                        // The second title cell starts right after the first view's merged span,
                        // so each caption sits above its own block of columns.
                        if (this.m_frmOrg2.GetListView().Columns.Count > 0)
                        {
                            writer.Write(string.Concat(new object[] { "<Cell ss:MergeAcross=\"", this.m_frmOrg2.GetListView().Columns.Count - 1, "\" ss:StyleID=\"sStr\"><Data ss:Type=\"String\">", this.m_frmOrg2.Text, "</Data></Cell>\n" }));
                        }
                        writer.Write("</Row>");
                        writer.Write("<Row>");
                        // Header row. A column caption that double.TryParse accepts (using the
                        // current culture) is written as a Number cell, and anything else as a
                        // String cell. Example: "100" becomes a number and "Name" becomes text.
                        for (int j = 0; j < this.m_frmOrg1.GetListView().Columns.Count; j++)
                        {
                            double fHeader1;
                            if (double.TryParse(this.m_frmOrg1.GetListView().Columns[j].Text, out fHeader1))
                            {
                                writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"Number\">" + this.m_frmOrg1.GetListView().Columns[j].Text + "</Data></Cell>\n");
                            }
                            else
                            {
                                writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"String\">" + this.m_frmOrg1.GetListView().Columns[j].Text + "</Data></Cell>\n");
                            }
                        }
                        for (int k = 0; k < this.m_frmOrg2.GetListView().Columns.Count; k++)
                        {
                            double fHeader2;
                            if (double.TryParse(this.m_frmOrg2.GetListView().Columns[k].Text, out fHeader2))
                            {
                                writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"Number\">" + this.m_frmOrg2.GetListView().Columns[k].Text + "</Data></Cell>\n");
                            }
                            else
                            {
                                writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"String\">" + this.m_frmOrg2.GetListView().Columns[k].Text + "</Data></Cell>\n");
                            }
                        }
                        writer.Write("</Row>");
                        // One spreadsheet row per index up to the larger item count. The first
                        // view's cells are written, then padded with empty cells up to its column
                        // count, then the second view's cells are written and padded the same way.
                        // This keeps the second view's data aligned under its own header block
                        // even when a row is short or missing.
                        for (int m = 0; m < nRowCount; m++)
                        {
                            writer.Write("<Row>");
                            int n;
                            // The loop stops at whichever comes first: the end of the first view's
                            // items, its column count, or the row's own subitem count. Example: a
                            // row with 2 subitems in a 3-column view writes 2 cells, and the
                            // padding loop below adds 1 empty cell.
                            for (n = 0; (m < this.m_frmOrg1.GetListView().Items.Count) && (n < this.m_frmOrg1.GetListView().Columns.Count) && (n < this.m_frmOrg1.GetListView().Items[m].SubItems.Count); n++)
                            {
                                double fCell1;
                                if (double.TryParse(this.m_frmOrg1.GetListView().Items[m].SubItems[n].Text, out fCell1))
                                {
                                    writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"Number\">" + this.m_frmOrg1.GetListView().Items[m].SubItems[n].Text + "</Data></Cell>\n");
                                }
                                else
                                {
                                    writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"String\">" + this.m_frmOrg1.GetListView().Items[m].SubItems[n].Text + "</Data></Cell>\n");
                                }
                            }
                            // Pads to the column count. When this row index lies past the first
                            // view's last item, n is still 0 here, so this loop writes a full row
                            // of empty cells.
                            while (n < this.m_frmOrg1.GetListView().Columns.Count)
                            {
                                writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"String\"></Data></Cell>\n");
                                n++;
                            }
                            // n is reset to 0 for the second view. The same bounds apply, checked
                            // against the second view's items, columns and subitems.
                            for (n = 0; (m < this.m_frmOrg2.GetListView().Items.Count) && (n < this.m_frmOrg2.GetListView().Columns.Count) && (n < this.m_frmOrg2.GetListView().Items[m].SubItems.Count); n++)
                            {
                                double fCell2;
                                if (double.TryParse(this.m_frmOrg2.GetListView().Items[m].SubItems[n].Text, out fCell2))
                                {
                                    writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"Number\">" + this.m_frmOrg2.GetListView().Items[m].SubItems[n].Text + "</Data></Cell>\n");
                                }
                                else
                                {
                                    writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"String\">" + this.m_frmOrg2.GetListView().Items[m].SubItems[n].Text + "</Data></Cell>\n");
                                }
                            }
                            while (n < this.m_frmOrg2.GetListView().Columns.Count)
                            {
                                writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"String\"></Data></Cell>\n");
                                n++;
                            }
                            writer.Write("</Row>");
                        }
                    }
                    writer.Write("</Table>");
                    writer.Write(" </Worksheet>");
                }
                this.m_frmOrg1.GetTabControl().Enabled = true;
                // Closes the Workbook element that the ExcelHeader setting is expected to open.
                writer.Write("</Workbook>");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Each view saves to the path held in its own window caption, the same text SetForms
        /// copies into the title.
        /// </summary>
        public void SaveToNCP()
        {
            if ((this.m_frmOrg1 != null) && !this.m_frmOrg1.IsDisposed)
            {
                this.m_frmOrg1.SaveToNCP(this.m_frmOrg1.Text);
            }
            if ((this.m_frmOrg2 != null) && !this.m_frmOrg2.IsDisposed)
            {
                this.m_frmOrg2.SaveToNCP(this.m_frmOrg2.Text);
            }
        }

        /// <summary>
        /// Applies the same tab index to both views, whichever view raised the change. The frmOrg
        /// argument is not used.
        /// </summary>
        public void SyncViewGroup(FormOrg frmOrg, int nGroup)
        {
            this.m_frmOrg1.SwitchTab(nGroup);
            this.m_frmOrg2.SwitchTab(nGroup);
        }

        /// <summary>
        /// Moves both views to the given ID and bit order. Then, when both lists are non-empty and
        /// the same length, it aligns the right view's top row with the left view's top row, so
        /// matching indexes line up.
        /// </summary>
        public void SyncViewID(ushort nID, int nbitOrder)
        {
            this.m_frmOrg1.GotoID(nID, nbitOrder);
            this.m_frmOrg2.GotoID(nID, nbitOrder);
            if (((this.m_frmOrg1.GetListView().Items.Count > 0) && (this.m_frmOrg2.GetListView().Items.Count > 0)) && (this.m_frmOrg1.GetListView().Items.Count == this.m_frmOrg2.GetListView().Items.Count))
            {
                // Jumping to the last item first scrolls the list to its bottom. The second
                // assignment then scrolls back up so the target row lands at the top, not just
                // somewhere inside the visible area.
                this.m_frmOrg2.GetListView().TopItem = this.m_frmOrg2.GetListView().Items[this.m_frmOrg2.GetListView().Items.Count - 1];
                this.m_frmOrg2.GetListView().TopItem = this.m_frmOrg2.GetListView().Items[this.m_frmOrg1.GetListView().TopItem.Index];
            }
        }

        /// <summary>
        /// Mirrors a scroll from the sending view onto the other one. This happens only when both
        /// lists are non-empty and equal in length, so an index valid on one side is valid on the
        /// other. An offset of 0 copies the sender's top row. Any other offset moves the other view
        /// to the sender's top row plus that offset.
        /// </summary>
        public void SyncViewScroll(FormOrg frmOrg, int iItemOffset)
        {
            if (((this.m_frmOrg1.GetListView().Items.Count > 0) && (this.m_frmOrg2.GetListView().Items.Count > 0)) && (this.m_frmOrg1.GetListView().Items.Count == this.m_frmOrg2.GetListView().Items.Count))
            {
                if (iItemOffset == 0)
                {
                    if (frmOrg == this.m_frmOrg1)
                    {
                        this.m_frmOrg2.GetListView().TopItem = this.m_frmOrg2.GetListView().Items[this.m_frmOrg2.GetListView().Items.Count - 1];
                        this.m_frmOrg2.GetListView().TopItem = this.m_frmOrg2.GetListView().Items[frmOrg.GetListView().TopItem.Index];
                    }
                    else if (frmOrg == this.m_frmOrg2)
                    {
                        this.m_frmOrg1.GetListView().TopItem = this.m_frmOrg1.GetListView().Items[this.m_frmOrg1.GetListView().Items.Count - 1];
                        this.m_frmOrg1.GetListView().TopItem = this.m_frmOrg1.GetListView().Items[frmOrg.GetListView().TopItem.Index];
                    }
                }
                else
                {
                    // Example: sender top row 10 with offset 3 gives target 13, which is applied
                    // if it is below the item count. An offset of -11 gives -1, and nothing moves.
                    // The bound is checked against m_frmOrg2's count, which the guard above made
                    // equal to m_frmOrg1's.
                    int nTargetIndex = frmOrg.GetListView().TopItem.Index + iItemOffset;
                    if ((nTargetIndex >= 0) && (nTargetIndex < this.m_frmOrg2.GetListView().Items.Count))
                    {
                        if (frmOrg == this.m_frmOrg1)
                        {
                            this.m_frmOrg2.GetListView().TopItem = this.m_frmOrg2.GetListView().Items[this.m_frmOrg2.GetListView().Items.Count - 1];
                            this.m_frmOrg2.GetListView().TopItem = this.m_frmOrg2.GetListView().Items[frmOrg.GetListView().TopItem.Index + iItemOffset];
                        }
                        else if (frmOrg == this.m_frmOrg2)
                        {
                            this.m_frmOrg1.GetListView().TopItem = this.m_frmOrg1.GetListView().Items[this.m_frmOrg1.GetListView().Items.Count - 1];
                            this.m_frmOrg1.GetListView().TopItem = this.m_frmOrg1.GetListView().Items[frmOrg.GetListView().TopItem.Index + iItemOffset];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares one general parameter ID and keeps m_listDiff in step on both views. The return
        /// value is inverted compared with most other compare methods here: true means the ID is
        /// now marked different (or a view is missing), and false means it matched and its mark was
        /// removed.
        /// </summary>
        public bool CompareAnID(ushort nID)
        {
            if ((this.m_frmOrg1 == null) || (this.m_frmOrg2 == null))
            {
                return true;
            }
            int nPos1 = -1;
            int nPos2 = -1;
            int nGroup1 = 0;
            int nGroup2 = 0;
            // nID must sit at the same position within its group on both sides to count as
            // matched. The group index itself may differ. When the ID is missing on either side,
            // nPos1 stays -1 and the ID is marked as different.
            for (nGroup1 = 0; nGroup1 < this.m_frmOrg1.m_listAllDataIDs.Count; nGroup1++)
            {
                nPos1 = this.m_frmOrg1.m_listAllDataIDs[nGroup1].IndexOf(nID);
                if (nPos1 != -1)
                {
                    break;
                }
            }
            // A break leaves the loop before nGroup2 is incremented, so nGroup2 still indexes the
            // group where the ID was found. The first loop relies on the same behaviour for
            // nGroup1.
            for (nGroup2 = 0; (nGroup2 < this.m_frmOrg2.m_listAllDataIDs.Count) && (nPos2 == -1); nGroup2++)
            {
                nPos2 = this.m_frmOrg2.m_listAllDataIDs[nGroup2].IndexOf(nID);
                if (nPos2 != -1)
                {
                    break;
                }
            }
            if ((nPos1 != -1) && (nPos1 == nPos2))
            {
                // ID 0x272e occupies two consecutive value slots, so both the value at its
                // position and the next value must match on both sides. The duplicate checks
                // before each Add keep the ID from appearing twice in a diff list.
                if ((nID == 0x272e) && ((this.m_frmOrg1.m_listAllDataValues[nGroup1][nPos1] != this.m_frmOrg2.m_listAllDataValues[nGroup2][nPos2]) || (this.m_frmOrg1.m_listAllDataValues[nGroup1][nPos1 + 1] != this.m_frmOrg2.m_listAllDataValues[nGroup2][nPos2 + 1])))
                {
                    if (this.m_frmOrg1.m_listDiff.IndexOf(nID) == -1)
                    {
                        this.m_frmOrg1.m_listDiff.Add(nID);
                    }
                    if (this.m_frmOrg2.m_listDiff.IndexOf(nID) == -1)
                    {
                        this.m_frmOrg2.m_listDiff.Add(nID);
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return true;
                }
                // For every other ID, only the single value at the matched position is compared.
                if (this.m_frmOrg1.m_listAllDataValues[nGroup1][nPos1] != this.m_frmOrg2.m_listAllDataValues[nGroup2][nPos2])
                {
                    if (this.m_frmOrg1.m_listDiff.IndexOf(nID) == -1)
                    {
                        this.m_frmOrg1.m_listDiff.Add(nID);
                    }
                    if (this.m_frmOrg2.m_listDiff.IndexOf(nID) == -1)
                    {
                        this.m_frmOrg2.m_listDiff.Add(nID);
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return true;
                }
                // The values match, so any earlier mark for this ID is removed from both sides,
                // and both views are redrawn to clear the highlight.
                if (this.m_frmOrg1.m_listDiff.IndexOf(nID) != -1)
                {
                    this.m_frmOrg1.m_listDiff.RemoveAt(this.m_frmOrg1.m_listDiff.IndexOf(nID));
                }
                if (this.m_frmOrg2.m_listDiff.IndexOf(nID) != -1)
                {
                    this.m_frmOrg2.m_listDiff.RemoveAt(this.m_frmOrg2.m_listDiff.IndexOf(nID));
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return false;
            }
            // Reached when the ID is missing on either side or sits at different positions. It is
            // treated as a difference on both views.
            if (this.m_frmOrg1.m_listDiff.IndexOf(nID) == -1)
            {
                this.m_frmOrg1.m_listDiff.Add(nID);
            }
            if (this.m_frmOrg2.m_listDiff.IndexOf(nID) == -1)
            {
                this.m_frmOrg2.m_listDiff.Add(nID);
            }
            this.m_frmOrg1.RedrawItems(false);
            this.m_frmOrg2.RedrawItems(false);
            return true;
        }

        /// <summary>
        /// Compares one user variable. m_listUserVar is read as a sequence of list pairs: the
        /// even-indexed list supplies a 16-bit word and the following odd-indexed list supplies a
        /// 32-bit value for the same entry. nID is an entry index, not a stored key. Both are read
        /// from byte offset 4 of the entry's byte array. The search stops at the first pair whose
        /// first list has more than nID entries. Returns false when the ID is marked different and
        /// true otherwise, including when neither side has it.
        /// </summary>
        public bool CompareAnUserVarID(ushort nID)
        {
            int nWord1 = 0;
            int nDword1 = 0;
            bool bFound1 = false;
            int nWord2 = 0;
            int nDword2 = 0;
            bool bFound2 = false;
            int nList = 0;
            while (!bFound1 && (nList < this.m_frmOrg1.m_listUserVar.Count))
            {
                int nEntry1 = 0;
                while (!bFound1 && (nEntry1 < this.m_frmOrg1.m_listUserVar[nList].Count))
                {
                    if (nID == nEntry1)
                    {
                        nWord1 = BitConverter.ToUInt16(this.m_frmOrg1.m_listUserVar[nList][nEntry1], 4);
                        nDword1 = BitConverter.ToInt32(this.m_frmOrg1.m_listUserVar[nList + 1][nEntry1], 4);
                        bFound1 = true;
                    }
                    nEntry1++;
                }
                // Steps by two, because each user variable is spread across a pair of lists. The
                // odd list must have at least as many entries as its even partner, or the read of
                // nList + 1 throws.
                nList += 2;
            }
            nList = 0;
            while (!bFound2 && (nList < this.m_frmOrg2.m_listUserVar.Count))
            {
                int nEntry2 = 0;
                while (!bFound2 && (nEntry2 < this.m_frmOrg2.m_listUserVar[nList].Count))
                {
                    if (nID == nEntry2)
                    {
                        nWord2 = BitConverter.ToUInt16(this.m_frmOrg2.m_listUserVar[nList][nEntry2], 4);
                        nDword2 = BitConverter.ToInt32(this.m_frmOrg2.m_listUserVar[nList + 1][nEntry2], 4);
                        bFound2 = true;
                    }
                    nEntry2++;
                }
                nList += 2;
            }
            // A stored 0xffff is treated as 0 before comparing, so 0xffff on one side and 0 on the
            // other count as equal. For the 32-bit values, only exactly 65535 is folded this way.
            if (nWord2 == 0xffff)
            {
                nWord2 = 0;
            }
            if (nWord1 == 0xffff)
            {
                nWord1 = 0;
            }
            if (nDword2 == 0xffff)
            {
                nDword2 = 0;
            }
            if (nDword1 == 0xffff)
            {
                nDword1 = 0;
            }
            // Present on one side only, so both views mark the ID as different.
            if (bFound1 != bFound2)
            {
                if (this.m_frmOrg1.m_listUserVarDiff.IndexOf((uint) nID) == -1)
                {
                    this.m_frmOrg1.m_listUserVarDiff.Add((uint) nID);
                }
                if (this.m_frmOrg2.m_listUserVarDiff.IndexOf((uint) nID) == -1)
                {
                    this.m_frmOrg2.m_listUserVarDiff.Add((uint) nID);
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return false;
            }
            // Present on both sides: both the word and the 32-bit value must match for the mark to
            // be cleared.
            if (bFound1 && bFound2)
            {
                if ((nWord1 != nWord2) || (nDword1 != nDword2))
                {
                    if (this.m_frmOrg1.m_listUserVarDiff.IndexOf((uint) nID) == -1)
                    {
                        this.m_frmOrg1.m_listUserVarDiff.Add((uint) nID);
                    }
                    if (this.m_frmOrg2.m_listUserVarDiff.IndexOf((uint) nID) == -1)
                    {
                        this.m_frmOrg2.m_listUserVarDiff.Add((uint) nID);
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return false;
                }
                if (this.m_frmOrg1.m_listUserVarDiff.IndexOf((uint) nID) != -1)
                {
                    this.m_frmOrg1.m_listUserVarDiff.RemoveAt(this.m_frmOrg1.m_listUserVarDiff.IndexOf((uint) nID));
                }
                if (this.m_frmOrg2.m_listUserVarDiff.IndexOf((uint) nID) != -1)
                {
                    this.m_frmOrg2.m_listUserVarDiff.RemoveAt(this.m_frmOrg2.m_listUserVarDiff.IndexOf((uint) nID));
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return true;
            }
            // Absent on both sides: nothing is marked or cleared, and the views are not redrawn.
            return true;
        }

        /// <summary>
        /// Same paired-list layout, 0xffff folding and return convention as CompareAnUserVarID,
        /// applied to m_listEquipVar and its m_listEquipVarDiff lists.
        /// </summary>
        public bool CompareEquipVarID(ushort nID)
        {
            int nWord1 = 0;
            int nDword1 = 0;
            bool bFound1 = false;
            int nWord2 = 0;
            int nDword2 = 0;
            bool bFound2 = false;
            int nList = 0;
            while (!bFound1 && (nList < this.m_frmOrg1.m_listEquipVar.Count))
            {
                int nEntry1 = 0;
                while (!bFound1 && (nEntry1 < this.m_frmOrg1.m_listEquipVar[nList].Count))
                {
                    if (nID == nEntry1)
                    {
                        nWord1 = BitConverter.ToUInt16(this.m_frmOrg1.m_listEquipVar[nList][nEntry1], 4);
                        nDword1 = BitConverter.ToInt32(this.m_frmOrg1.m_listEquipVar[nList + 1][nEntry1], 4);
                        bFound1 = true;
                    }
                    nEntry1++;
                }
                nList += 2;
            }
            nList = 0;
            while (!bFound2 && (nList < this.m_frmOrg2.m_listEquipVar.Count))
            {
                int nEntry2 = 0;
                while (!bFound2 && (nEntry2 < this.m_frmOrg2.m_listEquipVar[nList].Count))
                {
                    if (nID == nEntry2)
                    {
                        nWord2 = BitConverter.ToUInt16(this.m_frmOrg2.m_listEquipVar[nList][nEntry2], 4);
                        nDword2 = BitConverter.ToInt32(this.m_frmOrg2.m_listEquipVar[nList + 1][nEntry2], 4);
                        bFound2 = true;
                    }
                    nEntry2++;
                }
                nList += 2;
            }
            if (nWord2 == 0xffff)
            {
                nWord2 = 0;
            }
            if (nWord1 == 0xffff)
            {
                nWord1 = 0;
            }
            if (nDword2 == 0xffff)
            {
                nDword2 = 0;
            }
            if (nDword1 == 0xffff)
            {
                nDword1 = 0;
            }
            if (bFound1 != bFound2)
            {
                if (this.m_frmOrg1.m_listEquipVarDiff.IndexOf((uint) nID) == -1)
                {
                    this.m_frmOrg1.m_listEquipVarDiff.Add((uint) nID);
                }
                if (this.m_frmOrg2.m_listEquipVarDiff.IndexOf((uint) nID) == -1)
                {
                    this.m_frmOrg2.m_listEquipVarDiff.Add((uint) nID);
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return false;
            }
            if (bFound1 && bFound2)
            {
                if ((nWord1 != nWord2) || (nDword1 != nDword2))
                {
                    if (this.m_frmOrg1.m_listEquipVarDiff.IndexOf((uint) nID) == -1)
                    {
                        this.m_frmOrg1.m_listEquipVarDiff.Add((uint) nID);
                    }
                    if (this.m_frmOrg2.m_listEquipVarDiff.IndexOf((uint) nID) == -1)
                    {
                        this.m_frmOrg2.m_listEquipVarDiff.Add((uint) nID);
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return false;
                }
                if (this.m_frmOrg1.m_listEquipVarDiff.IndexOf((uint) nID) != -1)
                {
                    this.m_frmOrg1.m_listEquipVarDiff.RemoveAt(this.m_frmOrg1.m_listEquipVarDiff.IndexOf((uint) nID));
                }
                if (this.m_frmOrg2.m_listEquipVarDiff.IndexOf((uint) nID) != -1)
                {
                    this.m_frmOrg2.m_listEquipVarDiff.RemoveAt(this.m_frmOrg2.m_listEquipVarDiff.IndexOf((uint) nID));
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return true;
            }
            return true;
        }

        /// <summary>
        /// Compares one lathe cutter offset entry. From each side, the float at byte offset 4 of
        /// entry nID is read from each offset list, for up to three lists. An empty list
        /// contributes a null slot. The catch returns true without touching the diff lists: this
        /// covers an nID past the end of a non-empty list, or a fourth list overflowing the
        /// three-slot arrays. Otherwise false means marked different and true means matched.
        /// </summary>
        public bool CompareLatheCutterOffsetID(ushort nID)
        {
            object[] arrOffset1 = new object[3];
            object[] arrOffset2 = new object[3];
            bool bHasList1 = false;
            bool bHasList2 = false;
            try
            {
                for (int i = 0; i < this.m_frmOrg1.m_listLatheCutterOffset.Count; i++)
                {
                    if (this.m_frmOrg1.m_listLatheCutterOffset[i].Count > 0)
                    {
                        arrOffset1[i] = BitConverter.ToSingle(this.m_frmOrg1.m_listLatheCutterOffset[i][nID], 4);
                    }
                    else
                    {
                        arrOffset1[i] = null;
                    }
                    // The flag is set once a side has any offset list at all, so bHasList1 != bHasList2
                    // means exactly one side has none.
                    bHasList1 = true;
                }
                for (int j = 0; j < this.m_frmOrg2.m_listLatheCutterOffset.Count; j++)
                {
                    if (this.m_frmOrg2.m_listLatheCutterOffset[j].Count > 0)
                    {
                        arrOffset2[j] = BitConverter.ToSingle(this.m_frmOrg2.m_listLatheCutterOffset[j][nID], 4);
                    }
                    else
                    {
                        arrOffset2[j] = null;
                    }
                    bHasList2 = true;
                }
                // Exactly one side has any offset lists at all, so the ID is marked different on
                // both views.
                if (bHasList1 != bHasList2)
                {
                    if (this.m_frmOrg1.m_listLatheCutterOffsetDiff.IndexOf((uint) nID) == -1)
                    {
                        this.m_frmOrg1.m_listLatheCutterOffsetDiff.Add((uint) nID);
                    }
                    if (this.m_frmOrg2.m_listLatheCutterOffsetDiff.IndexOf((uint) nID) == -1)
                    {
                        this.m_frmOrg2.m_listLatheCutterOffsetDiff.Add((uint) nID);
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return false;
                }
                if (bHasList1 && bHasList2)
                {
                    bool bSame = true;
                    // All three slots must agree. Null on both sides counts as a match, null
                    // against a value counts as a difference, and floats are compared for exact
                    // equality. Example: 1.5 and 1.5 match, while 1.5 and 1.50001 differ.
                    for (int k = 0; k < 3; k++)
                    {
                        if ((arrOffset1[k] == null) || (arrOffset2[k] == null))
                        {
                            if ((arrOffset1[k] == null) && (arrOffset2[k] == null))
                            {
                                bSame = true;
                            }
                            else
                            {
                                bSame = false;
                                break;
                            }
                        }
                        else if ((float) arrOffset1[k] != (float) arrOffset2[k])
                        {
                            bSame = false;
                            break;
                        }
                    }
                    // A mismatch in any slot adds the ID to both views' offset diff lists.
                    if (!bSame)
                    {
                        if (this.m_frmOrg1.m_listLatheCutterOffsetDiff.IndexOf((uint) nID) == -1)
                        {
                            this.m_frmOrg1.m_listLatheCutterOffsetDiff.Add((uint) nID);
                        }
                        if (this.m_frmOrg2.m_listLatheCutterOffsetDiff.IndexOf((uint) nID) == -1)
                        {
                            this.m_frmOrg2.m_listLatheCutterOffsetDiff.Add((uint) nID);
                        }
                        this.m_frmOrg1.RedrawItems(false);
                        this.m_frmOrg2.RedrawItems(false);
                        return false;
                    }
                    // All slots agree, so any earlier mark is removed from both sides and both
                    // views are redrawn.
                    if (this.m_frmOrg1.m_listLatheCutterOffsetDiff.IndexOf((uint) nID) != -1)
                    {
                        this.m_frmOrg1.m_listLatheCutterOffsetDiff.RemoveAt(this.m_frmOrg1.m_listLatheCutterOffsetDiff.IndexOf((uint) nID));
                    }
                    if (this.m_frmOrg2.m_listLatheCutterOffsetDiff.IndexOf((uint) nID) != -1)
                    {
                        this.m_frmOrg2.m_listLatheCutterOffsetDiff.RemoveAt(this.m_frmOrg2.m_listLatheCutterOffsetDiff.IndexOf((uint) nID));
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return true;
                }
            }
            catch
            {
                return true;
            }
            return true;
        }

        public bool CompareLatheCutterWearID(ushort nID)
        {
            return true;
        }

        public bool CompareLatheCutterPointID(ushort nID)
        {
            return true;
        }

        /// <summary>
        /// Compares one cutter record. m_listCutterInfo is read in blocks of five lists: four
        /// floats and one unsigned 32-bit value, each taken from byte offset 4 of entry nID in the
        /// matching list. The search takes the first block whose first list has more than nID
        /// entries. A block with fewer than five lists throws, and the catch returns true without
        /// changing any marks. Otherwise false means marked different.
        /// </summary>
        public bool CompareCutterInfoID(ushort nID)
        {
            float fValue1_0 = 0f;
            float fValue1_1 = 0f;
            float fValue1_2 = 0f;
            float fValue1_3 = 0f;
            uint nValue1_4 = 0;
            bool bFound1 = false;
            float fValue2_0 = 0f;
            float fValue2_1 = 0f;
            float fValue2_2 = 0f;
            float fValue2_3 = 0f;
            uint nValue2_4 = 0;
            bool bFound2 = false;
            try
            {
                // The block index advances by 5, so i always points at the first of the five lists
                // that together describe one cutter.
                for (int i = 0; !bFound1 && (i < this.m_frmOrg1.m_listCutterInfo.Count); i += 5)
                {
                    for (int k = 0; !bFound1 && (k < this.m_frmOrg1.m_listCutterInfo[i].Count); k++)
                    {
                        if (nID == k)
                        {
                            fValue1_0 = BitConverter.ToSingle(this.m_frmOrg1.m_listCutterInfo[i][k], 4);
                            fValue1_1 = BitConverter.ToSingle(this.m_frmOrg1.m_listCutterInfo[i + 1][k], 4);
                            fValue1_2 = BitConverter.ToSingle(this.m_frmOrg1.m_listCutterInfo[i + 2][k], 4);
                            fValue1_3 = BitConverter.ToSingle(this.m_frmOrg1.m_listCutterInfo[i + 3][k], 4);
                            nValue1_4 = BitConverter.ToUInt32(this.m_frmOrg1.m_listCutterInfo[i + 4][k], 4);
                            bFound1 = true;
                        }
                    }
                }
                for (int j = 0; !bFound2 && (j < this.m_frmOrg2.m_listCutterInfo.Count); j += 5)
                {
                    for (int m = 0; !bFound2 && (m < this.m_frmOrg2.m_listCutterInfo[j].Count); m++)
                    {
                        if (nID == m)
                        {
                            fValue2_0 = BitConverter.ToSingle(this.m_frmOrg2.m_listCutterInfo[j][m], 4);
                            fValue2_1 = BitConverter.ToSingle(this.m_frmOrg2.m_listCutterInfo[j + 1][m], 4);
                            fValue2_2 = BitConverter.ToSingle(this.m_frmOrg2.m_listCutterInfo[j + 2][m], 4);
                            fValue2_3 = BitConverter.ToSingle(this.m_frmOrg2.m_listCutterInfo[j + 3][m], 4);
                            nValue2_4 = BitConverter.ToUInt32(this.m_frmOrg2.m_listCutterInfo[j + 4][m], 4);
                            bFound2 = true;
                        }
                    }
                }
                // The record exists on only one side, so both views mark it different.
                if (bFound1 != bFound2)
                {
                    if (this.m_frmOrg1.m_listCutterInfoDiff.IndexOf((uint) nID) == -1)
                    {
                        this.m_frmOrg1.m_listCutterInfoDiff.Add((uint) nID);
                    }
                    if (this.m_frmOrg2.m_listCutterInfoDiff.IndexOf((uint) nID) == -1)
                    {
                        this.m_frmOrg2.m_listCutterInfoDiff.Add((uint) nID);
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return false;
                }
                if (bFound1 && bFound2)
                {
                    // All five fields must match exactly. Any difference, even in a single float,
                    // marks the whole record.
                    if ((((fValue1_0 != fValue2_0) || (fValue1_1 != fValue2_1)) || ((fValue1_2 != fValue2_2) || (fValue1_3 != fValue2_3))) || (nValue1_4 != nValue2_4))
                    {
                        if (this.m_frmOrg1.m_listCutterInfoDiff.IndexOf((uint) nID) == -1)
                        {
                            this.m_frmOrg1.m_listCutterInfoDiff.Add((uint) nID);
                        }
                        if (this.m_frmOrg2.m_listCutterInfoDiff.IndexOf((uint) nID) == -1)
                        {
                            this.m_frmOrg2.m_listCutterInfoDiff.Add((uint) nID);
                        }
                        this.m_frmOrg1.RedrawItems(false);
                        this.m_frmOrg2.RedrawItems(false);
                        return false;
                    }
                    // The record matches, so any stale mark is removed from both sides before the
                    // redraw.
                    if (this.m_frmOrg1.m_listCutterInfoDiff.IndexOf((uint) nID) != -1)
                    {
                        this.m_frmOrg1.m_listCutterInfoDiff.RemoveAt(this.m_frmOrg1.m_listCutterInfoDiff.IndexOf((uint) nID));
                    }
                    if (this.m_frmOrg2.m_listCutterInfoDiff.IndexOf((uint) nID) != -1)
                    {
                        this.m_frmOrg2.m_listCutterInfoDiff.RemoveAt(this.m_frmOrg2.m_listCutterInfoDiff.IndexOf((uint) nID));
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return true;
                }
            }
            catch
            {
                return true;
            }
            return true;
        }

        /// <summary>
        /// Compares one coordinate set in two stages. First it builds each side's axis list from
        /// its port info. Only when the two axis lists are identical does it compare the set at
        /// index nID value by value. Returns false when the ID is marked different and true
        /// otherwise.
        /// </summary>
        public bool CompareGCoordID(ushort nID)
        {
            string strAxes = "XYZABCUVW";
            ushort nAxisCount = 0;
            ushort nAxisCount1 = 0;
            ushort nAxisCount2 = 0;
            char[] arrAxes1 = new char[9];
            char[] arrAxes2 = new char[9];
            bool bMatch = true;
            nAxisCount = 0;
            // Axis letter i is present when any comma-separated port line has at least five fields
            // and field 2 parses to i. Example: lines with field 2 equal to 0 and 2 give the axes
            // "XZ". Convert.ToInt32 throws a FormatException on non-numeric text, and this method
            // does not catch it.
            for (int i = 0; i < strAxes.Length; i++)
            {
                bool bHasPort1 = false;
                for (int k = 0; k < this.m_frmOrg1.m_listPortInfo.Count; k++)
                {
                    if (bHasPort1)
                    {
                        break;
                    }
                    char[] separator = new char[] { ',' };
                    string[] strFields1 = this.m_frmOrg1.m_listPortInfo[k].Split(separator);
                    if ((strFields1.Length >= 5) && (Convert.ToInt32(strFields1[2]) == i))
                    {
                        bHasPort1 = true;
                    }
                }
                if (bHasPort1)
                {
                    arrAxes1[nAxisCount++] = strAxes[i];
                }
            }
            nAxisCount1 = nAxisCount;
            nAxisCount = 0;
            for (int j = 0; j < strAxes.Length; j++)
            {
                bool bHasPort2 = false;
                for (int m = 0; m < this.m_frmOrg2.m_listPortInfo.Count; m++)
                {
                    if (bHasPort2)
                    {
                        break;
                    }
                    char[] separator = new char[] { ',' };
                    string[] strFields2 = this.m_frmOrg2.m_listPortInfo[m].Split(separator);
                    if ((strFields2.Length >= 5) && (Convert.ToInt32(strFields2[2]) == j))
                    {
                        bHasPort2 = true;
                    }
                }
                if (bHasPort2)
                {
                    arrAxes2[nAxisCount++] = strAxes[j];
                }
            }
            nAxisCount2 = nAxisCount;
            // The axis lists must have the same length and the same letters in the same order.
            // "XZ" against "XY", or "XZ" against "XYZ", fails here.
            if (nAxisCount1 == nAxisCount2)
            {
                bMatch = true;
                for (int n = 0; n < nAxisCount1; n++)
                {
                    if (arrAxes1[n] != arrAxes2[n])
                    {
                        bMatch = false;
                        break;
                    }
                }
            }
            else
            {
                bMatch = false;
            }
            // The values are converted to text with each view's DoubleTransferToString and
            // GlobalParam.DecPoint, and the strings are compared. So two doubles count as equal
            // whenever their formatted text is the same.
            if (bMatch)
            {
                List<string> listCoordText1 = new List<string>();
                List<string> listCoordText2 = new List<string>();
                bool bFound1 = false;
                bool bFound2 = false;
                for (int nCoord1 = 0; !bFound1 && (nCoord1 < this.m_frmOrg1.m_listGCoord.Count); nCoord1++)
                {
                    if (nID == nCoord1)
                    {
                        for (int nEntry1 = 0; nEntry1 < this.m_frmOrg1.m_listGCoord[nCoord1].Count; nEntry1++)
                        {
                            listCoordText1.Add(this.m_frmOrg1.DoubleTransferToString(BitConverter.ToDouble(this.m_frmOrg1.m_listGCoord[nCoord1][nEntry1], 4), GlobalParam.DecPoint));
                        }
                        bFound1 = true;
                    }
                }
                for (int nCoord2 = 0; !bFound2 && (nCoord2 < this.m_frmOrg2.m_listGCoord.Count); nCoord2++)
                {
                    if (nID == nCoord2)
                    {
                        for (int nEntry2 = 0; !bFound2 && (nEntry2 < this.m_frmOrg2.m_listGCoord[nCoord2].Count); nEntry2++)
                        {
                            listCoordText2.Add(this.m_frmOrg2.DoubleTransferToString(BitConverter.ToDouble(this.m_frmOrg2.m_listGCoord[nCoord2][nEntry2], 4), GlobalParam.DecPoint));
                        }
                        bFound2 = true;
                    }
                }
                // The set index exists in only one view's coordinate list, so it is marked
                // different on both sides.
                if (bFound1 != bFound2)
                {
                    if (this.m_frmOrg1.m_listGCoordDiff.IndexOf((uint) nID) == -1)
                    {
                        this.m_frmOrg1.m_listGCoordDiff.Add((uint) nID);
                    }
                    if (this.m_frmOrg2.m_listGCoordDiff.IndexOf((uint) nID) == -1)
                    {
                        this.m_frmOrg2.m_listGCoordDiff.Add((uint) nID);
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return false;
                }
                if (bFound1 && bFound2)
                {
                    bMatch = true;
                    // Stops at the first entry whose text differs, using an ordinal-insensitive
                    // culture compare from string.Compare.
                    for (int nEntry = 0; bMatch && (nEntry < listCoordText1.Count); nEntry++)
                    {
                        if (string.Compare(listCoordText1[nEntry], listCoordText2[nEntry]) != 0)
                        {
                            bMatch = false;
                            break;
                        }
                    }
                    if (!bMatch)
                    {
                        if (this.m_frmOrg1.m_listGCoordDiff.IndexOf((uint) nID) == -1)
                        {
                            this.m_frmOrg1.m_listGCoordDiff.Add((uint) nID);
                        }
                        if (this.m_frmOrg2.m_listGCoordDiff.IndexOf((uint) nID) == -1)
                        {
                            this.m_frmOrg2.m_listGCoordDiff.Add((uint) nID);
                        }
                        this.m_frmOrg1.RedrawItems(false);
                        this.m_frmOrg2.RedrawItems(false);
                        return false;
                    }
                    // All entries match, so the ID's mark is cleared on both views.
                    if (this.m_frmOrg1.m_listGCoordDiff.IndexOf((uint) nID) != -1)
                    {
                        this.m_frmOrg1.m_listGCoordDiff.RemoveAt(this.m_frmOrg1.m_listGCoordDiff.IndexOf((uint) nID));
                    }
                    if (this.m_frmOrg2.m_listGCoordDiff.IndexOf((uint) nID) != -1)
                    {
                        this.m_frmOrg2.m_listGCoordDiff.RemoveAt(this.m_frmOrg2.m_listGCoordDiff.IndexOf((uint) nID));
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return true;
                }
            }
            else
            {
                // The axis layouts differ, so the coordinate set is marked different without
                // comparing any values.
                if (this.m_frmOrg1.m_listGCoordDiff.IndexOf((uint) nID) == -1)
                {
                    this.m_frmOrg1.m_listGCoordDiff.Add((uint) nID);
                }
                if (this.m_frmOrg2.m_listGCoordDiff.IndexOf((uint) nID) == -1)
                {
                    this.m_frmOrg2.m_listGCoordDiff.Add((uint) nID);
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares one hold variable by scanning each side's key/value pairs in full, so if a key
        /// appeared twice the last pair would win. The int key is compared with the uint ID after
        /// both are widened to long, so a negative key never matches. Values are compared as exact
        /// doubles. Returns false when the ID is marked different.
        /// </summary>
        public bool CompareHoldVarID(uint nID)
        {
            double fValue1 = 0.0;
            bool bFound1 = false;
            double fValue2 = 0.0;
            bool bFound2 = false;
            foreach (KeyValuePair<int, double> pair1 in this.m_frmOrg1.m_HoldVarList)
            {
                if (pair1.Key == nID)
                {
                    fValue1 = pair1.Value;
                    bFound1 = true;
                }
            }
            foreach (KeyValuePair<int, double> pair2 in this.m_frmOrg2.m_HoldVarList)
            {
                if (pair2.Key == nID)
                {
                    fValue2 = pair2.Value;
                    bFound2 = true;
                }
            }
            // Present in only one view, so it is marked on both sides.
            if (bFound1 != bFound2)
            {
                if (this.m_frmOrg1.m_listHoldVarDiff.IndexOf(nID) == -1)
                {
                    this.m_frmOrg1.m_listHoldVarDiff.Add(nID);
                }
                if (this.m_frmOrg2.m_listHoldVarDiff.IndexOf(nID) == -1)
                {
                    this.m_frmOrg2.m_listHoldVarDiff.Add(nID);
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return false;
            }
            if (bFound1 && bFound2)
            {
                if (fValue1 != fValue2)
                {
                    if (this.m_frmOrg1.m_listHoldVarDiff.IndexOf(nID) == -1)
                    {
                        this.m_frmOrg1.m_listHoldVarDiff.Add(nID);
                    }
                    if (this.m_frmOrg2.m_listHoldVarDiff.IndexOf(nID) == -1)
                    {
                        this.m_frmOrg2.m_listHoldVarDiff.Add(nID);
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return false;
                }
                // The values match, so the mark is removed from both views' hold variable diff
                // lists.
                if (this.m_frmOrg1.m_listHoldVarDiff.IndexOf(nID) != -1)
                {
                    this.m_frmOrg1.m_listHoldVarDiff.RemoveAt(this.m_frmOrg1.m_listHoldVarDiff.IndexOf(nID));
                }
                if (this.m_frmOrg2.m_listHoldVarDiff.IndexOf(nID) != -1)
                {
                    this.m_frmOrg2.m_listHoldVarDiff.RemoveAt(this.m_frmOrg2.m_listHoldVarDiff.IndexOf(nID));
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return true;
            }
            return true;
        }

        /// <summary>
        /// Same lookup, matching rule and return convention as CompareHoldVarID, applied to the
        /// extended variable pairs and their diff lists.
        /// </summary>
        public bool CompareExtendedVarID(uint nID)
        {
            double fValue1 = 0.0;
            bool bFound1 = false;
            double fValue2 = 0.0;
            bool bFound2 = false;
            foreach (KeyValuePair<int, double> pair1 in this.m_frmOrg1.m_ExtendedVarList)
            {
                if (pair1.Key == nID)
                {
                    fValue1 = pair1.Value;
                    bFound1 = true;
                }
            }
            foreach (KeyValuePair<int, double> pair2 in this.m_frmOrg2.m_ExtendedVarList)
            {
                if (pair2.Key == nID)
                {
                    fValue2 = pair2.Value;
                    bFound2 = true;
                }
            }
            if (bFound1 != bFound2)
            {
                if (this.m_frmOrg1.m_listExtendedVarDiff.IndexOf(nID) == -1)
                {
                    this.m_frmOrg1.m_listExtendedVarDiff.Add(nID);
                }
                if (this.m_frmOrg2.m_listExtendedVarDiff.IndexOf(nID) == -1)
                {
                    this.m_frmOrg2.m_listExtendedVarDiff.Add(nID);
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return false;
            }
            if (bFound1 && bFound2)
            {
                if (fValue1 != fValue2)
                {
                    if (this.m_frmOrg1.m_listExtendedVarDiff.IndexOf(nID) == -1)
                    {
                        this.m_frmOrg1.m_listExtendedVarDiff.Add(nID);
                    }
                    if (this.m_frmOrg2.m_listExtendedVarDiff.IndexOf(nID) == -1)
                    {
                        this.m_frmOrg2.m_listExtendedVarDiff.Add(nID);
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return false;
                }
                if (this.m_frmOrg1.m_listExtendedVarDiff.IndexOf(nID) != -1)
                {
                    this.m_frmOrg1.m_listExtendedVarDiff.RemoveAt(this.m_frmOrg1.m_listExtendedVarDiff.IndexOf(nID));
                }
                if (this.m_frmOrg2.m_listExtendedVarDiff.IndexOf(nID) != -1)
                {
                    this.m_frmOrg2.m_listExtendedVarDiff.RemoveAt(this.m_frmOrg2.m_listExtendedVarDiff.IndexOf(nID));
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return true;
            }
            return true;
        }

        /// <summary>
        /// Same linear-scan comparison as the hold variables, but over 16-bit values keyed by int.
        /// Marks go to m_MLCHoldVar_D_Diff on both sides.
        /// </summary>
        public bool CompareMLCHoldVar_D_ID(uint nID)
        {
            ushort nValue1 = 0;
            bool bFound1 = false;
            ushort nValue2 = 0;
            bool bFound2 = false;
            foreach (KeyValuePair<int, ushort> pair1 in this.m_frmOrg1.m_MLCHoldVar_D)
            {
                if (pair1.Key == nID)
                {
                    nValue1 = pair1.Value;
                    bFound1 = true;
                }
            }
            foreach (KeyValuePair<int, ushort> pair2 in this.m_frmOrg2.m_MLCHoldVar_D)
            {
                if (pair2.Key == nID)
                {
                    nValue2 = pair2.Value;
                    bFound2 = true;
                }
            }
            if (bFound1 != bFound2)
            {
                if (this.m_frmOrg1.m_MLCHoldVar_D_Diff.IndexOf(nID) == -1)
                {
                    this.m_frmOrg1.m_MLCHoldVar_D_Diff.Add(nID);
                }
                if (this.m_frmOrg2.m_MLCHoldVar_D_Diff.IndexOf(nID) == -1)
                {
                    this.m_frmOrg2.m_MLCHoldVar_D_Diff.Add(nID);
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return false;
            }
            if (bFound1 && bFound2)
            {
                if (nValue1 != nValue2)
                {
                    if (this.m_frmOrg1.m_MLCHoldVar_D_Diff.IndexOf(nID) == -1)
                    {
                        this.m_frmOrg1.m_MLCHoldVar_D_Diff.Add(nID);
                    }
                    if (this.m_frmOrg2.m_MLCHoldVar_D_Diff.IndexOf(nID) == -1)
                    {
                        this.m_frmOrg2.m_MLCHoldVar_D_Diff.Add(nID);
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return false;
                }
                if (this.m_frmOrg1.m_MLCHoldVar_D_Diff.IndexOf(nID) != -1)
                {
                    this.m_frmOrg1.m_MLCHoldVar_D_Diff.RemoveAt(this.m_frmOrg1.m_MLCHoldVar_D_Diff.IndexOf(nID));
                }
                if (this.m_frmOrg2.m_MLCHoldVar_D_Diff.IndexOf(nID) != -1)
                {
                    this.m_frmOrg2.m_MLCHoldVar_D_Diff.RemoveAt(this.m_frmOrg2.m_MLCHoldVar_D_Diff.IndexOf(nID));
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return true;
            }
            return true;
        }

        /// <summary>
        /// Compares a single bit address. Each stored 16-bit word is first expanded into 16 entries
        /// keyed Key + bit. Example: key 0x200 with value 0x0005 gives 0x200 = 1, 0x201 = 0, 0x202
        /// = 1 and 0 for 0x203 through 0x20F. Dictionary.Add throws when two words' ranges overlap,
        /// so stored keys must be at least 16 apart.
        /// </summary>
        public bool CompareMLCHoldVar_M_ID(uint nID)
        {
            ushort nBit1 = 0;
            bool bFound1 = false;
            ushort nBit2 = 0;
            bool bFound2 = false;
            Dictionary<int, ushort> dictBits1 = new Dictionary<int, ushort>();
            Dictionary<int, ushort> dictBits2 = new Dictionary<int, ushort>();
            foreach (KeyValuePair<int, ushort> pairWord1 in this.m_frmOrg1.m_MLCHoldVar_M)
            {
                for (int j = 0; j < 0x10; j++)
                {
                    // Bit j of the word is shifted down and masked to give a 0 or 1 value.
                    dictBits1.Add(pairWord1.Key + j, (ushort) ((pairWord1.Value >> j) & 1));
                }
            }
            foreach (KeyValuePair<int, ushort> pairWord2 in this.m_frmOrg2.m_MLCHoldVar_M)
            {
                for (int k = 0; k < 0x10; k++)
                {
                    dictBits2.Add(pairWord2.Key + k, (ushort) ((pairWord2.Value >> k) & 1));
                }
            }
            foreach (KeyValuePair<int, ushort> pairBit1 in dictBits1)
            {
                if (pairBit1.Key == nID)
                {
                    nBit1 = pairBit1.Value;
                    bFound1 = true;
                }
            }
            foreach (KeyValuePair<int, ushort> pairBit2 in dictBits2)
            {
                if (pairBit2.Key == nID)
                {
                    nBit2 = pairBit2.Value;
                    bFound2 = true;
                }
            }
            // The address is covered by only one side's words, so both views mark it different.
            if (bFound1 != bFound2)
            {
                if (this.m_frmOrg1.m_MLCHoldVar_M_Diff.IndexOf(nID) == -1)
                {
                    this.m_frmOrg1.m_MLCHoldVar_M_Diff.Add(nID);
                }
                if (this.m_frmOrg2.m_MLCHoldVar_M_Diff.IndexOf(nID) == -1)
                {
                    this.m_frmOrg2.m_MLCHoldVar_M_Diff.Add(nID);
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return false;
            }
            if (bFound1 && bFound2)
            {
                // Both sides cover the address: the single bit values decide whether the mark is
                // added or cleared.
                if (nBit1 != nBit2)
                {
                    if (this.m_frmOrg1.m_MLCHoldVar_M_Diff.IndexOf(nID) == -1)
                    {
                        this.m_frmOrg1.m_MLCHoldVar_M_Diff.Add(nID);
                    }
                    if (this.m_frmOrg2.m_MLCHoldVar_M_Diff.IndexOf(nID) == -1)
                    {
                        this.m_frmOrg2.m_MLCHoldVar_M_Diff.Add(nID);
                    }
                    this.m_frmOrg1.RedrawItems(false);
                    this.m_frmOrg2.RedrawItems(false);
                    return false;
                }
                if (this.m_frmOrg1.m_MLCHoldVar_M_Diff.IndexOf(nID) != -1)
                {
                    this.m_frmOrg1.m_MLCHoldVar_M_Diff.RemoveAt(this.m_frmOrg1.m_MLCHoldVar_M_Diff.IndexOf(nID));
                }
                if (this.m_frmOrg2.m_MLCHoldVar_M_Diff.IndexOf(nID) != -1)
                {
                    this.m_frmOrg2.m_MLCHoldVar_M_Diff.RemoveAt(this.m_frmOrg2.m_MLCHoldVar_M_Diff.IndexOf(nID));
                }
                this.m_frmOrg1.RedrawItems(false);
                this.m_frmOrg2.RedrawItems(false);
                return true;
            }
            return true;
        }

        /// <summary>
        /// Compares one servo entry. It searches the left view's servo groups for the entry whose
        /// first two 16-bit fields combine (low | high &lt;&lt; 16) into nID. It then compares the
        /// first 8 bytes of that entry with the entry at the same group and position in the right
        /// view. Returns true when marked different, false when the mark is cleared, and true when
        /// the ID is not found.
        /// </summary>
        public bool CompareAServoID(uint nID)
        {
            if ((this.m_frmOrg1 != null) && (this.m_frmOrg2 != null))
            {
                for (int i = 0; i < this.m_frmOrg1.m_listServoInfo.Count; i++)
                {
                    for (int j = 0; j < this.m_frmOrg1.m_listServoInfo[i].Count; j++)
                    {
                        if (((int) nID) == (BitConverter.ToUInt16(this.m_frmOrg1.m_listServoInfo[i][j], 0) | (BitConverter.ToUInt16(this.m_frmOrg1.m_listServoInfo[i][j], 2) << 0x10)))
                        {
                            if (BitConverter.ToUInt64(this.m_frmOrg1.m_listServoInfo[i][j], 0) != BitConverter.ToUInt64(this.m_frmOrg2.m_listServoInfo[i][j], 0))
                            {
                                // Servo marks are kept per group: m_listServoDiff[i] belongs to
                                // the same group i that the entry was found in.
                                if (this.m_frmOrg1.m_listServoDiff[i].IndexOf(nID) == -1)
                                {
                                    this.m_frmOrg1.m_listServoDiff[i].Add(nID);
                                }
                                if (this.m_frmOrg2.m_listServoDiff[i].IndexOf(nID) == -1)
                                {
                                    this.m_frmOrg2.m_listServoDiff[i].Add(nID);
                                }
                                this.m_frmOrg1.RedrawItems(false);
                                this.m_frmOrg2.RedrawItems(false);
                                return true;
                            }
                            if (this.m_frmOrg1.m_listServoDiff[i].IndexOf(nID) != -1)
                            {
                                this.m_frmOrg1.m_listServoDiff[i].RemoveAt(this.m_frmOrg1.m_listServoDiff[i].IndexOf(nID));
                            }
                            if (this.m_frmOrg2.m_listServoDiff[i].IndexOf(nID) != -1)
                            {
                                this.m_frmOrg2.m_listServoDiff[i].RemoveAt(this.m_frmOrg2.m_listServoDiff[i].IndexOf(nID));
                            }
                            this.m_frmOrg1.RedrawItems(false);
                            this.m_frmOrg2.RedrawItems(false);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds all diff state for the two attached views. It clears the servo marks (nine
        /// groups) and m_listDiff, then walks the general parameters from each side. Next it
        /// matches servo entries in both directions, and finally calls the per-ID compare methods
        /// for each remaining category. The other categories' diff lists are not cleared; the
        /// per-ID calls add or remove each ID they visit. Returns true when the left view ends up
        /// with any general-parameter difference.
        /// </summary>
        public bool CompareAll()
        {
            if ((this.m_frmOrg1 != null) && (this.m_frmOrg2 != null))
            {
                int nAxis;
                // Indexes groups 0 to 8 directly, so each view must already hold at least nine
                // servo diff lists.
                for (nAxis = 0; nAxis < 9; nAxis++)
                {
                    this.m_frmOrg1.m_listServoDiff[nAxis].Clear();
                    this.m_frmOrg2.m_listServoDiff[nAxis].Clear();
                }
                this.m_frmOrg1.m_listDiff.Clear();
                this.m_frmOrg2.m_listDiff.Clear();
                int nPos = 0;
                ushort nParamID = 0;
                List<List<ushort>> listIDs2 = new List<List<ushort>>();
                List<List<ushort>> listIDs1 = new List<List<ushort>>();
                // Copies only the outer list. The inner ID lists are shared with the view and are
                // only searched, never changed.
                listIDs2.AddRange(this.m_frmOrg2.m_listAllDataIDs.GetRange(0, this.m_frmOrg2.m_listAllDataIDs.Count));
                // First pass, driven by the left view. Each ID is looked up in the same group
                // index of the right view; its position inside that group may differ. Example:
                // left group 0 [10, 11] against right group 0 [11, 10] compares the left value at
                // 0 with the right value at 1. An ID missing from that group, or a group index the
                // right view lacks, counts as a difference.
                for (int i = 0; i < this.m_frmOrg1.m_listAllDataIDs.Count; i++)
                {
                    for (int n = 0; n < this.m_frmOrg1.m_listAllDataIDs[i].Count; n++)
                    {
                        nParamID = this.m_frmOrg1.m_listAllDataIDs[i][n];
                        // ID 0x272e spans two value slots, so both slots are compared. The n++
                        // then skips the next list entry, which belongs to this ID's second slot.
                        if (nParamID == 0x272e)
                        {
                            if (this.m_frmOrg2.m_listAllDataIDs.Count > i)
                            {
                                nPos = listIDs2[i].IndexOf(nParamID);
                            }
                            else
                            {
                                nPos = -1;
                            }
                            if (nPos != -1)
                            {
                                // The position check comes first, so the short-circuit stops the
                                // indexing before it can run past the right view's values.
                                if (((nPos >= this.m_frmOrg2.m_listAllDataValues[i].Count) || (this.m_frmOrg1.m_listAllDataValues[i][n] != this.m_frmOrg2.m_listAllDataValues[i][nPos])) || (this.m_frmOrg1.m_listAllDataValues[i][n + 1] != this.m_frmOrg2.m_listAllDataValues[i][nPos + 1]))
                                {
                                    this.m_frmOrg1.m_listDiff.Add(nParamID);
                                    this.m_frmOrg2.m_listDiff.Add(nParamID);
                                }
                                n++;
                            }
                            else
                            {
                                this.m_frmOrg1.m_listDiff.Add(nParamID);
                                this.m_frmOrg2.m_listDiff.Add(nParamID);
                            }
                        }
                        else
                        {
                            if (this.m_frmOrg2.m_listAllDataIDs.Count > i)
                            {
                                nPos = listIDs2[i].IndexOf(nParamID);
                            }
                            else
                            {
                                nPos = -1;
                            }
                            if (nPos != -1)
                            {
                                if (this.m_frmOrg1.m_listAllDataValues[i][n] != this.m_frmOrg2.m_listAllDataValues[i][nPos])
                                {
                                    this.m_frmOrg1.m_listDiff.Add(nParamID);
                                    this.m_frmOrg2.m_listDiff.Add(nParamID);
                                }
                            }
                            else
                            {
                                this.m_frmOrg1.m_listDiff.Add(nParamID);
                                this.m_frmOrg2.m_listDiff.Add(nParamID);
                            }
                        }
                    }
                }
                // Second pass, mirroring the first from the right view's side. It catches IDs that
                // exist only on the right. IDs that differ on both sides are added again, which
                // the sorted-set rebuild below collapses.
                listIDs1.AddRange(this.m_frmOrg1.m_listAllDataIDs.GetRange(0, this.m_frmOrg1.m_listAllDataIDs.Count));
                for (int j = 0; j < this.m_frmOrg2.m_listAllDataIDs.Count; j++)
                {
                    for (int nItem = 0; nItem < this.m_frmOrg2.m_listAllDataIDs[j].Count; nItem++)
                    {
                        nParamID = this.m_frmOrg2.m_listAllDataIDs[j][nItem];
                        if (nParamID == 0x272e)
                        {
                            if (this.m_frmOrg1.m_listAllDataIDs.Count > j)
                            {
                                nPos = listIDs1[j].IndexOf(nParamID);
                            }
                            else
                            {
                                nPos = -1;
                            }
                            if (nPos != -1)
                            {
                                if (((nPos >= this.m_frmOrg1.m_listAllDataValues[j].Count) || (this.m_frmOrg2.m_listAllDataValues[j][nItem] != this.m_frmOrg1.m_listAllDataValues[j][nPos])) || (this.m_frmOrg2.m_listAllDataValues[j][nItem + 1] != this.m_frmOrg1.m_listAllDataValues[j][nPos + 1]))
                                {
                                    this.m_frmOrg1.m_listDiff.Add(nParamID);
                                    this.m_frmOrg2.m_listDiff.Add(nParamID);
                                }
                                nItem++;
                            }
                            else
                            {
                                this.m_frmOrg1.m_listDiff.Add(nParamID);
                                this.m_frmOrg2.m_listDiff.Add(nParamID);
                            }
                        }
                        else
                        {
                            if (this.m_frmOrg1.m_listAllDataIDs.Count > j)
                            {
                                nPos = listIDs1[j].IndexOf(nParamID);
                            }
                            else
                            {
                                nPos = -1;
                            }
                            if (nPos != -1)
                            {
                                if (this.m_frmOrg2.m_listAllDataValues[j][nItem] != this.m_frmOrg1.m_listAllDataValues[j][nPos])
                                {
                                    this.m_frmOrg1.m_listDiff.Add(nParamID);
                                    this.m_frmOrg2.m_listDiff.Add(nParamID);
                                }
                            }
                            else
                            {
                                this.m_frmOrg1.m_listDiff.Add(nParamID);
                                this.m_frmOrg2.m_listDiff.Add(nParamID);
                            }
                        }
                    }
                }
                // Both passes meet every ID that differs on both sides; each side keeps it once.
                this.m_frmOrg1.m_listDiff = new List<ushort>(new SortedSet<ushort>(this.m_frmOrg1.m_listDiff));
                // Rebuilding through SortedSet also leaves both diff lists sorted in ascending
                // order of ID.
                this.m_frmOrg2.m_listDiff = new List<ushort>(new SortedSet<ushort>(this.m_frmOrg2.m_listDiff));
                // A left servo entry is matched when the right view's group with the same index
                // holds an entry with identical first 8 bytes, at any position. An unmatched
                // entry's 32-bit ID (built from its first two 16-bit fields) is marked in group k
                // of both views.
                for (int k = 0; k < this.m_frmOrg1.m_listServoInfo.Count; k++)
                {
                    for (int nEntry1 = 0; nEntry1 < this.m_frmOrg1.m_listServoInfo[k].Count; nEntry1++)
                    {
                        bool bMatched = false;
                        for (int nGroup2 = 0; (nGroup2 < this.m_frmOrg2.m_listServoInfo.Count) && !bMatched; nGroup2++)
                        {
                            for (int nEntry2 = 0; (nEntry2 < this.m_frmOrg2.m_listServoInfo[nGroup2].Count) && !bMatched; nEntry2++)
                            {
                                if ((k == nGroup2) && (BitConverter.ToUInt64(this.m_frmOrg1.m_listServoInfo[k][nEntry1], 0) == BitConverter.ToUInt64(this.m_frmOrg2.m_listServoInfo[nGroup2][nEntry2], 0)))
                                {
                                    bMatched = true;
                                    // This break leaves only the inner loop; the !bMatched
                                    // conditions then end the outer loop.
                                    break;
                                }
                            }
                        }
                        if (!bMatched)
                        {
                            this.m_frmOrg1.m_listServoDiff[k].Add((uint) (BitConverter.ToUInt16(this.m_frmOrg1.m_listServoInfo[k][nEntry1], 0) | (BitConverter.ToUInt16(this.m_frmOrg1.m_listServoInfo[k][nEntry1], 2) << 0x10)));
                            this.m_frmOrg2.m_listServoDiff[k].Add((uint) (BitConverter.ToUInt16(this.m_frmOrg1.m_listServoInfo[k][nEntry1], 0) | (BitConverter.ToUInt16(this.m_frmOrg1.m_listServoInfo[k][nEntry1], 2) << 0x10)));
                        }
                    }
                }
                // Reverse pass, driven by the right view. An entry whose value changed fails to
                // match in both passes, so its ID is appended once by each pass; these servo lists
                // are not passed through a set.
                for (int m = 0; m < this.m_frmOrg2.m_listServoInfo.Count; m++)
                {
                    for (int nEntry2 = 0; nEntry2 < this.m_frmOrg2.m_listServoInfo[m].Count; nEntry2++)
                    {
                        bool bMatched = false;
                        for (int nGroup1 = 0; (nGroup1 < this.m_frmOrg1.m_listServoInfo.Count) && !bMatched; nGroup1++)
                        {
                            for (int nEntry1 = 0; (nEntry1 < this.m_frmOrg1.m_listServoInfo[nGroup1].Count) && !bMatched; nEntry1++)
                            {
                                if ((m == nGroup1) && (BitConverter.ToUInt64(this.m_frmOrg2.m_listServoInfo[m][nEntry2], 0) == BitConverter.ToUInt64(this.m_frmOrg1.m_listServoInfo[nGroup1][nEntry1], 0)))
                                {
                                    bMatched = true;
                                    break;
                                }
                            }
                        }
                        if (!bMatched)
                        {
                            this.m_frmOrg2.m_listServoDiff[m].Add((uint) (BitConverter.ToUInt16(this.m_frmOrg2.m_listServoInfo[m][nEntry2], 0) | (BitConverter.ToUInt16(this.m_frmOrg2.m_listServoInfo[m][nEntry2], 2) << 0x10)));
                            this.m_frmOrg1.m_listServoDiff[m].Add((uint) (BitConverter.ToUInt16(this.m_frmOrg2.m_listServoInfo[m][nEntry2], 0) | (BitConverter.ToUInt16(this.m_frmOrg2.m_listServoInfo[m][nEntry2], 2) << 0x10)));
                        }
                    }
                }
                // User variables and equipment variables are checked for IDs 0 to 63 (0x40 IDs
                // each), whatever the lists hold.
                for (ushort nUserVarID = 0; nUserVarID < 0x40; nUserVarID = (ushort) (nUserVarID + 1))
                {
                    this.CompareAnUserVarID(nUserVarID);
                }
                for (ushort nEquipVarID = 0; nEquipVarID < 0x40; nEquipVarID = (ushort) (nEquipVarID + 1))
                {
                    this.CompareEquipVarID(nEquipVarID);
                }
                if ((this.m_frmOrg1.m_listLatheCutterOffset.Count > 0) || (this.m_frmOrg2.m_listLatheCutterOffset.Count > 0))
                {
                    int count = 0;
                    int nCount2 = 0;
                    for (int nList1 = 0; nList1 < this.m_frmOrg1.m_listLatheCutterOffset.Count; nList1++)
                    {
                        // count becomes the longest offset list on the first side. nCount2 is taken
                        // from the second side's lists.
                        count = (this.m_frmOrg1.m_listLatheCutterOffset[nList1].Count > count) ? this.m_frmOrg1.m_listLatheCutterOffset[nList1].Count : count;
                    }
                    for (int nList2 = 0; nList2 < this.m_frmOrg2.m_listLatheCutterOffset.Count; nList2++)
                    {
                        nCount2 = (this.m_frmOrg2.m_listLatheCutterOffset[nList2].Count > nCount2) ? this.m_frmOrg2.m_listLatheCutterOffset[nList2].Count : nCount2;
                    }
                    if ((count > 0) || (nCount2 > 0))
                    {
                        // The left view's longest offset list decides how many IDs are checked;
                        // the right view's is used only when the left has none. Example: 8 on the
                        // left and 10 on the right check IDs 0 to 7.
                        int nOffsetCount = (count > 0) ? count : nCount2;
                        for (ushort nOffsetID = 0; nOffsetID < nOffsetCount; nOffsetID = (ushort) (nOffsetID + 1))
                        {
                            this.CompareLatheCutterOffsetID(nOffsetID);
                        }
                    }
                }
                if ((this.m_frmOrg1.m_listCutterInfo.Count > 0) || (this.m_frmOrg2.m_listCutterInfo.Count > 0))
                {
                    // The number of cutters is taken from the first list of each side, which holds
                    // one entry per cutter. The left count is preferred when it is non-zero.
                    int nCutterCount1 = (this.m_frmOrg1.m_listCutterInfo.Count == 0) ? 0 : this.m_frmOrg1.m_listCutterInfo[0].Count;
                    int nCutterCount2 = (this.m_frmOrg2.m_listCutterInfo.Count == 0) ? 0 : this.m_frmOrg2.m_listCutterInfo[0].Count;
                    if ((nCutterCount1 > 0) || (nCutterCount2 > 0))
                    {
                        int nCutterCount = (nCutterCount1 > 0) ? nCutterCount1 : nCutterCount2;
                        for (ushort nCutterID = 0; nCutterID < nCutterCount; nCutterID = (ushort) (nCutterID + 1))
                        {
                            this.CompareCutterInfoID(nCutterID);
                        }
                    }
                }
                if ((this.m_frmOrg1.m_listGCoord.Count > 0) || (this.m_frmOrg2.m_listGCoord.Count > 0))
                {
                    // Coordinate sets are checked up to the left view's count, or the right view's
                    // when the left has none.
                    int nCoordCount = (this.m_frmOrg1.m_listGCoord.Count > 0) ? this.m_frmOrg1.m_listGCoord.Count : this.m_frmOrg2.m_listGCoord.Count;
                    for (ushort nCoordID = 0; nCoordID < nCoordCount; nCoordID = (ushort) (nCoordID + 1))
                    {
                        this.CompareGCoordID(nCoordID);
                    }
                }
                // Hold variable keys are taken from the left view when it has any; otherwise from
                // the right view. When the left view is non-empty, a key that exists only on the
                // right is not visited. The extended variables below follow the same rule.
                if (this.m_frmOrg1.m_HoldVarList.Count > 0)
                {
                    foreach (KeyValuePair<int, double> pairHold1 in this.m_frmOrg1.m_HoldVarList)
                    {
                        this.CompareHoldVarID((uint) pairHold1.Key);
                    }
                }
                else if (this.m_frmOrg2.m_HoldVarList.Count > 0)
                {
                    foreach (KeyValuePair<int, double> pairHold2 in this.m_frmOrg2.m_HoldVarList)
                    {
                        this.CompareHoldVarID((uint) pairHold2.Key);
                    }
                }
                if (this.m_frmOrg1.m_ExtendedVarList.Count > 0)
                {
                    foreach (KeyValuePair<int, double> pairExt1 in this.m_frmOrg1.m_ExtendedVarList)
                    {
                        this.CompareExtendedVarID((uint) pairExt1.Key);
                    }
                }
                else if (this.m_frmOrg2.m_ExtendedVarList.Count > 0)
                {
                    foreach (KeyValuePair<int, double> pairExt2 in this.m_frmOrg2.m_ExtendedVarList)
                    {
                        this.CompareExtendedVarID((uint) pairExt2.Key);
                    }
                }
                // Word and bit variables are checked over the fixed range 0x200 to 0x3FF, which is
                // 512 IDs each.
                for (int nDVarID = 0x200; nDVarID < 0x400; nDVarID++)
                {
                    this.CompareMLCHoldVar_D_ID((uint) nDVarID);
                }
                for (int nMVarID = 0x200; nMVarID < 0x400; nMVarID++)
                {
                    this.CompareMLCHoldVar_M_ID((uint) nMVarID);
                }
            }
            // The result reflects only the left view's general-parameter diff list. Marks in the
            // other categories do not affect it.
            if ((this.m_frmOrg1 == null) || (this.m_frmOrg1.m_listDiff.Count == 0))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks each live view to jump to the ID. The bitwise |= still calls the second view even
        /// when the first has already found it, and the result is true if either view found the ID.
        /// </summary>
        public bool GotoID(ushort nID, int nbitOrder)
        {
            bool bFound = false;
            if ((this.m_frmOrg1 != null) && !this.m_frmOrg1.IsDisposed)
            {
                bFound = this.m_frmOrg1.GotoID(nID, nbitOrder);
            }
            if ((this.m_frmOrg2 != null) && !this.m_frmOrg2.IsDisposed)
            {
                bFound |= this.m_frmOrg2.GotoID(nID, nbitOrder);
            }
            return bFound;
        }

        /// <summary>
        /// Re-applies the shared font to this form and its direct children, then has each live view
        /// refresh its own fonts.
        /// </summary>
        public void InitializeFont()
        {
            this.Font = GlobalParam.font;
            foreach (Control control in this.Controls)
            {
                control.Font = this.Font;
            }
            if ((this.m_frmOrg1 != null) && !this.m_frmOrg1.IsDisposed)
            {
                this.m_frmOrg1.InitializeFont();
            }
            if ((this.m_frmOrg2 != null) && !this.m_frmOrg2.IsDisposed)
            {
                this.m_frmOrg2.InitializeFont();
            }
        }

        /// <summary>
        /// Switches each live view's difference-only filter, then redraws it so the filtered rows
        /// take effect immediately.
        /// </summary>
        public void EnableDiffOnly(bool bEnable)
        {
            if ((this.m_frmOrg1 != null) && !this.m_frmOrg1.IsDisposed)
            {
                this.m_frmOrg1.EnableDiffOnly(bEnable);
                this.m_frmOrg1.RedrawItems(false);
            }
            if ((this.m_frmOrg2 != null) && !this.m_frmOrg2.IsDisposed)
            {
                this.m_frmOrg2.EnableDiffOnly(bEnable);
                this.m_frmOrg2.RedrawItems(false);
            }
        }

        /// <summary>
        /// When either view has unsaved changes, asks Yes/No/Cancel using the localized text under
        /// key "80". Cancel keeps the form open. Yes saves both views and lets the close proceed.
        /// No, or having nothing to save, hides the form and detaches it from its parent before it
        /// closes.
        /// </summary>
        private void FormCompare_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.FormChanged())
            {
                DialogResult result = MessageBox.Show(this, CLangGlobal.m_dictLanguage["80"], "Notify", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else if (result == DialogResult.Yes)
                {
                    this.SaveToNCP();
                }
                else
                {
                    this.Hide();
                    this.Parent = null;
                }
            }
            else
            {
                this.Hide();
                this.Parent = null;
            }
        }
    }
}
