/*
 * Drives the editor's main window as a user would to enter and change ladder elements, then reads
 * the result back from the Ladder model through ConvertLadderTokentoInstruction, RelayName and the
 * raw LdMem bytes. Each test starts with Ui.Run and Ui.NewProject. Each dialog answer is
 * registered with Ui.Answer before the click or key that opens that dialog. Message boxes are
 * caught by Boxes.Answer inside a using block, which collects their texts into a list for the test
 * to compare. The helpers Enter, Type, CellType, Values and Fill share no state, and ladder
 * positions are given as a row and a column counted in steps of Cell.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MLCEditor;
using Xunit;
using Boxes = Robotics.Tests.TelroRo.Ui;

namespace Robotics.Tests.MLCEditor
{
    /// <summary>
    /// Entering the ladder through the main window: basic instructions from the toolbar, by
    /// typing and by double-click, VRT/DVRT tables, rows, lines, segment comments and jumps.
    /// </summary>
    public class InstructionTests
    {
        /// <summary>
        /// Cell is the column step between neighbouring elements in ladder memory. The other three
        /// are values of the high nibble of a type byte, compared after masking with 0xF0 as
        /// CellType does.
        /// </summary>
        private const int Cell = 5, Hline = 0x50, InvRy = 0xd0, VlineMark = 0x10;

        /// <summary>
        /// Answers the next instruction box with this text, as typed, and OK.
        /// </summary>
        internal static void Enter(string text)
        {
            // The answer has to be queued before the click or key that opens the box. It sets the
            // whole text at once rather than key by key, then presses the dialog's accept button.
            Ui.Answer<CommandEditDialog>(d =>
            {
                d.tb_InputCmd.Text = text;
                d.AcceptButton.PerformClick();
            });
        }

        /// <summary>
        /// A typed character, as the message loop hands it on: first to the form's key
        /// preprocessing (menu mnemonics), then to KeyPress.
        /// </summary>
        private static void Type(Control target, char ch)
        {
            // Builds a WM_CHAR message for the control's handle, with the character as its wParam.
            // If PreProcessMessage handles the message, the character is used up and KeyPress is
            // never raised, as in the real message loop.
            Message msg = Message.Create(target.Handle, 0x0102, (System.IntPtr)ch, System.IntPtr.Zero);
            if (!target.PreProcessMessage(ref msg))
                Boxes.Call(target, "OnKeyPress", new KeyPressEventArgs(ch));
        }

        /// <summary>
        /// Returns the element type at row x, column y. Each row takes 50 bytes of LdMem and the
        /// type byte for column y is at y + 1, so row 0 at column 2 * Cell reads byte 11. Only the
        /// high nibble is kept.
        /// </summary>
        private static int CellType(Ladder ld, int x, int y)
        {
            return ld.LdData.LdMem[x * 50 + y + 1] & 0xF0;
        }

        [Fact]
        public void BasicInstructionsComeFromTheToolbarTypingAndDoubleClick()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                Ladder ld = form.LDB;
                LadderForm lad = form.LdForm;
                string shown = null;
                // The LD toolbar button opens the box already holding the mnemonic and a space, so
                // only the device is left to type.
                Ui.Answer<CommandEditDialog>(d =>
                {
                    shown = d.tb_InputCmd.Text;
                    d.tb_InputCmd.Text = "LD X0";
                    d.AcceptButton.PerformClick();
                });
                form.tsbLD.PerformClick();
                Assert.Equal("LD ", shown);

                // A typed letter opens the box with that letter; O is also a menu mnemonic.
                Ui.Answer<CommandEditDialog>(d =>
                {
                    shown = d.tb_InputCmd.Text;
                    d.tb_InputCmd.Text = "ANI M3071";
                    d.AcceptButton.PerformClick();
                });
                // The character first goes through PreProcessMessage, so this checks that it still
                // reaches KeyPress and opens the box showing a capital O.
                Type(lad, 'o');
                Assert.Equal("O", shown);
                // After each entry the cursor steps one cell right, so INV lands at 2 * Cell and
                // the horizontal line at 3 * Cell.
                form.tsbINV.PerformClick();
                form.tsbHLine.PerformClick();
                Enter("OUT Y0");
                // The cursor is at 4 * Cell here, yet OUT reads back at 9 * Cell, so an output is
                // not placed at the cursor column.
                form.tsbOUT.PerformClick();
                Assert.Equal("LD X0", ld.ConvertLadderTokentoInstruction(0, 0));
                Assert.Equal("ANI M3071", ld.ConvertLadderTokentoInstruction(0, Cell));
                Assert.Equal(InvRy, CellType(ld, 0, 2 * Cell));
                Assert.Equal(Hline, CellType(ld, 0, 3 * Cell));
                Assert.Equal("OUT Y0", ld.ConvertLadderTokentoInstruction(0, 9 * Cell));

                // A double-click edits the element under the cursor.
                Ui.Answer<CommandEditDialog>(d =>
                {
                    shown = d.tb_InputCmd.Text;
                    d.tb_InputCmd.Text = "LDF X1";
                    d.AcceptButton.PerformClick();
                });
                // Screen cell n, starting at n * whorzlen, maps to memory column (n - 1) * Cell,
                // so x = whorzlen + 5 hits column 0 of row 0. The down and up before the
                // double-click move the cursor there first.
                int x = ld.whorzlen + 5;
                Ui.Mouse(lad, "OnMouseDown", x, 5);
                Ui.Mouse(lad, "OnMouseUp", x, 5);
                Ui.Mouse(lad, "OnMouseDoubleClick", x, 5);
                // The box opens holding the current instruction, and OK replaces that element in
                // place.
                Assert.Equal("LD X0", shown);
                Assert.Equal("LDF X1", ld.ConvertLadderTokentoInstruction(0, 0));

                // A vertical line from the second cell down to the next row, and back off.
                ld.MoveCurrsortoPostion(0, Cell);
                form.tsbVLine.PerformClick();
                // The mark is read from byte Cell + 2 of row 0, which is byte 7, one past the type
                // byte that CellType reads for column Cell (byte 6).
                Assert.Equal(VlineMark, ld.LdData.LdMem[Cell + 2] & 0xF0);
                form.MmDelVline.PerformClick();
                Assert.Equal(0, ld.LdData.LdMem[Cell + 2] & 0xF0);

                // A device out of range is refused with its message and the box stays open.
                List<string> told = new List<string>();
                bool stillOpen = false;
                // Row 1 is still empty, so the last assert can show that the refused entry left
                // nothing behind.
                ld.MoveCurrsortoPostion(1, 0);
                using (Boxes.Answer("MessageBoxForm", box => Boxes.Click(box, "OK"), told))
                {
                    Ui.Answer<CommandEditDialog>(d =>
                    {
                        d.tb_InputCmd.Text = "LDP X512";
                        d.AcceptButton.PerformClick();
                        // Visible is read right after OK, once the message box has been answered,
                        // to show that the refusal did not close the dialog. Cancel then closes
                        // it.
                        stillOpen = d.Visible;
                        d.CancelButton.PerformClick();
                    });
                    form.tsbLDP.PerformClick();
                }
                Assert.Equal(new[] { "Input error!" }, told);
                Assert.True(stillOpen);
                Assert.Equal("", ld.ConvertLadderTokentoInstruction(1, 0));
            });
        }

        [Fact]
        public void DeviceRangesAreThoseTheCodeHolds()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                Ladder ld = form.LDB;
                List<string> told = new List<string>();
                using (Boxes.Answer("MessageBoxForm", box => Boxes.Click(box, "OK"), told))
                {
                    // The highest accepted numbers are M3071 and D1535. One more than either is
                    // refused with a message box.
                    Assert.True(ld.InstructionCommandInput("LD M3071"));
                    Assert.True(ld.InstructionCommandInput("MOV K1 D1535"));
                    ld.MoveCurrsortoPostion(1, 0);
                    Assert.False(ld.InstructionCommandInput("LD M3072"));
                    Assert.False(ld.InstructionCommandInput("MOV K1 D1536"));
                }
                // There is one message box for each refused input, two in all.
                Assert.Equal(2, told.Count);
                // isCorrectDeviceName applies the same limits without showing any dialog.
                Assert.True(ld.Device.isCorrectDeviceName("D1535"));
                Assert.False(ld.Device.isCorrectDeviceName("D1536"));
                Assert.False(ld.Device.isCorrectDeviceName("M3072"));
            });
        }

        [Fact]
        public void VrtAndDvrtTablesAreFilledInAndEdited()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                Ladder ld = form.LDB;
                // Enter only queues the answer. The Return key on the ladder window is what opens
                // the box, and the table dialog follows it.
                Enter("VRT X0 K2 D0");
                // An empty grid cell is stored as SysDef.VRTEmptyValue, while 65534 is still
                // accepted as a real value.
                Ui.Answer<TableInputDialog>(d => Fill(d, "10", "20", "", "65534"));
                Ui.Key(form.LdForm, Keys.Return);
                // Tables are held in the static MainData.TblDataList under the row of their head,
                // here row 0.
                TblDataStruct vrt = MainData.TblDataList.GetItem(0, true);
                Assert.Equal(new ushort[] { 10, 20, SysDef.VRTEmptyValue, 65534 }, vrt.table);
                // The VRT spans more than one row. Row 1 reads back the whole instruction and
                // shows the next device, X1, as its relay name.
                Assert.Equal("VRT X0 K2 D0", ld.ConvertLadderTokentoInstruction(1, 0));
                Assert.Equal("X1", ld.RelayName(1, 0));

                // The table is edited again from the ladder window's menu, on any of its rows.
                ld.MoveCurrsortoPostion(1, 0);
                string[] shown = null;
                Ui.Answer<TableInputDialog>(d =>
                {
                    shown = Values(d);
                    Fill(d, "10", "20", "30", "");
                });
                // Opening from row 1 edits the table whose head is row 0. VRTEmptyValue is shown
                // back as an empty cell.
                form.LdForm.PopTblEdit_Click(null, null);
                Assert.Equal(new[] { "10", "20", "", "65534" }, shown);
                Assert.Equal(new ushort[] { 10, 20, 30, SysDef.VRTEmptyValue }, vrt.table);

                ld.MoveCurrsortoPostion(2, 0);
                Enter("DVRT M0 K1 D10");
                // DVRT keeps its values as floats in ftable instead of table.
                Ui.Answer<TableInputDialog>(d => Fill(d, "1.5", "-2.25"));
                Ui.Key(form.LdForm, Keys.Return);
                Assert.Equal(new[] { 1.5f, -2.25f }, MainData.TblDataList.GetItem(2, true).ftable);
                Assert.Equal("DVRT M0 K1 D10", ld.ConvertLadderTokentoInstruction(2, 0));

                // A value that is no table value is refused.
                List<string> told = new List<string>();
                using (Boxes.Answer("MessageBoxForm", box => Boxes.Click(box, "OK"), told))
                {
                    Ui.Answer<TableInputDialog>(d =>
                    {
                        // The value is typed into an open cell editor and OK is pressed while the
                        // edit is still open, so the range check runs on the edit in progress. The
                        // edit is then cancelled and the dialog dismissed.
                        DataGridView grid = Ui.Find<DataGridView>(d, "dgvTable");
                        grid.CurrentCell = grid.Rows[0].Cells[1];
                        grid.BeginEdit(false);
                        grid.EditingControl.Text = "65535";
                        Ui.Find<Button>(d, "btnOK").PerformClick();
                        grid.CancelEdit();
                        grid.EndEdit();
                        d.CancelButton.PerformClick();
                    });
                    // Row 0 is the VRT head, so this opens that same table again.
                    ld.MoveCurrsortoPostion(0, 0);
                    form.LdForm.PopTblEdit_Click(null, null);
                }
                Assert.Equal(new[] { "Out of range" }, told);
                // The refused edit leaves the stored first value at 10.
                Assert.Equal(10, vrt.table[0]);

                // Grown from a row below its head, the table pushes the DVRT under it down whole.
                ld.MoveCurrsortoPostion(1, 0);
                // Row 1 lies inside the VRT. K2 covered rows 0 and 1; K3 entered here rewrites it
                // from its head to cover rows 0 to 2.
                Enter("VRT X0 K3 D0");
                // Calling Fill with no values just presses OK on the values already shown.
                Ui.Answer<TableInputDialog>(d => Fill(d));
                Ui.Key(form.LdForm, Keys.Return);
                Assert.Equal("VRT X0 K3 D0", ld.ConvertLadderTokentoInstruction(2, 0));
                Assert.Equal("DVRT M0 K1 D10", ld.ConvertLadderTokentoInstruction(3, 0));
                // The DVRT's table moves with it and is now kept under key 3.
                Assert.Equal(new[] { 1.5f, -2.25f }, MainData.TblDataList.GetItem(3, true).ftable);
            });
        }

        /// <summary>
        /// Returns column 1 of every grid row as a string, one entry per row.
        /// </summary>
        private static string[] Values(TableInputDialog d)
        {
            DataGridView grid = Ui.Find<DataGridView>(d, "dgvTable");
            string[] values = new string[grid.Rows.Count];
            for (int i = 0; i < values.Length; i++)
                values[i] = (string)grid.Rows[i].Cells[1].Value;
            return values;
        }

        /// <summary>
        /// Sets column 1 of the first values.Length rows and leaves the rest unchanged, then
        /// presses OK. The grid needs at least as many rows as there are values.
        /// </summary>
        private static void Fill(TableInputDialog d, params string[] values)
        {
            DataGridView grid = Ui.Find<DataGridView>(d, "dgvTable");
            for (int i = 0; i < values.Length; i++)
                grid.Rows[i].Cells[1].Value = values[i];
            Ui.Find<Button>(d, "btnOK").PerformClick();
        }

        [Fact]
        public void RowsSegmentCommentsAndJumps()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                Ladder ld = form.LDB;
                // Rows 0 to 2 each get a contact and an output.
                for (int row = 0; row < 3; row++)
                {
                    ld.MoveCurrsortoPostion(row, 0);
                    ld.InstructionCommandInput("LD X" + row);
                    ld.InstructionCommandInput("OUT Y" + row);
                }
                ld.MoveCurrsortoPostion(1, 0);
                // Inserting a line shifts row 1 and everything below it down one row. LadLineEnd,
                // the last used row, goes from 2 to 3.
                form.MmInsLine.PerformClick();
                Assert.Equal("", ld.ConvertLadderTokentoInstruction(1, 0));
                Assert.Equal("LD X1", ld.ConvertLadderTokentoInstruction(2, 0));
                Assert.Equal(3u, ld.LadLineEnd);

                // The new empty row takes a segment comment.
                Enter("Conveyor start");
                // The comment menu opens the box answered by Enter above and puts the text on the
                // cursor row.
                form.MmBkCmt.PerformClick();
                Assert.True(ld.isLadderCommentState(1));
                Assert.Equal("Conveyor start", ld.ConvertLadderTokentoInstruction(1, 0));
                // Deleting the comment row pulls the rows below it back up one.
                form.MmDelLine.PerformClick();
                Assert.False(ld.isLadderCommentState(1));
                Assert.Equal("LD X1", ld.ConvertLadderTokentoInstruction(1, 0));
                Assert.Equal(2u, ld.LadLineEnd);

                // Go-to-end moves to row LadLineEnd, which is 2 here.
                form.MmGoEnd.PerformClick();
                Assert.Equal(2, ld.mem_x);
                form.MmGoTop.PerformClick();
                Assert.Equal(0, ld.mem_x);
                // The jump box takes a row number.
                Enter("1");
                form.MmJump.PerformClick();
                Assert.Equal(1, ld.mem_x);

                // A row past the end is refused and the box stays for another.
                List<string> told = new List<string>();
                using (Boxes.Answer("MessageBoxForm", box => Boxes.Click(box, "OK"), told))
                {
                    Ui.Answer<CommandEditDialog>(d =>
                    {
                        // 7 is past LadLineEnd 2, so the first OK is refused and the box stays
                        // open for the second number.
                        d.tb_InputCmd.Text = "7";
                        d.AcceptButton.PerformClick();
                        d.tb_InputCmd.Text = "2";
                        d.AcceptButton.PerformClick();
                    });
                    form.BnJump.PerformClick();
                }
                Assert.Equal(new[] { "Out of range" }, told);
                Assert.Equal(2, ld.mem_x);

                // A line inserted above several edited networks moves each of them down by one.
                ld.MoveCurrsortoPostion(5, 0);
                ld.InstructionCommandInput("LD X5");
                ld.MoveCurrsortoPostion(8, 0);
                ld.InstructionCommandInput("LD X8");
                ld.MoveCurrsortoPostion(1, 0);
                // Inserting at row 1 moves those marks to rows 6 and 9, so row 5 is no longer in
                // any range.
                form.MmInsLine.PerformClick();
                Assert.NotEqual(-1, ld.LadderEdit.isEditRange(6));
                Assert.NotEqual(-1, ld.LadderEdit.isEditRange(9));
                Assert.Equal(-1, ld.LadderEdit.isEditRange(5));
            });
        }
    }
}
