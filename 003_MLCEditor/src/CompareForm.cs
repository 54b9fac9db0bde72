/*
 * Loading borrows the main form's single-project reader once per side and detaches each result, so
 * the second read cannot overwrite the first. Every later ladder operation goes through Install,
 * so MainData.TblDataList holds the tables of the side being worked on. Alignment rewrites both
 * ladders so that row r on the left faces row r on the right; sections, painting, copying and
 * saving all rely on this shared numbering. Each copy pushes the section list, the target side's
 * snapshot and the side index as one history step. The two CompareView panels read ladders and
 * sections from the form and mirror each other's scroll position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Side-by-side difference of two programs. Both are read as the editor reads a project, their
    /// rows are aligned by DynamicProgramming (blank rows are put in where one side has rows the
    /// other lacks), and the runs of differing rows become the DiffSections listed on the right
    /// and marked in both ladders. A section can be copied to the other side
    /// (LadderPasteAction4Compare) with undo and redo; a changed side can be saved, and either
    /// side can be opened in the editor (bLadderOpen, iLadderOpenIdx 1 = left, 2 = right).
    /// </summary>
    public partial class CompareForm : Form
    {
        /// <summary>
        /// Only OpenSide sets this. It also stops FormClosing from asking to save again.
        /// </summary>
        public bool bLadderOpen = false;
        /// <summary>
        /// Stays 0 unless OpenSide ran.
        /// </summary>
        public int iLadderOpenIdx = 0;

        // Alignment scores: a matching row, a differing row, a blank row put in.
        private const int ScoreSimilar = 2;
        private const int ScoreNonSimilar = -1;
        private const int ScoreGap = -1;
        /// <summary>
        /// Bytes per ladder row in LdMem: row r starts at byte r * 50, so row 3 occupies bytes 150
        /// to 199.
        /// </summary>
        private const int linesize = 50;

        /// <summary>
        /// Each of these pairs is indexed by side: 0 is left, 1 is right.
        /// </summary>
        private string[] m_strFile = new string[2];
        private Ladder[] m_Lad = new Ladder[2];
        private Instruction[] m_Inst = new Instruction[2];
        private TBLStructCollection[] m_Tbl = new TBLStructCollection[2];
        private string[][] m_strTitle = new string[2][];
        /// <summary>
        /// Set when a copy lands on that side, cleared by loading, and set back by undo and redo
        /// from SaveStatus_UnRedo.
        /// </summary>
        private bool[] m_bChanged = new bool[2];
        private CompareView[] m_View = new CompareView[2];
        private Label[] lblFile = new Label[2];

        private List<DiffSection> m_Sections = new List<DiffSection>();
        /// <summary>
        /// Holds the section list as it was before each copy.
        /// </summary>
        private DiffSectionStatus_UnRedo m_SectionUnRedo = new DiffSectionStatus_UnRedo();
        private SaveStatus_UnRedo[] m_SaveStatus = { new SaveStatus_UnRedo(), new SaveStatus_UnRedo() };
        // Side changed by each step that can be undone or redone.
        private Stack<int> m_UndoSide = new Stack<int>();
        private Stack<int> m_RedoSide = new Stack<int>();
        /// <summary>
        /// Stops SyncScroll from re-entering while it moves the other view.
        /// </summary>
        private bool m_bSyncScroll = false;

        /// <summary>
        /// gmc1 and gmc2 are the paths of the left and right files.
        /// </summary>
        public CompareForm(string gmc1, string gmc2)
        {
            InitializeComponent();
            m_strFile[0] = gmc1;
            m_strFile[1] = gmc2;
            m_View[0] = viewLeft;
            m_View[1] = viewRight;
            lblFile[0] = lblLeft;
            lblFile[1] = lblRight;
            for (int k = 0; k < 2; k++)
            {
                m_View[k].Owner = this;
                m_View[k].Side = k;
                m_View[k].Scroll += new ScrollEventHandler(this.View_Scroll);
                m_View[k].MouseWheel += new MouseEventHandler(this.View_MouseWheel);
                m_View[k].MouseDown += new MouseEventHandler(this.View_MouseDown);
            }
        }

        private void CompareForm_Load(object sender, EventArgs e)
        {
            if (!LoadAndAlign())
            {
                // Closed once the dialog runs; closing inside Load fails under Mono.
                BeginInvoke(new MethodInvoker(Close));
            }
        }

        #region Reading and alignment
        /// <summary>
        /// Reads both files through MainForm.MLCFileRead and keeps each side's ladder, code,
        /// tables and title; then aligns them.
        /// </summary>
        private bool LoadAndAlign()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                for (int k = 0; k < 2; k++)
                {
                    // Each side is read into an emptied editor before its objects are taken over.
                    MainForm.Control.CloseProject();
                    if (!MainForm.Control.MLCFileRead(m_strFile[k]) || MainForm.Control.LDB == null)
                    {
                        MessageBox.Show(MainData.rmLang.GetString("FileError") + ": " + m_strFile[k], MainData.rmLang.GetString("Error"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    m_Lad[k] = MainForm.Control.LDB;
                    m_Inst[k] = MainForm.Control.INST;
                    m_Tbl[k] = MainData.TblDataList;
                    // Kept so that SaveSide can put the side's title fields back into MainData
                    // before writing.
                    m_strTitle[k] = new string[] { MainData.ProgramTitle, MainData.DesignerName, MainData.CompanyName };
                    // The next read must not clear this side's tables.
                    MainData.TblDataList = new TBLStructCollection();
                    // Detached from the main form, so this form alone holds the side's ladder and
                    // code.
                    MainForm.Control.LDB = null;
                    MainForm.Control.INST = null;
                }
                // Alignment must come before FindSections and Snapshot, because both compare row r
                // of one side with row r of the other.
                Align();
                m_Sections = FindSections();
                for (int k = 0; k < 2; k++)
                {
                    m_bChanged[k] = false;
                    // The freshly aligned state is the baseline that SaveStatus_UnRedo starts
                    // from.
                    m_SaveStatus[k].RecordCurrentDiffList(Snapshot(k));
                }
                m_UndoSide.Clear();
                m_RedoSide.Clear();
                // The old selection index means nothing in the rebuilt section list.
                MainData.iSelectSectionIdx = -1;
                ShowAll();
                return true;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds side k's sequence for the alignment: one 50-byte copy per row. Both sides fill
        /// the same rowOf, and Rebuild uses it to find each aligned line's old row. With GetLineEnd
        /// 2, the list has four entries: the empty start plus rows 0, 1 and 2.
        /// </summary>
        private List<LdCompLineCont> Rows(int k, Dictionary<LdCompLineCont, int> rowOf)
        {
            Ladder ld = m_Lad[k];
            List<LdCompLineCont> list = new List<LdCompLineCont>();
            // Entry 0 stands for the empty start of the sequence.
            list.Add(new LdCompLineCont());
            int end = (int)ld.GetLineEnd(true);
            // The last row reported by GetLineEnd is included.
            for (int r = 0; r <= end; r++)
            {
                LdCompLineCont line = new LdCompLineCont();
                Array.Copy(ld.LdData.LdMem, r * linesize, line.btContent, 0, linesize);
                rowOf[line] = r;
                list.Add(line);
            }
            return list;
        }

        /// <summary>
        /// Aligns the rows of both sides and rebuilds each ladder in the aligned order, with
        /// blank rows for the gaps; labels, tables and row comments move with their rows.
        /// </summary>
        private void Align()
        {
            Dictionary<LdCompLineCont, int> rowOf = new Dictionary<LdCompLineCont, int>();
            List<LdCompLineCont> seq1 = Rows(0, rowOf);
            List<LdCompLineCont> seq2 = Rows(1, rowOf);
            Cell[,] matrix = DynamicProgramming.Intialization_Step(seq1, seq2, ScoreSimilar, ScoreNonSimilar, ScoreGap);
            List<LdCompLineCont> aligned1 = new List<LdCompLineCont>();
            List<LdCompLineCont> aligned2 = new List<LdCompLineCont>();
            List<bool> gapLine = new List<bool>();
            DynamicProgramming.Traceback_Step(matrix, seq1, seq2, aligned1, aligned2, gapLine);
            // The traceback lists are reversed into top-to-bottom order before rebuilding.
            aligned1.Reverse();
            aligned2.Reverse();
            Rebuild(0, aligned1, rowOf);
            Rebuild(1, aligned2, rowOf);
        }

        /// <summary>
        /// newRow maps each old row to its aligned row, or -1 where no aligned entry took it. For
        /// example, aligned [gap, A from old row 0, B from old row 1] gives a blank row 0,
        /// newRow[0] = 1 and newRow[1] = 2, so a label on old row 1 moves to row 2.
        /// </summary>
        private void Rebuild(int k, List<LdCompLineCont> aligned, Dictionary<LdCompLineCont, int> rowOf)
        {
            Ladder ld = m_Lad[k];
            int[] newRow = new int[LadderRowsMax()];
            for (int i = 0; i < newRow.Length; i++)
            {
                newRow[i] = -1;
            }
            // Rows of mem that receive no copy keep their zero bytes.
            byte[] mem = new byte[ld.LdData.LdMem.Length];
            DataTable dtCmt = ld.Comment.dsRowCmt.Tables["RowComment"];
            // The comments are gathered first because the comment table is resized before they are
            // written back.
            string[] comment = new string[aligned.Count];
            for (int i = 0; i < aligned.Count; i++)
            {
                int r;
                // A gap, or a line rowOf does not know, gives an empty row and an empty comment.
                if (aligned[i].IsGap || !rowOf.TryGetValue(aligned[i], out r))
                {
                    comment[i] = "";
                    continue;
                }
                newRow[r] = i;
                Array.Copy(ld.LdData.LdMem, r * linesize, mem, i * linesize, linesize);
                // Rows.Find looks up the table's key, here the old row number.
                DataRow dr = dtCmt.Rows.Find(r);
                comment[i] = (dr == null) ? "" : dr["Comment"].ToString();
            }
            // The aligned bytes are copied into the existing LdMem array rather than replacing it.
            Array.Copy(mem, ld.LdData.LdMem, mem.Length);
            for (int j = 0; j < ld.LdData.Ladder_LABEL_P.Length; j++)
            {
                ld.LdData.Ladder_LABEL_P[j] = MoveRow(ld.LdData.Ladder_LABEL_P[j], newRow);
            }
            for (int j = 0; j < ld.LdData.Ladder_LABEL_I.Length; j++)
            {
                ld.LdData.Ladder_LABEL_I[j] = MoveRow(ld.LdData.Ladder_LABEL_I[j], newRow);
            }
            foreach (TblDataStruct tbl in m_Tbl[k])
            {
                tbl.LadNum = MoveRow(tbl.LadNum, newRow);
            }
            // The table is emptied and then sized to the aligned count, so the loop below can
            // index Rows[i] for every aligned row.
            ld.Comment.ReviseRowCmtDataSet(0);
            ld.Comment.ReviseRowCmtDataSet(aligned.Count);
            for (int i = 0; i < aligned.Count; i++)
            {
                dtCmt.Rows[i]["Comment"] = comment[i];
            }
            // The pending edit ranges and the cursor position refer to the old row order, so they
            // are reset.
            ld.LadderEdit.EditRangeList.Clear();
            ld.GetLineEnd(true);
            ld.mem_x = 0;
            ld.mem_y = 0;
        }

        private int LadderRowsMax()
        {
            return m_Lad[0].LdData.LdMem.Length / linesize;
        }

        /// <summary>
        /// Values outside newRow, such as -1 for an unused label, pass through unchanged. A row
        /// that no aligned entry took becomes -1.
        /// </summary>
        private static int MoveRow(int row, int[] newRow)
        {
            return (row >= 0 && row < newRow.Length) ? newRow[row] : row;
        }
        #endregion

        #region Differences
        private int RowCount
        {
            // The longer side plus one: GetLineEnd values of 10 and 12 give 13.
            get { return (int)Math.Max(m_Lad[0].GetLineEnd(true), m_Lad[1].GetLineEnd(true)) + 1; }
        }

        private byte[] RowBytes(int k, int row)
        {
            byte[] bytes = new byte[linesize];
            Array.Copy(m_Lad[k].LdData.LdMem, row * linesize, bytes, 0, linesize);
            return bytes;
        }

        /// <summary>
        /// Returns the first table bound to the row, or null.
        /// </summary>
        private TblDataStruct TableAt(int k, int row)
        {
            foreach (TblDataStruct tbl in m_Tbl[k])
            {
                if (tbl.LadNum == row)
                {
                    return tbl;
                }
            }
            return null;
        }

        /// <summary>
        /// Two nulls count as equal; a single null differs. DVrtFg decides whether ftable or table
        /// is compared.
        /// </summary>
        private static bool SameTable(TblDataStruct a, TblDataStruct b)
        {
            if (a == null || b == null)
            {
                return a == b;
            }
            if (a.DVrtFg != b.DVrtFg || a.TableCount != b.TableCount)
            {
                return false;
            }
            return a.DVrtFg ? a.ftable.SequenceEqual(b.ftable) : a.table.SequenceEqual(b.table);
        }

        /// <summary>
        /// The state of one side as SaveStatus_UnRedo keeps it: row bytes, label and table of
        /// every row.
        /// </summary>
        private List<SaveStatusCompare> Snapshot(int k)
        {
            List<SaveStatusCompare> list = new List<SaveStatusCompare>();
            int rows = RowCount;
            for (int r = 0; r < rows; r++)
            {
                SaveStatusCompare row = new SaveStatusCompare(linesize);
                row.btArray = RowBytes(k, r);
                row.strLabel = m_Lad[k].CallLabeLineMatch(r);
                TblDataStruct tbl = TableAt(k, r);
                if (tbl != null)
                {
                    row.tblDS.CopyTblData(tbl);
                }
                list.Add(row);
            }
            return list;
        }

        /// <summary>
        /// Runs of rows whose bytes, label or table differ. SyncDir tells where the rows are
        /// missing: 1 = on the left, 2 = on the right, 0 = on neither side.
        /// </summary>
        private List<DiffSection> FindSections()
        {
            List<DiffSection> list = new List<DiffSection>();
            DiffSection cur = null;
            int rows = RowCount;
            LadderEditAction[] edit = { m_Lad[0].LadderEdit, m_Lad[1].LadderEdit };
            for (int r = 0; r < rows; r++)
            {
                bool sameBytes = RowBytes(0, r).SequenceEqual(RowBytes(1, r));
                bool sameTable = SameTable(TableAt(0, r), TableAt(1, r));
                bool same = sameBytes && sameTable && m_Lad[0].CallLabeLineMatch(r) == m_Lad[1].CallLabeLineMatch(r);
                if (same)
                {
                    cur = null;
                    continue;
                }
                // The left side is tested first, so a row empty on both sides gets 1.
                int dir = edit[0].isEmptyLine(r) ? 1 : (edit[1].isEmptyLine(r) ? 2 : 0);
                if (cur == null || cur.SyncDir != dir)
                {
                    cur = new DiffSection();
                    cur.StartLine = r;
                    cur.SyncDir = dir;
                    // The flag starts true and is ANDed for each row. It stays true only if every
                    // row had equal bytes but a different table; a label-only difference turns it
                    // false.
                    cur.isOnlyVRTTableDiff = true;
                    list.Add(cur);
                }
                cur.LineNum++;
                cur.isOnlyVRTTableDiff &= (sameBytes && !sameTable);
            }
            return list;
        }

        private void ShowAll()
        {
            lbClue.BeginUpdate();
            lbClue.Items.Clear();
            foreach (DiffSection sec in m_Sections)
            {
                // A copied section is shown as "copied" whatever its kind. SyncDir 1, rows missing
                // on the left, reads "only right".
                string kind = sec.isChanged ? "copied" : (sec.isOnlyVRTTableDiff ? "table values" :
                              (sec.SyncDir == 1 ? "only right" : (sec.SyncDir == 2 ? "only left" : "changed")));
                // For example, StartLine 4 and LineNum 3 give "Row 4-6: " followed by the kind.
                lbClue.Items.Add(MainData.rmLang.GetString("Row") + " " + sec.StartLine.ToString() + "-" +
                                 (sec.StartLine + sec.LineNum - 1).ToString() + ": " + kind);
            }
            lbClue.EndUpdate();
            // A selection past the end of the rebuilt list is dropped.
            if (MainData.iSelectSectionIdx >= m_Sections.Count)
            {
                MainData.iSelectSectionIdx = -1;
            }
            // Setting SelectedIndex raises SelectedIndexChanged, but the handler finds the same
            // index and does nothing.
            lbClue.SelectedIndex = MainData.iSelectSectionIdx;
            for (int k = 0; k < 2; k++)
            {
                lblFile[k].Text = Path.GetFileName(m_strFile[k]) + (m_bChanged[k] ? " *" : "");
                // The scroll area is 14 cells wide and one row taller than the row count.
                m_View[k].AutoScrollMinSize = new Size(m_Lad[k].whorzlen * 14, (RowCount + 1) * m_Lad[k].wvertlen);
                m_View[k].Invalidate();
            }
            lblCount.Text = m_Sections.Count.ToString() + " differences";
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            bool sel = (MainData.iSelectSectionIdx >= 0);
            // Previous and Next work even with no selection: Next goes to the first section,
            // Previous to the last.
            btnPrev.Enabled = (m_Sections.Count > 0);
            btnNext.Enabled = (m_Sections.Count > 0);
            btnToRight.Enabled = sel;
            btnToLeft.Enabled = sel;
            btnUndo.Enabled = (m_UndoSide.Count > 0);
            btnRedo.Enabled = (m_RedoSide.Count > 0);
            btnSave.Enabled = m_bChanged[0] || m_bChanged[1];
        }
        #endregion

        #region Sides and views
        /// <summary>
        /// Makes side k's tables the ones the ladder code works on (MainData.TblDataList).
        /// </summary>
        internal void Install(int k)
        {
            MainData.TblDataList = m_Tbl[k];
        }

        internal Ladder LadderOf(int k)
        {
            return m_Lad[k];
        }

        internal List<DiffSection> Sections
        {
            get { return m_Sections; }
        }

        /// <summary>
        /// An index of -1 clears the selection without scrolling.
        /// </summary>
        private void SelectSection(int idx)
        {
            MainData.iSelectSectionIdx = idx;
            if (lbClue.SelectedIndex != idx)
            {
                lbClue.SelectedIndex = idx;
            }
            if (idx >= 0)
            {
                // The section is scrolled to a third of the view's height.
                int y = Math.Max(0, m_Sections[idx].StartLine * m_Lad[0].wvertlen - viewLeft.ClientSize.Height / 3);
                for (int k = 0; k < 2; k++)
                {
                    // AutoScrollPosition reads back negative but is set with positive values, so X
                    // is negated to keep the horizontal place.
                    m_View[k].AutoScrollPosition = new Point(-m_View[k].AutoScrollPosition.X, y);
                }
            }
            for (int k = 0; k < 2; k++)
            {
                m_View[k].Invalidate();
            }
            UpdateButtons();
        }

        private void lbClue_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the call when SelectSection itself changed the list's index.
            if (lbClue.SelectedIndex != MainData.iSelectSectionIdx)
            {
                SelectSection(lbClue.SelectedIndex);
            }
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            int idx = MainData.iSelectSectionIdx - 1;
            // Wraps from the first section to the last.
            SelectSection(idx < 0 ? m_Sections.Count - 1 : idx);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            int idx = MainData.iSelectSectionIdx + 1;
            SelectSection(idx >= m_Sections.Count ? 0 : idx);
        }

        private void View_MouseDown(object sender, MouseEventArgs e)
        {
            CompareView view = (CompareView)sender;
            // The scroll offset is taken out of the click position to get a ladder row. A click
            // outside every section gives -1 from FindIndex and clears the selection.
            int row = (e.Y - view.AutoScrollPosition.Y) / m_Lad[view.Side].wvertlen;
            SelectSection(m_Sections.FindIndex(s => row >= s.StartLine && row < s.StartLine + s.LineNum));
        }

        private void SyncScroll(CompareView from)
        {
            if (m_bSyncScroll)
            {
                return;
            }
            m_bSyncScroll = true;
            CompareView to = m_View[1 - from.Side];
            // Both coordinates are negated, because the position reads back negative and is set
            // positive.
            to.AutoScrollPosition = new Point(-from.AutoScrollPosition.X, -from.AutoScrollPosition.Y);
            to.Invalidate();
            m_bSyncScroll = false;
        }

        private void View_Scroll(object sender, ScrollEventArgs e)
        {
            SyncScroll((CompareView)sender);
        }

        private void View_MouseWheel(object sender, MouseEventArgs e)
        {
            SyncScroll((CompareView)sender);
        }
        #endregion

        #region Copying a section, undo and redo
        private void btnToRight_Click(object sender, EventArgs e)
        {
            CopySection(0, 1);
        }

        private void btnToLeft_Click(object sender, EventArgs e)
        {
            CopySection(1, 0);
        }

        /// <summary>
        /// Copies the rows of the selected section, with their labels, tables and row comments,
        /// from side src over the same rows of side dst.
        /// </summary>
        private void CopySection(int src, int dst)
        {
            int idx = MainData.iSelectSectionIdx;
            if (idx < 0 || idx >= m_Sections.Count)
            {
                return;
            }
            DiffSection sec = m_Sections[idx];
            int first = sec.StartLine;
            int last = sec.StartLine + sec.LineNum - 1;
            Ladder from = m_Lad[src];
            Ladder to = m_Lad[dst];

            Install(src);
            from.ptBlkBeg = new Point(first, 0);
            // The block spans every row of the section, from column 0 through linesize.
            from.ptBlkEnd = new Point(last, linesize);
            from.bBlocking = true;
            from.LadderEdit.LadderCopyAction(first, 0);
            from.DisableLadderBlock();

            // These pushes and the side pushed at the end form one history step, which Step undoes
            // together.
            m_SectionUnRedo.Push(m_Sections);
            m_SaveStatus[dst].Push(Snapshot(dst));
            Install(dst);
            to.ptBlkBeg = new Point(first, 0);
            to.ptBlkEnd = new Point(last, linesize);
            to.bBlocking = true;
            to.mem_x = first;
            to.mem_y = 0;
            to.LadderEdit.LadderPasteAction4Compare(ref to.mem_x, ref to.mem_y, m_View[dst].VerticalScroll.Value, m_View[dst].HorizontalScroll.Value);
            to.DisableLadderBlock();
            // Whatever tables MainData holds after the paste become dst's, so the pasted table
            // changes stay with that side.
            m_Tbl[dst] = MainData.TblDataList;

            // Labels and row comments are not part of the copied block.
            CopyLabels(from.LdData.Ladder_LABEL_P, to.LdData.Ladder_LABEL_P, first, last);
            CopyLabels(from.LdData.Ladder_LABEL_I, to.LdData.Ladder_LABEL_I, first, last);
            DataTable srcCmt = from.Comment.dsRowCmt.Tables["RowComment"];
            DataTable dstCmt = to.Comment.dsRowCmt.Tables["RowComment"];
            // The comment table grows to at least last + 1 rows so that Rows[r] can be indexed.
            to.Comment.ReviseRowCmtDataSet(Math.Max(dstCmt.Rows.Count, last + 1));
            for (int r = first; r <= last; r++)
            {
                DataRow dr = srcCmt.Rows.Find(r);
                dstCmt.Rows[r]["Comment"] = (dr == null) ? "" : dr["Comment"];
            }

            m_Sections[idx].isChanged = true;
            m_bChanged[dst] = true;
            m_UndoSide.Push(dst);
            // A new copy ends the redo chain.
            m_RedoSide.Clear();
            ShowAll();
        }

        /// <summary>
        /// For each label index, a dst label inside the range is cleared, then a src label inside
        /// the range is copied over. With the range 5 to 7: dst 6 and src 20 give -1, and src 5
        /// gives 5.
        /// </summary>
        private static void CopyLabels(int[] src, int[] dst, int first, int last)
        {
            for (int j = 0; j < src.Length; j++)
            {
                if (dst[j] >= first && dst[j] <= last)
                {
                    dst[j] = -1;
                }
                if (src[j] >= first && src[j] <= last)
                {
                    dst[j] = src[j];
                }
            }
        }

        private void btnUndo_Click(object sender, EventArgs e)
        {
            Step(true);
        }

        private void btnRedo_Click(object sender, EventArgs e)
        {
            Step(false);
        }

        /// <summary>
        /// Undoes (or redoes) the last copy: the ladder and row comments of the side it changed,
        /// the sections and that side's changed mark.
        /// </summary>
        private void Step(bool undo)
        {
            Stack<int> from = undo ? m_UndoSide : m_RedoSide;
            if (from.Count == 0)
            {
                return;
            }
            // The popped side is pushed onto the opposite stack below.
            int k = from.Pop();
            Install(k);
            // The state before the step is what the history keeps for the way back.
            List<SaveStatusCompare> current = Snapshot(k);
            LadderEditAction edit = m_Lad[k].LadderEdit;
            if (undo)
            {
                edit.LadderUndoAction(m_View[k].VerticalScroll, m_View[k].HorizontalScroll);
                edit.RowCommentUndo();
                m_Sections = m_SectionUnRedo.Undo(m_Sections);
                // SaveStatus_UnRedo decides whether the side still counts as changed.
                m_bChanged[k] = m_SaveStatus[k].Undo(current);
                m_RedoSide.Push(k);
            }
            else
            {
                edit.LadderRedoAction(m_View[k].VerticalScroll, m_View[k].HorizontalScroll);
                edit.RowCommentRedo();
                m_Sections = m_SectionUnRedo.Redo(m_Sections);
                m_bChanged[k] = m_SaveStatus[k].Redo(current);
                m_UndoSide.Push(k);
            }
            ShowAll();
        }
        #endregion

        #region Saving and opening
        /// <summary>
        /// Writes every changed side to its file, then compares both files anew.
        /// </summary>
        private bool SaveChanged()
        {
            bool ok = true;
            // Stops at the first side that fails to save.
            for (int k = 0; k < 2 && ok; k++)
            {
                if (m_bChanged[k])
                {
                    ok = SaveSide(k);
                }
            }
            // Both files are read and aligned again even after a failure, which also clears the
            // undo and redo history.
            LoadAndAlign();
            return ok;
        }

        /// <summary>
        /// Writes side k to its file as the editor saves a project: the blank alignment rows
        /// are taken out, the ladder is compiled and MainForm.MLCFileWrite writes it.
        /// </summary>
        private bool SaveSide(int k)
        {
            Ladder ld = m_Lad[k];
            Install(k);
            // Rows are deleted from the bottom up, so a deletion does not shift rows still to be
            // checked.
            for (int r = (int)ld.GetLineEnd(true); r >= 0; r--)
            {
                // Only empty rows without a label are removed.
                if (ld.LadderEdit.isEmptyLine(r) && ld.CallLabeLineMatch(r) == "")
                {
                    ld.LadderEdit.ToDeleteEmptyLine(r, 0);
                }
            }
            ld.GetLineEnd(true);
            MainData.ProgramTitle = m_strTitle[k][0];
            MainData.DesignerName = m_strTitle[k][1];
            MainData.CompanyName = m_strTitle[k][2];
            // MLCFileWrite works on what the main form holds, so the side is lent to it and taken
            // back in the finally block.
            MainForm.Control.LDB = ld;
            MainForm.Control.INST = m_Inst[k];
            bool ok = false;
            try
            {
                MLCCompile compile = new MLCCompile(ld, m_Inst[k]);
                // LadderCompile answers true when it found an error.
                if (compile.LadderCompile())
                {
                    MessageBox.Show(MainData.rmLang.GetString("Failed to compile"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    ok = MainForm.Control.MLCFileWrite(m_strFile[k]);
                }
            }
            finally
            {
                MainForm.Control.LDB = null;
                MainForm.Control.INST = null;
                // Cleared even when compiling or writing throws.
                MainData.TblDataList = new TBLStructCollection();
            }
            return ok;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveChanged();
        }

        private void OpenSide(int k)
        {
            if (m_bChanged[0] || m_bChanged[1])
            {
                DialogResult result = MessageBox.Show(MainData.rmLang.GetString("want to save") + " ?",
                    MainData.rmLang.GetString("Confirm"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // No opens the side without saving; a failed save keeps the form open.
                if (result == DialogResult.Cancel || (result == DialogResult.Yes && !SaveChanged()))
                {
                    return;
                }
            }
            // Set first so that the FormClosing prompt is skipped.
            bLadderOpen = true;
            iLadderOpenIdx = k + 1;
            Close();
        }

        private void btnOpenLeft_Click(object sender, EventArgs e)
        {
            OpenSide(0);
        }

        private void btnOpenRight_Click(object sender, EventArgs e)
        {
            OpenSide(1);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CompareForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bLadderOpen || (!m_bChanged[0] && !m_bChanged[1]))
            {
                return;
            }
            DialogResult result = MessageBox.Show(MainData.rmLang.GetString("want to save") + " ?", MainData.rmLang.GetString("Confirm"),
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
            else if (result == DialogResult.Yes && !SaveChanged())
            {
                // A failed save keeps the form open.
                e.Cancel = true;
            }
        }

        private void CompareForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Nothing of the two programs stays behind in the editor.
            MainData.TblDataList = new TBLStructCollection();
            MainData.iSelectSectionIdx = -1;
            MainForm.Control.CloseProject();
            MainData.DataChangeFg = false;
        }
        #endregion
    }

    /// <summary>
    /// One side of the comparison: paints its ladder with the difference sections marked, and
    /// scrolls together with the other side.
    /// </summary>
    internal class CompareView : Panel
    {
        /// <summary>
        /// Set by the CompareForm constructor; until then OnPaint draws nothing of its own.
        /// </summary>
        internal CompareForm Owner;
        internal int Side;

        public CompareView()
        {
            this.DoubleBuffered = true;
            this.AutoScroll = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Ladder ld = (Owner == null) ? null : Owner.LadderOf(Side);
            if (ld == null)
            {
                return;
            }
            Graphics g = e.Graphics;
            g.Clear(MainData.ColorList[0]);
            int w = ld.whorzlen * 14;
            int h = ld.wvertlen;
            // Marks, ladder and selection frame are drawn in ladder coordinates shifted by the
            // scroll offset.
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            List<DiffSection> sections = Owner.Sections;
            for (int i = 0; i < sections.Count; i++)
            {
                DiffSection sec = sections[i];
                Color color;
                if (sec.isChanged)
                    color = Color.FromArgb(200, 225, 255);
                else if ((sec.SyncDir == 1 && Side == 0) || (sec.SyncDir == 2 && Side == 1))
                    color = Color.FromArgb(225, 225, 225);
                else if (sec.SyncDir != 0)
                    color = Color.FromArgb(210, 255, 210);
                else
                    color = Color.FromArgb(255, 215, 215);
                using (Brush brush = new SolidBrush(color))
                {
                    g.FillRectangle(brush, 0, sec.StartLine * h, w, sec.LineNum * h);
                }
            }
            // The ladder is painted over the marks; without a window Draw paints every row.
            Owner.Install(Side);
            ld.Draw(g, null);
            // The selection frame is drawn after the ladder so it stays on top.
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            int sel = MainData.iSelectSectionIdx;
            if (sel >= 0 && sel < sections.Count)
            {
                using (Pen pen = new Pen(MainData.ColorList[4], 2))
                {
                    // The 2-pixel frame is inset one pixel inside the section's rows.
                    g.DrawRectangle(pen, 1, sections[sel].StartLine * h + 1, w - 2, sections[sel].LineNum * h - 2);
                }
            }
            g.ResetTransform();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            // Painting depends on the scroll offset, so the whole panel is redrawn.
            Invalidate();
        }
    }
}
