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
    /// Compares two parameter sets side by side. Each side keeps its own diff lists, and both sides
    /// are always marked together so the two panes highlight the same entries.
    /// </summary>
    public class FormCompare : Form
    {
        private IContainer components;
        private SplitContainer splitContainer1;
        public FormOrg m_frmOrg1;
        public FormOrg m_frmOrg2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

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

        public FormCompare()
        {
            this.InitializeComponent();
        }

        private void FormCompare_Load(object sender, EventArgs e)
        {
            this.Font = GlobalParam.font;
            foreach (Control control in this.Controls)
            {
                control.Font = this.Font;
            }
            // The splitter is moved to the middle of the actual width. For example, a client width
            // of 1280 puts it at 640.
            this.splitContainer1.SplitterDistance = base.ClientSize.Width / 2;
            this.InitializeFont();
        }

        /// <summary>
        /// True only when both sides exist and at least one has unsaved changes.
        /// </summary>
        public bool FormChanged()
        {
            return ((((this.m_frmOrg1 != null) && (this.m_frmOrg2 != null)) && (this.m_frmOrg1.m_bChanged || this.m_frmOrg2.m_bChanged)) || false);
        }

        /// <summary>
        /// Both sides are loaded with the same parameter definitions and groups.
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
        /// Embeds the two parameter windows side by side and routes their per-ID compare and
        /// view-sync requests back to this form. CompareAll runs before Show so the first paint
        /// already has its highlights.
        /// </summary>
        public void SetForms(FormOrg frmOrg1, FormOrg frmOrg2)
        {
            // The title is rebuilt as "[first][second]" from whichever sides are valid.
            this.Text = "";
            if ((frmOrg1 != null) && !frmOrg1.IsDisposed)
            {
                this.m_frmOrg1 = frmOrg1;
                frmOrg1.Parent = this.splitContainer1.Panel1;
                frmOrg1.Dock = DockStyle.Fill;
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
                // These callbacks let a tab change, a jump to an ID or a scroll on either side be
                // mirrored on the other.
                frmOrg1.SyncViewCallback(new SyncViewCallback(this.SyncViewGroup));
                frmOrg1.SyncViewIDCallback(new SyncViewIDCallback(this.SyncViewID));
                frmOrg1.SyncViewScrollCallback(new SyncViewScrollCallback(this.SyncViewScroll));
                this.Text = this.Text + "[" + frmOrg1.Text + "]";
            }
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
        /// Writes both sides, one worksheet per tab, into a single XML spreadsheet with the two
        /// sides' columns side by side.
        /// </summary>
        public void SaveToXLS(string strName)
        {
            int num3;
            StreamWriter writer = null;
            try
            {
                writer = new StreamWriter(strName, false, Encoding.UTF8);
                // The header setting must open the Workbook element and define the sStr style,
                // because this method writes only the worksheets and the closing tag.
                writer.Write(ParamEditor.Properties.Settings.Default.ExcelHeader);
                // The tab control is disabled while each tab is switched in turn, so the user
                // cannot change tabs during the export.
                this.m_frmOrg1.GetTabControl().Enabled = false;
                for (int i = 0; i < this.m_frmOrg1.GetTabControl().TabPages.Count; i++)
                {
                    this.m_frmOrg1.SwitchTab(i);
                    if (this.m_frmOrg1.GetListView().Items.Count < this.m_frmOrg2.GetListView().Items.Count)
                    {
                        num3 = this.m_frmOrg2.GetListView().Items.Count;
                    }
                    else
                    {
                        num3 = this.m_frmOrg1.GetListView().Items.Count;
                    }
                    writer.Write("<Worksheet ss:Name=\"" + this.m_frmOrg1.GetTabControl().TabPages[i].Text + "\">");
                    // ExpandedRowCount must be at least the number of rows written. It is the
                    // longer list plus 3, for example 120 and 118 items give 123, which covers the
                    // two header rows. The column count is both sides' columns together.
                    writer.Write(string.Concat(new object[] { "<Table ss:ExpandedColumnCount=\"", this.m_frmOrg1.GetListView().Columns.Count + this.m_frmOrg2.GetListView().Columns.Count, "\" ss:ExpandedRowCount=\"", num3 + 3, "\" x:FullColumns=\"1\" x:FullRows=\"1\" ss:DefaultColumnWidth=\"40\" ss:DefaultRowHeight=\"12\">" }));
                    if (this.m_frmOrg1 != null)
                    {
                        writer.Write("<Row>");
                        if (this.m_frmOrg1.GetListView().Columns.Count > 0)
                        {
                            // Each side's title spans its own columns. MergeAcross counts the
                            // extra cells, so 4 columns give 3.
                            writer.Write(string.Concat(new object[] { "<Cell ss:MergeAcross=\"", this.m_frmOrg1.GetListView().Columns.Count - 1, "\" ss:StyleID=\"sStr\"><Data ss:Type=\"String\">", this.m_frmOrg1.Text, "</Data></Cell>\n" }));
                        }
                        if (this.m_frmOrg2.GetListView().Columns.Count > 0)
                        {
                            writer.Write(string.Concat(new object[] { "<Cell ss:MergeAcross=\"", this.m_frmOrg2.GetListView().Columns.Count - 1, "\" ss:StyleID=\"sStr\"><Data ss:Type=\"String\">", this.m_frmOrg2.Text, "</Data></Cell>\n" }));
                        }
                        writer.Write("</Row>");
                        writer.Write("<Row>");
                        for (int j = 0; j < this.m_frmOrg1.GetListView().Columns.Count; j++)
                        {
                            double num4;
                            // Text that parses as a double is written as a Number cell, and
                            // anything else as a String cell.
                            if (double.TryParse(this.m_frmOrg1.GetListView().Columns[j].Text, out num4))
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
                            double num5;
                            if (double.TryParse(this.m_frmOrg2.GetListView().Columns[k].Text, out num5))
                            {
                                writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"Number\">" + this.m_frmOrg2.GetListView().Columns[k].Text + "</Data></Cell>\n");
                            }
                            else
                            {
                                writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"String\">" + this.m_frmOrg2.GetListView().Columns[k].Text + "</Data></Cell>\n");
                            }
                        }
                        writer.Write("</Row>");
                        for (int m = 0; m < num3; m++)
                        {
                            writer.Write("<Row>");
                            int n;
                            for (n = 0; (m < this.m_frmOrg1.GetListView().Items.Count) && (n < this.m_frmOrg1.GetListView().Columns.Count) && (n < this.m_frmOrg1.GetListView().Items[m].SubItems.Count); n++)
                            {
                                double num7;
                                if (double.TryParse(this.m_frmOrg1.GetListView().Items[m].SubItems[n].Text, out num7))
                                {
                                    writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"Number\">" + this.m_frmOrg1.GetListView().Items[m].SubItems[n].Text + "</Data></Cell>\n");
                                }
                                else
                                {
                                    writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"String\">" + this.m_frmOrg1.GetListView().Items[m].SubItems[n].Text + "</Data></Cell>\n");
                                }
                            }
                            // The shorter side is padded with empty cells so the second side's
                            // columns stay in line. For example, with 100 and 110 rows, rows
                            // 100..109 get blank cells on the left.
                            while (n < this.m_frmOrg1.GetListView().Columns.Count)
                            {
                                writer.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"String\"></Data></Cell>\n");
                                n++;
                            }
                            for (n = 0; (m < this.m_frmOrg2.GetListView().Items.Count) && (n < this.m_frmOrg2.GetListView().Columns.Count) && (n < this.m_frmOrg2.GetListView().Items[m].SubItems.Count); n++)
                            {
                                double num8;
                                if (double.TryParse(this.m_frmOrg2.GetListView().Items[m].SubItems[n].Text, out num8))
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
                writer.Write("</Workbook>");
            }
            catch (Exception exception)
            {
                // A failure is shown to the user and the export stops. The finally block still
                // closes the file.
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
        /// Each side is saved using its own window text as the argument.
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
        /// Both sides switch to the same group, whichever side started it.
        /// </summary>
        public void SyncViewGroup(FormOrg frmOrg, int nGroup)
        {
            this.m_frmOrg1.SwitchTab(nGroup);
            this.m_frmOrg2.SwitchTab(nGroup);
        }

        /// <summary>
        /// Both sides jump to the ID, then the second side's scroll position is aligned with the
        /// first.
        /// </summary>
        public void SyncViewID(ushort nID, int nbitOrder)
        {
            this.m_frmOrg1.GotoID(nID, nbitOrder);
            this.m_frmOrg2.GotoID(nID, nbitOrder);
            // Rows are aligned by index only when both lists are non-empty and have the same
            // length. With unequal lengths, an index from one side could point past the end of the
            // other.
            if (((this.m_frmOrg1.GetListView().Items.Count > 0) && (this.m_frmOrg2.GetListView().Items.Count > 0)) && (this.m_frmOrg1.GetListView().Items.Count == this.m_frmOrg2.GetListView().Items.Count))
            {
                // The view first jumps to the last item, so the next assignment scrolls back up
                // onto the target row. Every sync path keeps this two-step order.
                this.m_frmOrg2.GetListView().TopItem = this.m_frmOrg2.GetListView().Items[this.m_frmOrg2.GetListView().Items.Count - 1];
                this.m_frmOrg2.GetListView().TopItem = this.m_frmOrg2.GetListView().Items[this.m_frmOrg1.GetListView().TopItem.Index];
            }
        }

        /// <summary>
        /// frmOrg is the side that scrolled. Only the other side is moved.
        /// </summary>
        public void SyncViewScroll(FormOrg frmOrg, int iItemOffset)
        {
            if (((this.m_frmOrg1.GetListView().Items.Count > 0) && (this.m_frmOrg2.GetListView().Items.Count > 0)) && (this.m_frmOrg1.GetListView().Items.Count == this.m_frmOrg2.GetListView().Items.Count))
            {
                // An offset of 0 copies the scrolled side's current top row to the other side. A
                // non-zero offset is added to that top row before copying.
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
                    // The target row is the scrolled side's top row plus the offset. For example,
                    // top 40 with offset -3 gives 37. The bounds check uses the second side's
                    // count, which equals the first side's because of the outer condition.
                    int index = frmOrg.GetListView().TopItem.Index + iItemOffset;
                    if ((index >= 0) && (index < this.m_frmOrg2.GetListView().Items.Count))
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

        public bool CompareAnID(ushort nID)
        {
            // With either side missing there is nothing to compare, so the method reports a
            // difference.
            if ((this.m_frmOrg1 == null) || (this.m_frmOrg2 == null))
            {
                return true;
            }
            int num = -1;
            int num2 = -1;
            int num3 = 0;
            int num4 = 0;
            // nID must sit at the same position within its group on both sides to count as
            // matched. The group index itself may differ. When the ID is missing on either side,
            // num stays -1 and the ID is marked as different.
            for (num3 = 0; num3 < this.m_frmOrg1.m_listAllDataIDs.Count; num3++)
            {
                num = this.m_frmOrg1.m_listAllDataIDs[num3].IndexOf(nID);
                if (num != -1)
                {
                    break;
                }
            }
            for (num4 = 0; (num4 < this.m_frmOrg2.m_listAllDataIDs.Count) && (num2 == -1); num4++)
            {
                num2 = this.m_frmOrg2.m_listAllDataIDs[num4].IndexOf(nID);
                if (num2 != -1)
                {
                    break;
                }
            }
            if ((num != -1) && (num == num2))
            {
                // For ID 0x272e the slot after the matched one is compared too, because that ID's
                // value spans two slots. Any other ID compares one slot only.
                if ((nID == 0x272e) && ((this.m_frmOrg1.m_listAllDataValues[num3][num] != this.m_frmOrg2.m_listAllDataValues[num4][num2]) || (this.m_frmOrg1.m_listAllDataValues[num3][num + 1] != this.m_frmOrg2.m_listAllDataValues[num4][num2 + 1])))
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
                if (this.m_frmOrg1.m_listAllDataValues[num3][num] != this.m_frmOrg2.m_listAllDataValues[num4][num2])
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
                // When the values match, the ID is removed from both diff lists, so an edit that
                // restores a value clears its highlight.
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
            // Reached when the ID is missing on one side or sits at different positions, and
            // treated as a difference.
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
        /// Returns false when the entry differs and true otherwise. This is the reverse of
        /// CompareAnID.
        /// </summary>
        public bool CompareAnUserVarID(ushort nID)
        {
            int num = 0;
            int num2 = 0;
            bool flag = false;
            int num3 = 0;
            int num4 = 0;
            bool flag2 = false;
            int index = 0;
            // The user variable lists come in pairs. The even list supplies a 16-bit value and the
            // following odd list a 32-bit value, both read at byte offset 4 of the entry at
            // position nID. The search stops at the first pair long enough to hold that position.
            while (!flag && (index < this.m_frmOrg1.m_listUserVar.Count))
            {
                int num6 = 0;
                while (!flag && (num6 < this.m_frmOrg1.m_listUserVar[index].Count))
                {
                    if (nID == num6)
                    {
                        num = BitConverter.ToUInt16(this.m_frmOrg1.m_listUserVar[index][num6], 4);
                        num2 = BitConverter.ToInt32(this.m_frmOrg1.m_listUserVar[index + 1][num6], 4);
                        flag = true;
                    }
                    num6++;
                }
                index += 2;
            }
            index = 0;
            while (!flag2 && (index < this.m_frmOrg2.m_listUserVar.Count))
            {
                int num7 = 0;
                while (!flag2 && (num7 < this.m_frmOrg2.m_listUserVar[index].Count))
                {
                    if (nID == num7)
                    {
                        num3 = BitConverter.ToUInt16(this.m_frmOrg2.m_listUserVar[index][num7], 4);
                        num4 = BitConverter.ToInt32(this.m_frmOrg2.m_listUserVar[index + 1][num7], 4);
                        flag2 = true;
                    }
                    num7++;
                }
                index += 2;
            }
            // 0xffff (65535) is normalised to 0 on both sides before comparing, so a stored 65535
            // and a stored 0 count as equal. The 32-bit value gets the same treatment, but only
            // when it is exactly 65535.
            if (num3 == 0xffff)
            {
                num3 = 0;
            }
            if (num == 0xffff)
            {
                num = 0;
            }
            if (num4 == 0xffff)
            {
                num4 = 0;
            }
            if (num2 == 0xffff)
            {
                num2 = 0;
            }
            // If the ID exists on only one side it is marked as different. If it exists on neither
            // side, the method returns true and the diff lists are left unchanged.
            if (flag != flag2)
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
            if (flag && flag2)
            {
                if ((num != num3) || (num2 != num4))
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
            return true;
        }

        public bool CompareEquipVarID(ushort nID)
        {
            int num = 0;
            int num2 = 0;
            bool flag = false;
            int num3 = 0;
            int num4 = 0;
            bool flag2 = false;
            int index = 0;
            // Equipment variables use the same paired layout as user variables: a 16-bit value at
            // offset 4 in the even list, and a 32-bit value at offset 4 in the odd list.
            while (!flag && (index < this.m_frmOrg1.m_listEquipVar.Count))
            {
                int num6 = 0;
                while (!flag && (num6 < this.m_frmOrg1.m_listEquipVar[index].Count))
                {
                    if (nID == num6)
                    {
                        num = BitConverter.ToUInt16(this.m_frmOrg1.m_listEquipVar[index][num6], 4);
                        num2 = BitConverter.ToInt32(this.m_frmOrg1.m_listEquipVar[index + 1][num6], 4);
                        flag = true;
                    }
                    num6++;
                }
                index += 2;
            }
            index = 0;
            while (!flag2 && (index < this.m_frmOrg2.m_listEquipVar.Count))
            {
                int num7 = 0;
                while (!flag2 && (num7 < this.m_frmOrg2.m_listEquipVar[index].Count))
                {
                    if (nID == num7)
                    {
                        num3 = BitConverter.ToUInt16(this.m_frmOrg2.m_listEquipVar[index][num7], 4);
                        num4 = BitConverter.ToInt32(this.m_frmOrg2.m_listEquipVar[index + 1][num7], 4);
                        flag2 = true;
                    }
                    num7++;
                }
                index += 2;
            }
            // Here too 65535 is folded to 0 before comparing, so those two values never register
            // as a difference.
            if (num3 == 0xffff)
            {
                num3 = 0;
            }
            if (num == 0xffff)
            {
                num = 0;
            }
            if (num4 == 0xffff)
            {
                num4 = 0;
            }
            if (num2 == 0xffff)
            {
                num2 = 0;
            }
            if (flag != flag2)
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
            if (flag && flag2)
            {
                if ((num != num3) || (num2 != num4))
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
        /// Returns false when the offsets at nID differ. Any exception while reading makes it
        /// return true.
        /// </summary>
        public bool CompareLatheCutterOffsetID(ushort nID)
        {
            // At most three offset lists are held per side. A side with more lists, or an nID past
            // a list's length, throws and ends in the catch below, which returns true without
            // touching the diff lists.
            object[] objArray = new object[3];
            object[] objArray2 = new object[3];
            bool flag = false;
            bool flag2 = false;
            try
            {
                for (int i = 0; i < this.m_frmOrg1.m_listLatheCutterOffset.Count; i++)
                {
                    if (this.m_frmOrg1.m_listLatheCutterOffset[i].Count > 0)
                    {
                        objArray[i] = BitConverter.ToSingle(this.m_frmOrg1.m_listLatheCutterOffset[i][nID], 4);
                    }
                    else
                    {
                        objArray[i] = null;
                    }
                    // The flag is set once a side has any offset list at all, so flag != flag2
                    // means exactly one side has none.
                    flag = true;
                }
                for (int j = 0; j < this.m_frmOrg2.m_listLatheCutterOffset.Count; j++)
                {
                    if (this.m_frmOrg2.m_listLatheCutterOffset[j].Count > 0)
                    {
                        objArray2[j] = BitConverter.ToSingle(this.m_frmOrg2.m_listLatheCutterOffset[j][nID], 4);
                    }
                    else
                    {
                        objArray2[j] = null;
                    }
                    flag2 = true;
                }
                if (flag != flag2)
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
                if (flag && flag2)
                {
                    bool flag3 = true;
                    for (int k = 0; k < 3; k++)
                    {
                        // A slot counts as equal when both sides lack it (an empty list gives
                        // null), and as different when only one side lacks it. Otherwise the two
                        // floats are compared exactly.
                        if ((objArray[k] == null) || (objArray2[k] == null))
                        {
                            if ((objArray[k] == null) && (objArray2[k] == null))
                            {
                                flag3 = true;
                            }
                            else
                            {
                                flag3 = false;
                                break;
                            }
                        }
                        else if ((float) objArray[k] != (float) objArray2[k])
                        {
                            flag3 = false;
                            break;
                        }
                    }
                    if (!flag3)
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
        /// Returns false when the entry differs, true when it matches or cannot be read. Any
        /// exception counts as "no difference".
        /// </summary>
        public bool CompareCutterInfoID(ushort nID)
        {
            float single = 0f;
            float num2 = 0f;
            float num3 = 0f;
            float num4 = 0f;
            uint num5 = 0;
            bool flag = false;
            float num6 = 0f;
            float num7 = 0f;
            float num8 = 0f;
            float num9 = 0f;
            uint num10 = 0;
            bool flag2 = false;
            try
            {
                // Cutter info comes in groups of five lists: four floats, then a 32-bit unsigned
                // value, each read at byte offset 4. Only the first group long enough to hold
                // position nID is used.
                for (int i = 0; !flag && (i < this.m_frmOrg1.m_listCutterInfo.Count); i += 5)
                {
                    for (int k = 0; !flag && (k < this.m_frmOrg1.m_listCutterInfo[i].Count); k++)
                    {
                        if (nID == k)
                        {
                            single = BitConverter.ToSingle(this.m_frmOrg1.m_listCutterInfo[i][k], 4);
                            num2 = BitConverter.ToSingle(this.m_frmOrg1.m_listCutterInfo[i + 1][k], 4);
                            num3 = BitConverter.ToSingle(this.m_frmOrg1.m_listCutterInfo[i + 2][k], 4);
                            num4 = BitConverter.ToSingle(this.m_frmOrg1.m_listCutterInfo[i + 3][k], 4);
                            num5 = BitConverter.ToUInt32(this.m_frmOrg1.m_listCutterInfo[i + 4][k], 4);
                            flag = true;
                        }
                    }
                }
                for (int j = 0; !flag2 && (j < this.m_frmOrg2.m_listCutterInfo.Count); j += 5)
                {
                    for (int m = 0; !flag2 && (m < this.m_frmOrg2.m_listCutterInfo[j].Count); m++)
                    {
                        if (nID == m)
                        {
                            num6 = BitConverter.ToSingle(this.m_frmOrg2.m_listCutterInfo[j][m], 4);
                            num7 = BitConverter.ToSingle(this.m_frmOrg2.m_listCutterInfo[j + 1][m], 4);
                            num8 = BitConverter.ToSingle(this.m_frmOrg2.m_listCutterInfo[j + 2][m], 4);
                            num9 = BitConverter.ToSingle(this.m_frmOrg2.m_listCutterInfo[j + 3][m], 4);
                            num10 = BitConverter.ToUInt32(this.m_frmOrg2.m_listCutterInfo[j + 4][m], 4);
                            flag2 = true;
                        }
                    }
                }
                if (flag != flag2)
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
                if (flag && flag2)
                {
                    // All five fields must be exactly equal. Float comparison is exact here, with
                    // no tolerance.
                    if ((((single != num6) || (num2 != num7)) || ((num3 != num8) || (num4 != num9))) || (num5 != num10))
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
        /// Returns false when the axis layout or any coordinate value at nID differs.
        /// </summary>
        public bool CompareGCoordID(ushort nID)
        {
            // The position of each letter in this string is the axis index that the third comma
            // field of a port record refers to.
            string str = "XYZABCUVW";
            ushort num = 0;
            ushort num2 = 0;
            ushort num3 = 0;
            char[] chArray = new char[9];
            char[] chArray2 = new char[9];
            bool flag = true;
            num = 0;
            for (int i = 0; i < str.Length; i++)
            {
                bool flag2 = false;
                for (int k = 0; k < this.m_frmOrg1.m_listPortInfo.Count; k++)
                {
                    if (flag2)
                    {
                        break;
                    }
                    char[] separator = new char[] { ',' };
                    string[] strArray2 = this.m_frmOrg1.m_listPortInfo[k].Split(separator);
                    // Only records with at least five comma fields are used, and their third field
                    // must parse as an integer or Convert.ToInt32 throws. Each side builds the
                    // ordered set of axes it has ports for. For example, axes 0, 1, 2 give "XYZ".
                    if ((strArray2.Length >= 5) && (Convert.ToInt32(strArray2[2]) == i))
                    {
                        flag2 = true;
                    }
                }
                if (flag2)
                {
                    chArray[num++] = str[i];
                }
            }
            num2 = num;
            num = 0;
            for (int j = 0; j < str.Length; j++)
            {
                bool flag3 = false;
                for (int m = 0; m < this.m_frmOrg2.m_listPortInfo.Count; m++)
                {
                    if (flag3)
                    {
                        break;
                    }
                    char[] chArray4 = new char[] { ',' };
                    string[] strArray3 = this.m_frmOrg2.m_listPortInfo[m].Split(chArray4);
                    if ((strArray3.Length >= 5) && (Convert.ToInt32(strArray3[2]) == j))
                    {
                        flag3 = true;
                    }
                }
                if (flag3)
                {
                    chArray2[num++] = str[j];
                }
            }
            num3 = num;
            // The two axis sets must match in both count and order, letter by letter. For example,
            // "XYZ" against "XYZA" fails on count. When they don't match, every coordinate ID is
            // marked as different, whatever its values.
            if (num2 == num3)
            {
                flag = true;
                for (int n = 0; n < num2; n++)
                {
                    if (chArray[n] != chArray2[n])
                    {
                        flag = false;
                        break;
                    }
                }
            }
            else
            {
                flag = false;
            }
            if (flag)
            {
                List<string> list = new List<string>();
                List<string> list2 = new List<string>();
                bool flag4 = false;
                bool flag5 = false;
                for (int num5 = 0; !flag4 && (num5 < this.m_frmOrg1.m_listGCoord.Count); num5++)
                {
                    if (nID == num5)
                    {
                        for (int num6 = 0; num6 < this.m_frmOrg1.m_listGCoord[num5].Count; num6++)
                        {
                            // Coordinates are doubles at byte offset 4, compared as text in the
                            // shared decimal format. Two values that format to the same text count
                            // as equal.
                            list.Add(this.m_frmOrg1.DoubleTransferToString(BitConverter.ToDouble(this.m_frmOrg1.m_listGCoord[num5][num6], 4), GlobalParam.DecPoint));
                        }
                        flag4 = true;
                    }
                }
                for (int num7 = 0; !flag5 && (num7 < this.m_frmOrg2.m_listGCoord.Count); num7++)
                {
                    if (nID == num7)
                    {
                        for (int num8 = 0; !flag5 && (num8 < this.m_frmOrg2.m_listGCoord[num7].Count); num8++)
                        {
                            list2.Add(this.m_frmOrg2.DoubleTransferToString(BitConverter.ToDouble(this.m_frmOrg2.m_listGCoord[num7][num8], 4), GlobalParam.DecPoint));
                        }
                        flag5 = true;
                    }
                }
                if (flag4 != flag5)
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
                if (flag4 && flag5)
                {
                    flag = true;
                    for (int num9 = 0; flag && (num9 < list.Count); num9++)
                    {
                        if (string.Compare(list[num9], list2[num9]) != 0)
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (!flag)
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
        /// Compares one hold variable by key. Missing on one side counts as different; equal values
        /// clear the ID from both diff lists.
        /// </summary>
        public bool CompareHoldVarID(uint nID)
        {
            double num = 0.0;
            bool flag = false;
            double num2 = 0.0;
            bool flag2 = false;
            foreach (KeyValuePair<int, double> pair in this.m_frmOrg1.m_HoldVarList)
            {
                // The key is an int and nID a uint, so they are compared as long values, and a
                // negative key never matches. The loop scans the whole list, so the last matching
                // key wins.
                if (pair.Key == nID)
                {
                    num = pair.Value;
                    flag = true;
                }
            }
            foreach (KeyValuePair<int, double> pair2 in this.m_frmOrg2.m_HoldVarList)
            {
                if (pair2.Key == nID)
                {
                    num2 = pair2.Value;
                    flag2 = true;
                }
            }
            if (flag != flag2)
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
            if (flag && flag2)
            {
                if (num != num2)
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
        /// Same rules as the hold variable compare, applied to the extended variable list and its
        /// diff lists.
        /// </summary>
        public bool CompareExtendedVarID(uint nID)
        {
            double num = 0.0;
            bool flag = false;
            double num2 = 0.0;
            bool flag2 = false;
            foreach (KeyValuePair<int, double> pair in this.m_frmOrg1.m_ExtendedVarList)
            {
                if (pair.Key == nID)
                {
                    num = pair.Value;
                    flag = true;
                }
            }
            foreach (KeyValuePair<int, double> pair2 in this.m_frmOrg2.m_ExtendedVarList)
            {
                if (pair2.Key == nID)
                {
                    num2 = pair2.Value;
                    flag2 = true;
                }
            }
            if (flag != flag2)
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
            if (flag && flag2)
            {
                if (num != num2)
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
        /// Compares one 16-bit D value by key. The first side's value is the last matching pair
        /// found.
        /// </summary>
        public bool CompareMLCHoldVar_D_ID(uint nID)
        {
            ushort num = 0;
            bool flag = false;
            ushort num2 = 0;
            bool flag2 = false;
            foreach (KeyValuePair<int, ushort> pair in this.m_frmOrg1.m_MLCHoldVar_D)
            {
                if (pair.Key == nID)
                {
                    num = pair.Value;
                    flag = true;
                }
            }
            foreach (KeyValuePair<int, ushort> pair2 in this.m_frmOrg2.m_MLCHoldVar_D)
            {
                if (pair2.Key == nID)
                {
                    num2 = pair2.Value;
                    flag2 = true;
                }
            }
            if (flag != flag2)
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
            if (flag && flag2)
            {
                if (num != num2)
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
        /// Compares one bit of the M area. nID addresses a single bit, not a 16-bit word.
        /// </summary>
        public bool CompareMLCHoldVar_M_ID(uint nID)
        {
            ushort num = 0;
            bool flag = false;
            ushort num2 = 0;
            bool flag2 = false;
            // Both bit dictionaries are rebuilt on every call, and CompareAll calls this method
            // 512 times.
            Dictionary<int, ushort> dictionary = new Dictionary<int, ushort>();
            Dictionary<int, ushort> dictionary2 = new Dictionary<int, ushort>();
            foreach (KeyValuePair<int, ushort> pair in this.m_frmOrg1.m_MLCHoldVar_M)
            {
                // Each 16-bit word is expanded into 16 single-bit entries keyed Key + bit. For
                // example, key 512 with value 0x0005 gives 512→1, 513→0, 514→1 and 515..527→0.
                // Dictionary.Add throws if two words' keys are fewer than 16 apart, so keys must
                // be spaced at least 16 apart.
                for (int j = 0; j < 0x10; j++)
                {
                    dictionary.Add(pair.Key + j, (ushort) ((pair.Value >> j) & 1));
                }
            }
            foreach (KeyValuePair<int, ushort> pair2 in this.m_frmOrg2.m_MLCHoldVar_M)
            {
                for (int k = 0; k < 0x10; k++)
                {
                    dictionary2.Add(pair2.Key + k, (ushort) ((pair2.Value >> k) & 1));
                }
            }
            foreach (KeyValuePair<int, ushort> pair3 in dictionary)
            {
                if (pair3.Key == nID)
                {
                    num = pair3.Value;
                    flag = true;
                }
            }
            foreach (KeyValuePair<int, ushort> pair4 in dictionary2)
            {
                if (pair4.Key == nID)
                {
                    num2 = pair4.Value;
                    flag2 = true;
                }
            }
            if (flag != flag2)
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
            if (flag && flag2)
            {
                if (num != num2)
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
        /// Finds the servo entry whose composed ID equals nID and updates both diff lists for that
        /// axis group only. If no entry has that ID, it returns true.
        /// </summary>
        public bool CompareAServoID(uint nID)
        {
            if ((this.m_frmOrg1 != null) && (this.m_frmOrg2 != null))
            {
                for (int i = 0; i < this.m_frmOrg1.m_listServoInfo.Count; i++)
                {
                    for (int j = 0; j < this.m_frmOrg1.m_listServoInfo[i].Count; j++)
                    {
                        // A servo entry's ID is bytes 0-1 as the low half and bytes 2-3 as the
                        // high half. For example, 0x0005 and 0x0001 give 0x00010005 (65541). The
                        // whole entry is then compared as its first 8 bytes.
                        if (((int) nID) == (BitConverter.ToUInt16(this.m_frmOrg1.m_listServoInfo[i][j], 0) | (BitConverter.ToUInt16(this.m_frmOrg1.m_listServoInfo[i][j], 2) << 0x10)))
                        {
                            // The second side is read at the same [i][j] position as the first, so
                            // both servo lists must have the same shape here. Unlike the variable
                            // compares, this method returns true when the entry differs.
                            if (BitConverter.ToUInt64(this.m_frmOrg1.m_listServoInfo[i][j], 0) != BitConverter.ToUInt64(this.m_frmOrg2.m_listServoInfo[i][j], 0))
                            {
                                this.m_frmOrg1.m_listServoDiff[i].Add(nID);
                                this.m_frmOrg2.m_listServoDiff[i].Add(nID);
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
        /// Rebuilds all diff lists from scratch for the two current sides. It does nothing when
        /// either side is missing.
        /// </summary>
        public bool CompareAll()
        {
            if ((this.m_frmOrg1 != null) && (this.m_frmOrg2 != null))
            {
                int num;
                for (num = 0; num < 9; num++)
                {
                    // Servo diff lists are cleared for 9 axis slots, so each side must hold at
                    // least 9 of them.
                    this.m_frmOrg1.m_listServoDiff[num].Clear();
                    this.m_frmOrg2.m_listServoDiff[num].Clear();
                }
                // Only the general and servo diff lists are cleared here. The per-ID compares
                // below clear or set their own lists one ID at a time.
                this.m_frmOrg1.m_listDiff.Clear();
                this.m_frmOrg2.m_listDiff.Clear();
                int num2 = 0;
                ushort num3 = 0;
                List<List<ushort>> list = new List<List<ushort>>();
                List<List<ushort>> list2 = new List<List<ushort>>();
                // GetRange copies only the outer list. The inner ID lists are the same objects as
                // the second side's, and they are only read here.
                list.AddRange(this.m_frmOrg2.m_listAllDataIDs.GetRange(0, this.m_frmOrg2.m_listAllDataIDs.Count));
                // Each first-side ID is looked up only within the group at the same index on the
                // second side. An ID missing there, or a group index the second side lacks, is
                // marked as different.
                for (int i = 0; i < this.m_frmOrg1.m_listAllDataIDs.Count; i++)
                {
                    for (int n = 0; n < this.m_frmOrg1.m_listAllDataIDs[i].Count; n++)
                    {
                        num3 = this.m_frmOrg1.m_listAllDataIDs[i][n];
                        // ID 0x272e (10030) is the one general parameter that takes two
                        // consecutive value slots. Both slots must match, and the inner index is
                        // advanced past the second slot so that slot is not read as a separate ID.
                        if (num3 == 0x272e)
                        {
                            if (this.m_frmOrg2.m_listAllDataIDs.Count > i)
                            {
                                num2 = list[i].IndexOf(num3);
                            }
                            else
                            {
                                num2 = -1;
                            }
                            if (num2 != -1)
                            {
                                // The position index is checked against the value list's length
                                // before values are read. Past the end counts as a difference.
                                if (((num2 >= this.m_frmOrg2.m_listAllDataValues[i].Count) || (this.m_frmOrg1.m_listAllDataValues[i][n] != this.m_frmOrg2.m_listAllDataValues[i][num2])) || (this.m_frmOrg1.m_listAllDataValues[i][n + 1] != this.m_frmOrg2.m_listAllDataValues[i][num2 + 1]))
                                {
                                    this.m_frmOrg1.m_listDiff.Add(num3);
                                    this.m_frmOrg2.m_listDiff.Add(num3);
                                }
                                // This skips the second value slot of 0x272e. It only happens when
                                // the other side also has the ID; otherwise the next slot is read
                                // as an ordinary entry.
                                n++;
                            }
                            else
                            {
                                this.m_frmOrg1.m_listDiff.Add(num3);
                                this.m_frmOrg2.m_listDiff.Add(num3);
                            }
                        }
                        else
                        {
                            if (this.m_frmOrg2.m_listAllDataIDs.Count > i)
                            {
                                num2 = list[i].IndexOf(num3);
                            }
                            else
                            {
                                num2 = -1;
                            }
                            if (num2 != -1)
                            {
                                if (this.m_frmOrg1.m_listAllDataValues[i][n] != this.m_frmOrg2.m_listAllDataValues[i][num2])
                                {
                                    this.m_frmOrg1.m_listDiff.Add(num3);
                                    this.m_frmOrg2.m_listDiff.Add(num3);
                                }
                            }
                            else
                            {
                                this.m_frmOrg1.m_listDiff.Add(num3);
                                this.m_frmOrg2.m_listDiff.Add(num3);
                            }
                        }
                    }
                }
                // This second pass repeats the check from the second side's point of view, so IDs
                // present only on the second side are also marked.
                list2.AddRange(this.m_frmOrg1.m_listAllDataIDs.GetRange(0, this.m_frmOrg1.m_listAllDataIDs.Count));
                for (int j = 0; j < this.m_frmOrg2.m_listAllDataIDs.Count; j++)
                {
                    for (int num5 = 0; num5 < this.m_frmOrg2.m_listAllDataIDs[j].Count; num5++)
                    {
                        num3 = this.m_frmOrg2.m_listAllDataIDs[j][num5];
                        if (num3 == 0x272e)
                        {
                            if (this.m_frmOrg1.m_listAllDataIDs.Count > j)
                            {
                                num2 = list2[j].IndexOf(num3);
                            }
                            else
                            {
                                num2 = -1;
                            }
                            if (num2 != -1)
                            {
                                if (((num2 >= this.m_frmOrg1.m_listAllDataValues[j].Count) || (this.m_frmOrg2.m_listAllDataValues[j][num5] != this.m_frmOrg1.m_listAllDataValues[j][num2])) || (this.m_frmOrg2.m_listAllDataValues[j][num5 + 1] != this.m_frmOrg1.m_listAllDataValues[j][num2 + 1]))
                                {
                                    this.m_frmOrg1.m_listDiff.Add(num3);
                                    this.m_frmOrg2.m_listDiff.Add(num3);
                                }
                                num5++;
                            }
                            else
                            {
                                this.m_frmOrg1.m_listDiff.Add(num3);
                                this.m_frmOrg2.m_listDiff.Add(num3);
                            }
                        }
                        else
                        {
                            if (this.m_frmOrg1.m_listAllDataIDs.Count > j)
                            {
                                num2 = list2[j].IndexOf(num3);
                            }
                            else
                            {
                                num2 = -1;
                            }
                            if (num2 != -1)
                            {
                                if (this.m_frmOrg2.m_listAllDataValues[j][num5] != this.m_frmOrg1.m_listAllDataValues[j][num2])
                                {
                                    this.m_frmOrg1.m_listDiff.Add(num3);
                                    this.m_frmOrg2.m_listDiff.Add(num3);
                                }
                            }
                            else
                            {
                                this.m_frmOrg1.m_listDiff.Add(num3);
                                this.m_frmOrg2.m_listDiff.Add(num3);
                            }
                        }
                    }
                }
                // Both passes meet every ID that differs on both sides; each side keeps it once.
                this.m_frmOrg1.m_listDiff = new List<ushort>(new SortedSet<ushort>(this.m_frmOrg1.m_listDiff));
                this.m_frmOrg2.m_listDiff = new List<ushort>(new SortedSet<ushort>(this.m_frmOrg2.m_listDiff));
                for (int k = 0; k < this.m_frmOrg1.m_listServoInfo.Count; k++)
                {
                    for (int num7 = 0; num7 < this.m_frmOrg1.m_listServoInfo[k].Count; num7++)
                    {
                        bool flag = false;
                        for (int num8 = 0; (num8 < this.m_frmOrg2.m_listServoInfo.Count) && !flag; num8++)
                        {
                            for (int num9 = 0; (num9 < this.m_frmOrg2.m_listServoInfo[num8].Count) && !flag; num9++)
                            {
                                // A servo entry counts as matched if any entry in the same axis
                                // group on the other side has identical first 8 bytes. Position
                                // inside the group doesn't matter, and groups with different
                                // indexes never match.
                                if ((k == num8) && (BitConverter.ToUInt64(this.m_frmOrg1.m_listServoInfo[k][num7], 0) == BitConverter.ToUInt64(this.m_frmOrg2.m_listServoInfo[num8][num9], 0)))
                                {
                                    flag = true;
                                    break;
                                }
                            }
                        }
                        if (!flag)
                        {
                            // The unmatched entry's 32-bit ID goes into both sides' diff lists, so
                            // both panes highlight it.
                            this.m_frmOrg1.m_listServoDiff[k].Add((uint) (BitConverter.ToUInt16(this.m_frmOrg1.m_listServoInfo[k][num7], 0) | (BitConverter.ToUInt16(this.m_frmOrg1.m_listServoInfo[k][num7], 2) << 0x10)));
                            this.m_frmOrg2.m_listServoDiff[k].Add((uint) (BitConverter.ToUInt16(this.m_frmOrg1.m_listServoInfo[k][num7], 0) | (BitConverter.ToUInt16(this.m_frmOrg1.m_listServoInfo[k][num7], 2) << 0x10)));
                        }
                    }
                }
                for (int m = 0; m < this.m_frmOrg2.m_listServoInfo.Count; m++)
                {
                    for (int num11 = 0; num11 < this.m_frmOrg2.m_listServoInfo[m].Count; num11++)
                    {
                        bool flag2 = false;
                        for (int num12 = 0; (num12 < this.m_frmOrg1.m_listServoInfo.Count) && !flag2; num12++)
                        {
                            for (int num13 = 0; (num13 < this.m_frmOrg1.m_listServoInfo[num12].Count) && !flag2; num13++)
                            {
                                if ((m == num12) && (BitConverter.ToUInt64(this.m_frmOrg2.m_listServoInfo[m][num11], 0) == BitConverter.ToUInt64(this.m_frmOrg1.m_listServoInfo[num12][num13], 0)))
                                {
                                    flag2 = true;
                                    break;
                                }
                            }
                        }
                        if (!flag2)
                        {
                            this.m_frmOrg2.m_listServoDiff[m].Add((uint) (BitConverter.ToUInt16(this.m_frmOrg2.m_listServoInfo[m][num11], 0) | (BitConverter.ToUInt16(this.m_frmOrg2.m_listServoInfo[m][num11], 2) << 0x10)));
                            this.m_frmOrg1.m_listServoDiff[m].Add((uint) (BitConverter.ToUInt16(this.m_frmOrg2.m_listServoInfo[m][num11], 0) | (BitConverter.ToUInt16(this.m_frmOrg2.m_listServoInfo[m][num11], 2) << 0x10)));
                        }
                    }
                }
                // User and equipment variables are compared for positions 0..63 (0x40 = 64).
                for (ushort num14 = 0; num14 < 0x40; num14 = (ushort) (num14 + 1))
                {
                    this.CompareAnUserVarID(num14);
                }
                for (ushort num15 = 0; num15 < 0x40; num15 = (ushort) (num15 + 1))
                {
                    this.CompareEquipVarID(num15);
                }
                if ((this.m_frmOrg1.m_listLatheCutterOffset.Count > 0) || (this.m_frmOrg2.m_listLatheCutterOffset.Count > 0))
                {
                    int count = 0;
                    int num17 = 0;
                    for (int num18 = 0; num18 < this.m_frmOrg1.m_listLatheCutterOffset.Count; num18++)
                    {
                        // count becomes the longest offset list on the first side. num17 is taken
                        // from the second side's lists.
                        count = (this.m_frmOrg1.m_listLatheCutterOffset[num18].Count > count) ? this.m_frmOrg1.m_listLatheCutterOffset[num18].Count : count;
                    }
                    for (int num19 = 0; num19 < this.m_frmOrg2.m_listLatheCutterOffset.Count; num19++)
                    {
                        num17 = (this.m_frmOrg2.m_listLatheCutterOffset[num19].Count > num17) ? this.m_frmOrg2.m_listLatheCutterOffset[num19].Count : num17;
                    }
                    if ((count > 0) || (num17 > 0))
                    {
                        // The first side's length is used when it has entries, and the second
                        // side's only when the first is empty.
                        int num20 = (count > 0) ? count : num17;
                        for (ushort num21 = 0; num21 < num20; num21 = (ushort) (num21 + 1))
                        {
                            this.CompareLatheCutterOffsetID(num21);
                        }
                    }
                }
                if ((this.m_frmOrg1.m_listCutterInfo.Count > 0) || (this.m_frmOrg2.m_listCutterInfo.Count > 0))
                {
                    // The number of cutter positions is taken from the first list of each side's
                    // first group of five.
                    int num22 = (this.m_frmOrg1.m_listCutterInfo.Count == 0) ? 0 : this.m_frmOrg1.m_listCutterInfo[0].Count;
                    int num23 = (this.m_frmOrg2.m_listCutterInfo.Count == 0) ? 0 : this.m_frmOrg2.m_listCutterInfo[0].Count;
                    if ((num22 > 0) || (num23 > 0))
                    {
                        int num24 = (num22 > 0) ? num22 : num23;
                        for (ushort num25 = 0; num25 < num24; num25 = (ushort) (num25 + 1))
                        {
                            this.CompareCutterInfoID(num25);
                        }
                    }
                }
                if ((this.m_frmOrg1.m_listGCoord.Count > 0) || (this.m_frmOrg2.m_listGCoord.Count > 0))
                {
                    // The coordinate ID range is the first side's count when it has any
                    // coordinates, otherwise the second side's.
                    int num26 = (this.m_frmOrg1.m_listGCoord.Count > 0) ? this.m_frmOrg1.m_listGCoord.Count : this.m_frmOrg2.m_listGCoord.Count;
                    for (ushort num27 = 0; num27 < num26; num27 = (ushort) (num27 + 1))
                    {
                        this.CompareGCoordID(num27);
                    }
                }
                // Keys come from the first side when it has any, and otherwise from the second. A
                // key found on only one side is still marked, because the per-ID compare checks
                // presence on both sides.
                if (this.m_frmOrg1.m_HoldVarList.Count > 0)
                {
                    foreach (KeyValuePair<int, double> pair in this.m_frmOrg1.m_HoldVarList)
                    {
                        this.CompareHoldVarID((uint) pair.Key);
                    }
                }
                else if (this.m_frmOrg2.m_HoldVarList.Count > 0)
                {
                    foreach (KeyValuePair<int, double> pair2 in this.m_frmOrg2.m_HoldVarList)
                    {
                        this.CompareHoldVarID((uint) pair2.Key);
                    }
                }
                if (this.m_frmOrg1.m_ExtendedVarList.Count > 0)
                {
                    foreach (KeyValuePair<int, double> pair3 in this.m_frmOrg1.m_ExtendedVarList)
                    {
                        this.CompareExtendedVarID((uint) pair3.Key);
                    }
                }
                else if (this.m_frmOrg2.m_ExtendedVarList.Count > 0)
                {
                    foreach (KeyValuePair<int, double> pair4 in this.m_frmOrg2.m_ExtendedVarList)
                    {
                        this.CompareExtendedVarID((uint) pair4.Key);
                    }
                }
                // MLC D and M variables are compared over the fixed ID range 0x200..0x3FF, which
                // is 512..1023 (512 IDs).
                for (int num28 = 0x200; num28 < 0x400; num28++)
                {
                    this.CompareMLCHoldVar_D_ID((uint) num28);
                }
                for (int num29 = 0x200; num29 < 0x400; num29++)
                {
                    this.CompareMLCHoldVar_M_ID((uint) num29);
                }
            }
            // Only general parameter differences decide the result. Servo and variable differences
            // don't affect it.
            if ((this.m_frmOrg1 == null) || (this.m_frmOrg1.m_listDiff.Count == 0))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True if either side found the ID.
        /// </summary>
        public bool GotoID(ushort nID, int nbitOrder)
        {
            bool flag = false;
            if ((this.m_frmOrg1 != null) && !this.m_frmOrg1.IsDisposed)
            {
                flag = this.m_frmOrg1.GotoID(nID, nbitOrder);
            }
            if ((this.m_frmOrg2 != null) && !this.m_frmOrg2.IsDisposed)
            {
                flag |= this.m_frmOrg2.GotoID(nID, nbitOrder);
            }
            return flag;
        }

        /// <summary>
        /// Applies the shared font to this form and its direct children, then lets each side
        /// reapply its own.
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
        /// The filter is applied to each side separately and followed by a redraw so the list
        /// reflects it at once.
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

        private void FormCompare_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.FormChanged())
            {
                // Yes saves both sides and lets the close go ahead, and Cancel keeps the window
                // open. No closes without saving.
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
                    // The window is hidden and detached from its parent as it closes.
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
