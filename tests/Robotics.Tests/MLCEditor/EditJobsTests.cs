/*
 * Drives the ladder editor's main window through xUnit facts that click menu items, click ladder
 * cells and fill dialogs, then check the ladder, cursor, comments, files and settings that result.
 * The helpers at the top build one small three-row program, read a row back as text, and turn a
 * row and column into a mouse point in the ladder window, so that most facts start from the same
 * program and go through the same pointer path. Every fact runs inside Ui.Run with the form it is
 * given. Dialogs are filled by handlers passed either to Ui.Answer before the step that opens them
 * or to Modal.Answer together with the click. Some state lives in static MainData and in the saved
 * settings, so the facts that change the monitor format or the language end by switching to
 * decimal or to English, and the facts that save files delete them in a finally block.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MLCEditor;
using Xunit;
using MLCSettings = MLCEditor.Properties.Settings;

namespace Robotics.Tests.MLCEditor
{
    /// <summary>
    /// The editing jobs through the main window: undo and redo, the clipboard, comments, find and
    /// replace, device swap, print preview, the monitor number format and the UI language.
    /// </summary>
    public class EditJobsTests
    {
        /// <summary>
        /// An instruction typed at a cell, as the instruction dialog hands it on.
        /// </summary>
        private static void Put(Ladder ld, int x, int y, string text)
        {
            // Cells are addressed as (x, y), with x the row and y the column counted in steps of 5
            // from 0 to 45, so Put(ld, 0, 10, ...) writes the third cell of row 0. The cursor is
            // moved first because the input goes to the cursor. The assert fails the fact if the
            // editor refuses the line.
            ld.MoveCurrsortoPostion(x, y);
            Assert.True(ld.InstructionCommandInput(text));
        }

        /// <summary>
        /// 0: LD X0, AND X1, OUT Y0; 1: LD X2, MOV K5 D0; 2: LDI M5, OUT Y1.
        /// </summary>
        private static Ladder Program(MainForm form)
        {
            Ui.NewProject(form);
            Ladder ld = form.LDB;
            Put(ld, 0, 0, "LD X0");
            Put(ld, 0, 5, "AND X1");
            Put(ld, 0, 10, "OUT Y0");
            Put(ld, 1, 0, "LD X2");
            Put(ld, 1, 5, "MOV K5 D0");
            Put(ld, 2, 0, "LDI M5");
            Put(ld, 2, 5, "OUT Y1");
            return ld;
        }

        private static string Row(Ladder ld, int x)
        {
            // Reads a row back by asking for the instruction at each of the ten columns 0, 5, ...,
            // 45, dropping empty cells and joining the rest with " | ". Distinct collapses
            // repeats, so an element reported at more than one column appears once; two equal
            // instructions in one row would also appear once. An empty row gives an empty string.
            return string.Join(" | ", Enumerable.Range(0, 10).Select(c => ld.ConvertLadderTokentoInstruction(x, c * 5)).Where(s => s != "").Distinct());
        }

        private static int CellX(Ladder ld, LadderForm lad, int y)
        {
            // Maps a ladder column to a client x for a mouse event. y / 5 is the column index, the
            // + 1 leaves one cell width before column 0, and + 5 lands 5 pixels inside the cell.
            // AutoScrollPosition is zero or negative once the window is scrolled, so adding it
            // moves the point into the visible client area. For y = 10 the result is (2 + 1) *
            // whorzlen + 5.
            return (y / 5 + 1) * ld.whorzlen + 5 + lad.AutoScrollPosition.X;
        }

        private static int CellY(Ladder ld, LadderForm lad, int x)
        {
            // Same mapping for the row, with no extra cell before row 0: for x = 2 the result is 2
            // * wvertlen + 5 plus the vertical scroll offset.
            return x * ld.wvertlen + 5 + lad.AutoScrollPosition.Y;
        }

        private static void Click(MainForm form, int x, int y)
        {
            // A press and a release at the same point make a plain click on cell (x, y). Each
            // point is worked out from the current scroll, so a click still hits the intended cell
            // after the window has scrolled.
            Ui.Mouse(form.LdForm, "OnMouseDown", CellX(form.LDB, form.LdForm, y), CellY(form.LDB, form.LdForm, x));
            Ui.Mouse(form.LdForm, "OnMouseUp", CellX(form.LDB, form.LdForm, y), CellY(form.LDB, form.LdForm, x));
        }

        private static void Drag(MainForm form, int x1, int y1, int x2, int y2)
        {
            // A press at (x1, y1), a move to (x2, y2) and a release there select the block between
            // the two cells, which the copy, delete and insert commands below then act on.
            Ui.Mouse(form.LdForm, "OnMouseDown", CellX(form.LDB, form.LdForm, y1), CellY(form.LDB, form.LdForm, x1));
            Ui.Mouse(form.LdForm, "OnMouseMove", CellX(form.LDB, form.LdForm, y2), CellY(form.LDB, form.LdForm, x2));
            Ui.Mouse(form.LdForm, "OnMouseUp", CellX(form.LDB, form.LdForm, y2), CellY(form.LDB, form.LdForm, x2));
        }

        [Fact]
        public void UndoAndRedoRestoreTheLadderCursorScrollAndRowComments()
        {
            Ui.Run(form =>
            {
                Ladder ld = Program(form);
                LadderForm lad = form.LdForm;
                // Moving the cursor to row 40 scrolls the ladder window down. The scroll value is
                // kept so the fact can check that undo brings it back.
                ld.MoveCurrsortoPostion(40, 0);
                int scroll = lad.VerticalScroll.Value;
                Assert.True(scroll > 0);
                // The handler is given before the key press that opens the instruction dialog; it
                // types LD X7 into the dialog and confirms it.
                Ui.Answer<CommandEditDialog>(d =>
                {
                    d.tb_InputCmd.Text = "LD X7";
                    d.AcceptButton.PerformClick();
                });
                // OnKeyPress is protected on Control, so reflection calls it on the ladder window
                // to deliver a typed L at the cursor, as the user's key press would.
                typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(lad, new object[] { new KeyPressEventArgs('L') });
                Assert.Equal("LD X7", ld.ConvertLadderTokentoInstruction(40, 0));

                // The cursor and the scroll are moved away before undo, so the asserts below show
                // that undo restores both rather than that they never moved.
                Click(form, 0, 0);
                lad.AutoScrollPosition = new Point(0, 0);
                form.MmUndo.PerformClick();
                Assert.Equal("", ld.ConvertLadderTokentoInstruction(40, 0));
                Assert.Equal(new Point(40, 0), new Point(ld.mem_x, ld.mem_y));
                Assert.Equal(scroll, lad.VerticalScroll.Value);
                Assert.Equal("LD X0 | AND X1 | OUT Y0", Row(ld, 0));
                form.MmRedo.PerformClick();
                Assert.Equal("LD X7", ld.ConvertLadderTokentoInstruction(40, 0));
                // Redo is disabled again because only one step had been undone.
                Assert.False(form.MmRedo.Enabled);

                // A row comment through the row comment window, then undone and redone.
                Click(form, 1, 0);
                // Column 1 of grid row 1 gets the text. Rows.Find looks the row up by the table's
                // primary key, here 1, matching ladder row 1 that was clicked.
                Ui.Answer<RowCommentForm>(d =>
                {
                    DataGridView grid = Ui.Find<DataGridView>(d, "dgvRowCmt");
                    grid.CurrentCell = grid.Rows[1].Cells[1];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "Pump start";
                    Ui.Find<Button>(d, "btnOK").PerformClick();
                });
                form.MmLineCmt.PerformClick();
                DataTable rows = ld.Comment.dsRowCmt.Tables["RowComment"];
                Assert.Equal("Pump start", rows.Rows.Find(1)["Comment"]);
                // Only the latest step, the comment, is taken back; LD X7 at row 40 remains, as
                // the next asserts check.
                form.MmUndo.PerformClick();
                Assert.Equal("", ld.Comment.dsRowCmt.Tables["RowComment"].Rows.Find(1)["Comment"]);
                Assert.Equal("LD X7", ld.ConvertLadderTokentoInstruction(40, 0));
                form.MmRedo.PerformClick();
                Assert.Equal("Pump start", ld.Comment.dsRowCmt.Tables["RowComment"].Rows.Find(1)["Comment"]);

                // A redo whose saved scroll is past the range of the shorter ladder now shown.
                Put(ld, 100, 0, "LD X8");
                // Row 100 scrolls further than the ladder reaches once that row is undone. After
                // undo and a click at the top, the scroll maximum is below the saved value, and
                // redo must still restore LD X8 instead of failing on the out-of-range scroll.
                int far = lad.VerticalScroll.Value;
                form.MmUndo.PerformClick();
                Click(form, 0, 0);
                Assert.True(lad.VerticalScroll.Maximum < far);
                form.MmRedo.PerformClick();
                Assert.Equal("LD X8", ld.ConvertLadderTokentoInstruction(100, 0));
            });
        }

        [Fact]
        public void CutCopyPasteInsertAndDeleteBlocksWithinAndBetweenProjects()
        {
            Ui.Run(form =>
            {
                Ladder ld = Program(form);
                // Selects rows 0 and 1 across all columns as a two-row block and copies it.
                // Pasting at row 4 and again at row 7 must reproduce both rows each time, so one
                // copy can be pasted more than once.
                Drag(form, 0, 0, 1, 45);
                form.MmCopy.PerformClick();
                Click(form, 4, 0);
                form.MmPaste.PerformClick();
                Click(form, 7, 0);
                form.MmPaste.PerformClick();
                foreach (int x in new[] { 4, 7 })
                {
                    Assert.Equal(Row(ld, 0), Row(ld, x));
                    Assert.Equal(Row(ld, 1), Row(ld, x + 1));
                }

                // Insert block opens as many rows as the block has.
                Click(form, 2, 0);
                // Inserting the block at row 2 pushes the rows from row 2 down by the block's two
                // rows. The block lands at rows 2-3, the old row 2 (LDI M5 | OUT Y1) moves to row
                // 4, and the copies pasted at rows 4-5 and 7-8 move to rows 6-7 and 9-10.
                form.MmInsBk.PerformClick();
                Assert.Equal(Row(ld, 0), Row(ld, 2));
                Assert.Equal("LDI M5 | OUT Y1", Row(ld, 4));

                Click(form, 0, 5);
                // Cutting the single cell (0, 5) empties it, and pasting at (4, 5) puts AND X1
                // into the LDI M5 row that moved there.
                form.MmCut.PerformClick();
                Assert.Equal("", ld.ConvertLadderTokentoInstruction(0, 5));
                Click(form, 4, 5);
                form.MmPaste.PerformClick();
                Assert.Equal("AND X1", ld.ConvertLadderTokentoInstruction(4, 5));

                Drag(form, 6, 0, 7, 45);
                // Deletes the two rows that now hold the first pasted copy.
                form.MmDel.PerformClick();
                Assert.Equal("", Row(ld, 6));
                Assert.Equal("", Row(ld, 7));

                // Into another project.
                string rowX2 = Row(ld, 1);
                // The row text is read before the copy so that it can be checked in the new
                // project after this one is closed.
                Drag(form, 1, 0, 1, 45);
                form.MmCopy.PerformClick();
                // Clearing the change flag marks the project as holding no unsaved work before it
                // is closed.
                MainData.DataChangeFg = false;
                form.MmClose.PerformClick();
                Ui.NewProject(form);
                // A different Ladder object is now in use, so the paste below can only come from
                // what the copy left behind, not from the old ladder.
                Assert.NotSame(ld, form.LDB);
                Click(form, 3, 0);
                form.MmPaste.PerformClick();
                Assert.Equal(rowX2, Row(form.LDB, 3));
            });
        }

        [Fact]
        public void SegmentCommentDeviceCommentAtTheCursorAndTheCommentTable()
        {
            Ui.Run(form =>
            {
                Ladder ld = Program(form);
                // With the cursor on the empty row 3, the dialog text Outputs becomes a segment
                // comment for that row. The row then reports the comment text as its instruction
                // at column 0.
                Click(form, 3, 0);
                Ui.Answer<CommandEditDialog>(d =>
                {
                    d.tb_InputCmd.Text = "Outputs";
                    d.AcceptButton.PerformClick();
                });
                form.MmBkCmt.PerformClick();
                Assert.True(ld.isLadderCommentState(3));
                Assert.Equal("Outputs", ld.ConvertLadderTokentoInstruction(3, 0));

                // The comment dialog lists the devices of the element at the cursor.
                Click(form, 1, 40);
                // Column 40 of row 1 falls on the MOV K5 D0 element. Only D0 is listed: K5 does
                // not appear, and neither does X2 from the LD X2 contact in the same row.
                string[] devices = null;
                Ui.Answer<DeviceCommentEditDialog>(d =>
                {
                    devices = ((DataTable)d.DeviceComBox.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["DevName"]).ToArray();
                    d.DevCmt_Txt.Text = "Speed";
                    // ValidateChildren raises the Validating events of the dialog's controls
                    // before OK is pressed.
                    d.ValidateChildren();
                    d.AcceptButton.PerformClick();
                });
                form.MmDevCmt.PerformClick();
                Assert.Equal(new[] { "D0" }, devices);
                Assert.Equal("Speed", ld.Comment.GetDeviceComment("D0"));

                form.MmCmtWin.PerformClick();
                Form table = form.MdiChildren.Single(f => f is DeviceCommentForm);
                TabControl tabs = Ui.Find<TabControl>(table, "tabControl1");
                // The comment table has one tab for each device letter, in this order, and tab 0
                // is X.
                Assert.Equal(new[] { "X", "Y", "M", "A", "T", "C", "D", "P", "I" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
                DataGridView grid = (DataGridView)tabs.TabPages[0].Controls[0];
                // Grid indexers take [column, row]. Column 0 ticks the devices used in the ladder,
                // so X1 (from AND X1) is ticked and X3, which is unused, is not.
                Assert.Equal(true, grid[0, 1].Value);
                Assert.Equal(false, grid[0, 3].Value);

                // Column 2 holds the user-defined name. The name is checked only after EndEdit and
                // a move of the current cell to another row.
                grid.CurrentCell = grid[2, 0];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "START";
                grid.EndEdit();
                grid.CurrentCell = grid[2, 1];
                Assert.Equal("START", ld.Comment.GetUserDefineName("X0"));
                ld.Comment.SetDeviceComment("X0", "Start button");
                // With the name and comment cells of row 0 (columns 2 and 3) selected, Copy puts
                // both on the clipboard separated by a tab. Paste at column 2 of row 4 then fills
                // both the name and the comment of X4.
                grid.CurrentCell = grid[2, 0];
                grid[3, 0].Selected = true;
                ToolStripItemCollection menu = grid.ContextMenuStrip.Items;
                menu["cmsItem_Copy"].PerformClick();
                Assert.Equal("START\tStart button", Clipboard.GetText().Trim());
                grid.CurrentCell = grid[2, 4];
                menu["cmsItem_Paste"].PerformClick();
                Assert.Equal("START", ld.Comment.GetUserDefineName("X4"));
                Assert.Equal("Start button", ld.Comment.GetDeviceComment("X4"));
                grid.CurrentCell = grid[3, 4];
                // Delete on the comment cell clears only that cell. The name in column 2 stays,
                // and the change flag marks the project as changed.
                menu["cmsItem_Delete"].PerformClick();
                Assert.Equal("", ld.Comment.GetDeviceComment("X4"));
                Assert.Equal("START", ld.Comment.GetUserDefineName("X4"));
                Assert.True(MainData.DataChangeFg);

                // A paste of more lines than rows below stops at the last row.
                Clipboard.SetText("Last\r\nPast");
                // The X tab's last row is X511, so the second clipboard line has no row to go to
                // and is dropped.
                grid.CurrentCell = grid[3, grid.RowCount - 1];
                menu["cmsItem_Paste"].PerformClick();
                Assert.Equal("Last", ld.Comment.GetDeviceComment("X511"));
                // The newline that ends text copied from the grid fills no row below.
                ld.Comment.SetDeviceComment("X6", "Kept");
                // Pasted\r\n splits into Pasted and an empty tail. X6 keeping Kept shows that the
                // tail is not written over the next row.
                Clipboard.SetText("Pasted\r\n");
                grid.CurrentCell = grid[3, 5];
                menu["cmsItem_Paste"].PerformClick();
                Assert.Equal("Pasted", ld.Comment.GetDeviceComment("X5"));
                Assert.Equal("Kept", ld.Comment.GetDeviceComment("X6"));
                // A delete over DevName and Comment clears only the comment.
                grid.CurrentCell = grid[1, 0];
                // Column 1 holds the device name X0, which the delete leaves as it is.
                grid[3, 0].Selected = true;
                menu["cmsItem_Delete"].PerformClick();
                Assert.Equal("", ld.Comment.GetDeviceComment("X0"));
                Assert.Equal("X0", grid[1, 0].Value);
            });
        }

        [Fact]
        public void CommentTableTicksTheDevicesOfTheRowUnderASegmentComment()
        {
            Ui.Run(form =>
            {
                // The dialog answer is set before MmBkCmt, which turns Pump into a segment comment
                // at the cursor of the new project, row 0. LD X7 and OUT Y7 then go into row 1,
                // beneath the comment.
                Ui.NewProject(form);
                Ladder ld = form.LDB;
                Ui.Answer<CommandEditDialog>(d =>
                {
                    d.tb_InputCmd.Text = "Pump";
                    d.AcceptButton.PerformClick();
                });
                form.MmBkCmt.PerformClick();
                Put(ld, 1, 0, "LD X7");
                Put(ld, 1, 5, "OUT Y7");
                form.MmCmtWin.PerformClick();
                TabControl tabs = Ui.Find<TabControl>(form.MdiChildren.Single(f => f is DeviceCommentForm), "tabControl1");
                // Row 7 must be ticked in both the X grid and the Y grid, so devices in the row
                // under a segment comment count as used. The Y tab is selected before its grid is
                // read.
                Assert.Equal(true, ((DataGridView)tabs.TabPages[0].Controls[0])[0, 7].Value);
                tabs.SelectedIndex = 1;
                Assert.Equal(true, ((DataGridView)tabs.TabPages[1].Controls[0])[0, 7].Value);
            });
        }

        [Fact]
        public void SearchesFindTheDevicesOfAOneRowLadderAndOfTheRowUnderACommentFromAnyColumn()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                Ladder ld = form.LDB;
                Put(ld, 0, 0, "LD X4");
                Put(ld, 0, 5, "OUT Y4");
                form.MmCmtWin.PerformClick();
                TabControl tabs = Ui.Find<TabControl>(form.MdiChildren.Single(f => f is DeviceCommentForm), "tabControl1");
                // Row 0 is the only row, and X4 must still be ticked, so the scan that marks used
                // devices covers a one-row ladder.
                Assert.Equal(true, ((DataGridView)tabs.TabPages[0].Controls[0])[0, 4].Value);
                form.LdForm.Activate();
                // The find and replace dialog is looked up among the open forms after the click
                // returns, not answered by a handler as the modal dialogs are.
                form.MmRep.PerformClick();
                SearchDialog dialog = (SearchDialog)Application.OpenForms.Cast<Form>().Single(f => f is SearchDialog);
                Ui.Find<RadioButton>(dialog, "rbInstruction").Checked = true;
                Ui.Find<ComboBox>(dialog, "cbInstruction").SelectedItem = "OUT";
                Ui.Find<Button>(dialog, "btnFind").PerformClick();
                // OUT Y4 was entered at column 5 but is found at (0, 45), because the coil sits in
                // the last column.
                Assert.Equal(new Point(0, 45), new Point(ld.mem_x, ld.mem_y));
                dialog.Close();

                // The dialog's find from the comment row's column 5 reaches X7 at the next row's start.
                Ui.Answer<CommandEditDialog>(d =>
                {
                    d.tb_InputCmd.Text = "Pump";
                    d.AcceptButton.PerformClick();
                });
                form.LdForm.Activate();
                // The cursor is moved to row 2 so the segment comment goes there, and LD X7 / OUT
                // Y7 fill row 3 under it.
                ld.MoveCurrsortoPostion(2, 0);
                form.MmBkCmt.PerformClick();
                Put(ld, 3, 0, "LD X7");
                Put(ld, 3, 5, "OUT Y7");
                // The search starts from column 5 of the comment row, not from its column 0, and
                // must still step into row 3 to find X7 at (3, 0).
                ld.MoveCurrsortoPostion(2, 5);
                form.MmRep.PerformClick();
                dialog = (SearchDialog)Application.OpenForms.Cast<Form>().Single(f => f is SearchDialog);
                Ui.Find<TextBox>(dialog, "tbFind").Text = "X7";
                Ui.Find<Button>(dialog, "btnFind").PerformClick();
                Assert.Equal(new Point(3, 0), new Point(ld.mem_x, ld.mem_y));
                dialog.Close();
            });
        }

        [Fact]
        public void SearchBoxAndFindReplaceDialogFindDevicesAndInstructionsAndReplaceEverywhere()
        {
            Ui.Run(form =>
            {
                Ladder ld = Program(form);
                // X1 now appears at (0, 5), (4, 0) and (6, 0), and MOV appears in rows 1 and 6.
                Put(ld, 4, 0, "LD X1");
                Put(ld, 4, 5, "OUT M1");
                Put(ld, 6, 0, "LDP X1");
                Put(ld, 6, 5, "MOV D0 D1");
                Click(form, 0, 0);
                form.tbSearchText.Text = "X1";
                // Find next from (0, 0) stops at AND X1 at (0, 5). Two more steps reach LD X1 in
                // row 4 and LDP X1 in row 6, and find previous goes back to row 4. The toolbar
                // buttons and the menu item move through the same sequence.
                form.BnFindNext.PerformClick();
                Assert.Equal(new Point(0, 5), new Point(ld.mem_x, ld.mem_y));
                form.MmFindNext.PerformClick();
                form.MmFindNext.PerformClick();
                Assert.Equal(new Point(6, 0), new Point(ld.mem_x, ld.mem_y));
                form.BnFindPrv.PerformClick();
                Assert.Equal(new Point(4, 0), new Point(ld.mem_x, ld.mem_y));

                Click(form, 1, 0);
                form.MmRep.PerformClick();
                SearchDialog dialog = (SearchDialog)Application.OpenForms.Cast<Form>().Single(f => f is SearchDialog);
                // Opening the dialog with the cursor on LD X2 fills the find box with that device.
                Assert.Equal("X2", Ui.Find<TextBox>(dialog, "tbFind").Text);
                Ui.Find<TextBox>(dialog, "tbFind").Text = "X1";
                Ui.Find<Button>(dialog, "btnFind").PerformClick();
                Assert.Equal(new Point(4, 0), new Point(ld.mem_x, ld.mem_y));
                Ui.Find<RadioButton>(dialog, "rbInstruction").Checked = true;
                Ui.Find<ComboBox>(dialog, "cbInstruction").SelectedItem = "MOV";
                Ui.Find<Button>(dialog, "btnFind").PerformClick();
                // MOV is found at column 35. From row 4 the next match is MOV D0 D1 in row 6, and
                // the next find wraps past the end to MOV K5 D0 in row 1.
                Assert.Equal(new Point(6, 35), new Point(ld.mem_x, ld.mem_y));
                Ui.Find<Button>(dialog, "btnFind").PerformClick();
                Assert.Equal(new Point(1, 35), new Point(ld.mem_x, ld.mem_y));

                Ui.Find<TabControl>(dialog, "tabControl1").SelectedIndex = 1;
                Ui.Find<TextBox>(dialog, "tbRepFind").Text = "X1";
                Ui.Find<TextBox>(dialog, "tbRepWith").Text = "X9";
                // The message reports matches replaced out of matches found. Modal.Answer returns
                // the text of the box it answered with OK; here all three X1 uses take X9.
                Assert.Equal(new[] { "3 / 3 replaced." },
                             Modal.Answer(Ui.Find<Button>(dialog, "btnReplaceAll").PerformClick, Modal.Reply(DialogResult.OK)));
                Assert.Equal("AND X9", ld.ConvertLadderTokentoInstruction(0, 5));
                Assert.Equal("LD X9", ld.ConvertLadderTokentoInstruction(4, 0));
                Assert.Equal("LDP X9", ld.ConvertLadderTokentoInstruction(6, 0));
                dialog.Close();
            });
        }

        [Fact]
        public void DeviceSwapBySymbolSwapsTheDevicesAndUndoesInOneStep()
        {
            Ui.Run(form =>
            {
                Ladder ld = Program(form);
                // X0 and X2 are given names so that the swap can be entered as a name (START) and
                // as a lower-case device (x2). The added pair row shows both resolved, as X0/START
                // and X2/RESET.
                ld.Comment.SetUserDefineName("X0", "START");
                ld.Comment.SetUserDefineName("X2", "RESET");
                form.MmDevConvert.PerformClick();
                DeviceSwapForm swap = (DeviceSwapForm)form.MdiChildren.Single(f => f is DeviceSwapForm);
                Ui.Find<TextBox>(swap, "tbDevice1").Text = "START";
                Ui.Find<TextBox>(swap, "tbDevice2").Text = "x2";
                Ui.Find<Button>(swap, "btnAdd").PerformClick();
                DataGridView pairs = Ui.Find<DataGridView>(swap, "dgvSwap");
                Assert.Equal(new object[] { "X0", "START", "X2", "RESET" }, pairs.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
                // The swap exchanges every X0 and X2 in the ladder. Names stay with their device
                // numbers, so X0 is still START, and the pair list is emptied afterwards.
                Ui.Find<Button>(swap, "btnSwap").PerformClick();
                Assert.Equal("LD X2 | AND X1 | OUT Y0", Row(ld, 0));
                Assert.Equal("LD X0 | MOV K5 D0", Row(ld, 1));
                Assert.Equal("START", ld.Comment.GetUserDefineName("X0"));
                Assert.Equal(0, pairs.Rows.Count);
                swap.Close();

                form.LdForm.Activate();
                // A single undo reverses both rows, so the whole swap is recorded as one step.
                form.MmUndo.PerformClick();
                Assert.Equal("LD X0 | AND X1 | OUT Y0", Row(ld, 0));
                Assert.Equal("LD X2 | MOV K5 D0", Row(ld, 1));
            });
        }

        [Fact]
        public void ANewEditDropsTheRedoHistoryAndUndoStopsAtTheFirstStep()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                Ladder ld = form.LDB;
                Assert.False(ld.LadderEdit.AbleToUndo());
                Put(ld, 0, 0, "LD X0");
                Put(ld, 0, 5, "OUT Y0");
                // The fact undoes by calling LadderUndoAction and RowCommentUndo together. This
                // pair takes back OUT Y0, which leaves one step to redo.
                ld.LadderEdit.LadderUndoAction();
                ld.LadderEdit.RowCommentUndo();
                Assert.True(ld.LadderEdit.AbleToRedo());
                // A new edit made after an undo drops the redo history.
                Put(ld, 1, 0, "LD X1");
                Assert.False(ld.LadderEdit.AbleToRedo());
                // Two steps remain, LD X0 and LD X1. The third pass has nothing left to undo and
                // must leave both the ladder and the row comment table empty rather than fail.
                for (int i = 0; i < 3; i++)
                {
                    ld.LadderEdit.LadderUndoAction();
                    ld.LadderEdit.RowCommentUndo();
                }
                Assert.False(ld.LadderEdit.AbleToUndo());
                Assert.Equal("", Row(ld, 0) + Row(ld, 1));
                Assert.Equal(0, ld.Comment.dsRowCmt.Tables["RowComment"].Rows.Count);
            });
        }

        [Fact]
        public void SwapIsRefusedWholeAndReplaceAllSkipsWhereAnElementCannotTakeTheNewDevice()
        {
            Ui.Run(form =>
            {
                Ladder ld = Program(form);
                // Y0 now occurs both in the coil OUT Y0 and in the contact LD Y0.
                Put(ld, 4, 0, "LD Y0");
                form.MmDevConvert.PerformClick();
                DeviceSwapForm swap = (DeviceSwapForm)form.MdiChildren.Single(f => f is DeviceSwapForm);
                Ui.Find<TextBox>(swap, "tbDevice1").Text = "X0";
                Ui.Find<TextBox>(swap, "tbDevice2").Text = "Y0";
                Ui.Find<Button>(swap, "btnAdd").PerformClick();
                // The coil OUT Y0 cannot take X0.
                string refused = Modal.Answer(Ui.Find<Button>(swap, "btnSwap").PerformClick, Modal.Reply(DialogResult.OK)).Single();
                // The message names the pair the failing element would need, Y0 -> X0, and nothing
                // is swapped anywhere: row 0 keeps X0 and row 4 keeps Y0.
                Assert.StartsWith("Y0 -> X0: " + MainData.rmLang.GetString("Operating forbidden"), refused);
                Assert.Equal("LD X0 | AND X1 | OUT Y0", Row(ld, 0));
                Assert.Equal("LD Y0", Row(ld, 4));
                swap.Close();

                form.LdForm.Activate();
                form.MmRep.PerformClick();
                SearchDialog dialog = (SearchDialog)Application.OpenForms.Cast<Form>().Single(f => f is SearchDialog);
                Ui.Find<TabControl>(dialog, "tabControl1").SelectedIndex = 1;
                Ui.Find<TextBox>(dialog, "tbRepFind").Text = "Y0";
                Ui.Find<TextBox>(dialog, "tbRepWith").Text = "X5";
                // Replace all instead works element by element. Of the two Y0 matches, only LD Y0
                // can take X5, so 1 / 2 are replaced and OUT Y0 stays as it is.
                Assert.Equal(new[] { "1 / 2 replaced." },
                             Modal.Answer(Ui.Find<Button>(dialog, "btnReplaceAll").PerformClick, Modal.Reply(DialogResult.OK)));
                Assert.Equal("LD X0 | AND X1 | OUT Y0", Row(ld, 0));
                Assert.Equal("LD X5", Row(ld, 4));
                dialog.Close();
            });
        }

        /// <summary>
        /// Two saved programs: the second has X3 for X1 in row 0 and an extra row 2.
        /// </summary>
        private static string[] SaveTwoPrograms(MainForm form)
        {
            string[] paths = new string[2];
            string[][] programs =
            {
                new[] { "LD X0", "AND X1", "OUT Y0", "LD X2", "MOV K5 D0", "LDI M5", "OUT Y1" },
                new[] { "LD X0", "AND X3", "OUT Y0", "LD X2", "MOV K5 D0", "LD X8", "OUT Y8", "LDI M5", "OUT Y1" },
            };
            // Each pass closes the open project, creates a new one and keeps its path, types the
            // lines in order at the advancing cursor, and saves with the message answered OK. The
            // two paths are returned for the compare dialog and for Delete.
            for (int k = 0; k < 2; k++)
            {
                form.MmClose.PerformClick();
                paths[k] = Ui.NewProject(form);
                foreach (string line in programs[k])
                    Assert.True(form.LDB.InstructionCommandInput(line));
                Modal.Answer(form.MmSave.PerformClick, Modal.Reply(DialogResult.OK));
            }
            return paths;
        }

        private static void Delete(string[] paths)
        {
            // Removes the three files kept beside each project path. File.Delete raises no error
            // when a file does not exist.
            foreach (string path in paths)
                foreach (string ext in new[] { ".gmc", ".LAD", ".LCM" })
                    System.IO.File.Delete(System.IO.Path.ChangeExtension(path, ext));
        }

        [Fact]
        public void CompareMarksTheDifferencesSideBySideAndOpensASideInTheEditor()
        {
            Ui.Run(form =>
            {
                string[] paths = SaveTwoPrograms(form);
                // The files are deleted in finally, so a failed assert leaves none behind.
                try
                {
                    string[] found = null, copied = null, undone = null;
                    DiffSection[] sections = null;
                    // Modal.Answer picks the left file, then the right file, and then works the
                    // compare window in the handler. The results are copied out to locals and
                    // checked after Modal.Answer returns.
                    Modal.Answer(form.MmCompare.PerformClick, Modal.PickFile(paths[0]), Modal.PickFile(paths[1]), f =>
                    {
                        CompareForm compare = (CompareForm)f;
                        ListBox clue = Ui.Find<ListBox>(compare, "lbClue");
                        found = clue.Items.Cast<string>().ToArray();
                        sections = compare.Sections.ToArray();
                        clue.SelectedIndex = 0;
                        // Copying section 0 to the right marks it as copied, and Undo restores the
                        // list of differences as it was first found.
                        Ui.Find<Button>(compare, "btnToRight").PerformClick();
                        copied = clue.Items.Cast<string>().ToArray();
                        Ui.Find<Button>(compare, "btnUndo").PerformClick();
                        undone = clue.Items.Cast<string>().ToArray();
                        // Opening the right side loads its file in the editor. Because the copy
                        // was undone, the right file still holds AND X3 and the extra LD X8 row.
                        Ui.Find<Button>(compare, "btnOpenRight").PerformClick();
                    });
                    Assert.Equal(new[] { "Row 0-0: changed", "Row 2-2: only right" }, found);
                    Assert.Equal(new[] { 0, 1 }, sections.Select(d => d.SyncDir).ToArray());
                    Assert.Equal("Row 0-0: copied", copied[0]);
                    Assert.Equal(found, undone);
                    Assert.Equal(paths[1], MainData.OpenFilePath);
                    Assert.Equal("LD X8", form.LDB.ConvertLadderTokentoInstruction(2, 0));
                    Assert.Equal("AND X3", form.LDB.ConvertLadderTokentoInstruction(0, 5));
                    Assert.True(form.LdForm.Visible);
                }
                finally
                {
                    Delete(paths);
                }
            });
        }

        [Fact]
        public void CompareSavesCopiedSectionsIntoTheFilesAndComparesThemAnew()
        {
            Ui.Run(form =>
            {
                string[] paths = SaveTwoPrograms(form);
                try
                {
                    string count = null;
                    Modal.Answer(form.MmCompare.PerformClick, Modal.PickFile(paths[0]), Modal.PickFile(paths[1]), f =>
                    {
                        CompareForm compare = (CompareForm)f;
                        ListBox clue = Ui.Find<ListBox>(compare, "lbClue");
                        // Section 1, the row that exists only on the right, is copied to the left
                        // before section 0, the changed row 0. After both copies, saving and
                        // comparing again finds no difference.
                        clue.SelectedIndex = 1;
                        Ui.Find<Button>(compare, "btnToLeft").PerformClick();
                        clue.SelectedIndex = 0;
                        Ui.Find<Button>(compare, "btnToLeft").PerformClick();
                        Ui.Find<Button>(compare, "btnSave").PerformClick();
                        count = Ui.Find<Label>(compare, "lblCount").Text;
                        Ui.Find<Button>(compare, "btnOpenLeft").PerformClick();
                    }, Modal.Reply(DialogResult.OK));
                    Assert.Equal("0 differences", count);
                    // The reopened left file now matches the right: X3 in row 0, LD X8 in row 2,
                    // and LDI M5 pushed down to row 3.
                    Assert.Equal(paths[0], MainData.OpenFilePath);
                    Assert.Equal("AND X3", form.LDB.ConvertLadderTokentoInstruction(0, 5));
                    Assert.Equal("LD X8", form.LDB.ConvertLadderTokentoInstruction(2, 0));
                    Assert.Equal("LDI M5", form.LDB.ConvertLadderTokentoInstruction(3, 0));
                }
                finally
                {
                    Delete(paths);
                }
            });
        }

        [Fact]
        public void PrintPreviewShowsTheRowsOnPages()
        {
            Ui.Run(form =>
            {
                Ladder ld = Program(form);
                // Rows 3 to 79 each get one contact, which makes 80 rows, enough for the preview
                // to need at least two pages.
                for (int x = 3; x < 80; x++)
                    Put(ld, x, 0, "LD X" + x);
                int pages = 0, ink = 0;
                decimal to = 0;
                Modal.Answer(form.MmPrn.PerformClick, d =>
                {
                    // The print dialog's last row starts at 79, the last used row. The preview is
                    // opened from the dialog and the dialog is closed, and the second handler then
                    // works the preview window.
                    to = Ui.Find<NumericUpDown>(d, "nudTo").Value;
                    Ui.Find<Button>(d, "btnPreview").PerformClick();
                    d.Close();
                }, p =>
                {
                    // Each page is a PictureBox inside the preview's first control. The first page
                    // is sampled at every third pixel in both directions, and more than 100
                    // non-white samples show that it has drawing on it.
                    PictureBox[] boxes = p.Controls[0].Controls.OfType<PictureBox>().ToArray();
                    pages = boxes.Length;
                    Bitmap first = (Bitmap)boxes[0].Image;
                    for (int y = 0; y < first.Height; y += 3)
                        for (int x = 0; x < first.Width; x += 3)
                            if (first.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
                                ink++;
                    p.Close();
                });
                Assert.Equal(79m, to);
                Assert.True(pages >= 2);
                Assert.True(ink > 100);
            });
        }

        [Fact]
        public void MonitorNumberFormatIsKeptAndShownInTheLadder()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                Ladder ld = form.LDB;
                Put(ld, 0, 0, "LD M0");
                Put(ld, 0, 5, "MOV D0 D1");
                // D0 gets a monitored value of -5, held as the bytes of an Int32 in the monitor's
                // state list, and the monitor flag is set so the drawn ladder depends on the
                // chosen number format.
                TDEVSTATE d0 = new TDEVSTATE();
                d0.DevName = "D0";
                d0.ValState = BitConverter.GetBytes(-5);
                ld.MLCMonitor.DevStateList.Add(d0);
                MainData.MonitorFlag = true;
                try
                {
                    // The top two rows are rendered under decimal, hex and unsigned decimal. The
                    // value -5 must give three different images, and going back to decimal must
                    // give the first image again.
                    string dec = Pixels(form);
                    form.Dig16.PerformClick();
                    Assert.Equal(eMonitFormat.HEX_FORMAT, MainData.MonitorDataFormat);
                    Assert.True(form.Dig16.Checked && !form.Dig10.Checked);
                    string hex = Pixels(form);
                    form.UnsignedDig10.PerformClick();
                    string unsigned = Pixels(form);
                    Assert.Equal(3, new[] { dec, hex, unsigned }.Distinct().Count());
                    form.Dig10.PerformClick();
                    Assert.Equal(dec, Pixels(form));
                    form.folatToolStripMenuItem.PerformClick();
                    Assert.Equal(eMonitFormat.FLOAT_FORMAT, MainData.MonitorDataFormat);

                    // The format stays for the next project.
                    MainData.MonitorFlag = false;
                    // Monitoring is turned off and the project marked unchanged before closing.
                    // The float format chosen above is still selected, and its menu item checked,
                    // in the next project.
                    MainData.DataChangeFg = false;
                    form.MmClose.PerformClick();
                    Ui.NewProject(form);
                    Assert.Equal(eMonitFormat.FLOAT_FORMAT, MainData.MonitorDataFormat);
                    Assert.True(form.folatToolStripMenuItem.Checked);
                }
                finally
                {
                    // The format outlives the project, so it is set back to decimal for later
                    // facts.
                    form.Dig10.PerformClick();
                }
            });
        }

        private static string Pixels(MainForm form)
        {
            // Draws the ladder into a bitmap as wide as the ladder window's client area and two
            // rows high, then writes each pixel as '.' for pure white and '#' for anything else.
            // Two equal strings mean identical drawings at this size. Pixels the drawing leaves
            // untouched keep the new bitmap's transparent default and count as '#'.
            using (Bitmap bmp = new Bitmap(form.LdForm.ClientSize.Width, 2 * form.LDB.wvertlen))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    form.LDB.Draw(g, form.LdForm);
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int y = 0; y < bmp.Height; y++)
                    for (int x = 0; x < bmp.Width; x++)
                        sb.Append(bmp.GetPixel(x, y).ToArgb() == Color.White.ToArgb() ? '.' : '#');
                return sb.ToString();
            }
        }

        [Fact]
        public void LanguageSwitchChangesMenusAndMessagesAndIsKeptForTheNextStart()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                // Every window of the main window takes the new language.
                form.MmDevConvert.PerformClick();
                form.MmViewBit.PerformClick();
                form.MmViewReg.PerformClick();
                form.MmViewDevice.PerformClick();
                // The ladder window is activated last, and its caption is among the texts checked
                // below.
                form.LdForm.Activate();
                form.traditionalLanguageToolStripMenuItem.PerformClick();
                // Traditional Chinese changes the menu texts, the strings in MainData.rmLang, the
                // mode label, the window title, the project tree and the ladder caption together.
                Assert.Equal("檔案(&F)", form.FileMenu.Text);
                Assert.Equal("復原(&U)", form.MmUndo.Text);
                Assert.Equal("錯誤", MainData.rmLang.GetString("Error"));
                Assert.Equal("覆寫", form.tslModeItem.Text);
                Assert.StartsWith("MLC 編輯器", form.Text);
                Assert.StartsWith("專案", form.treeView1.Nodes[0].Text);
                Assert.Equal("階梯圖", form.LdForm.Text);
                Assert.True(form.traditionalLanguageToolStripMenuItem.Checked);

                // Choosing simplified Chinese moves the check mark, so only one language item is
                // checked at a time.
                form.simplifiedChineseToolStripMenuItem.PerformClick();
                Assert.Equal("文件(&F)", form.FileMenu.Text);
                Assert.Equal("错误", MainData.rmLang.GetString("Error"));
                Assert.True(form.simplifiedChineseToolStripMenuItem.Checked);
                Assert.False(form.traditionalLanguageToolStripMenuItem.Checked);

                // The form is closed with no unsaved change. Closing stores the chosen culture in
                // the user settings, and a new MainForm starts in that language.
                MainData.DataChangeFg = false;
                form.Close();
                Assert.Equal("zh-CHS", MLCSettings.Default.UserUICulture);
                MainForm next = new MainForm();
                try
                {
                    next.Show();
                    Assert.Equal("文件(&F)", next.FileMenu.Text);
                    // Switching the new window back to English leaves later facts with English
                    // texts and messages. The finally block closes and disposes the window even if
                    // an assert fails.
                    next.englishToolStripMenuItem.PerformClick();
                    Assert.Equal("&File", next.FileMenu.Text);
                    Assert.Equal("Error", MainData.rmLang.GetString("Error"));
                }
                finally
                {
                    next.Close();
                    next.Dispose();
                }
            });
        }
    }
}
