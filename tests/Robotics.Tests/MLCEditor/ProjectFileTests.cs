/*
 * Checks the editor's project files through the main window: saving and reopening by the Open
 * menu, the recent-file list and the command line, Save As, opening a program file without its
 * ladder and comment files, the save prompts on close and exit, and refusal of a damaged file.
 * Build creates a fixed ladder with a table, subroutine and interrupt; Snapshot turns everything a
 * project keeps into one string, so a save and reopen pass when the two strings match. Input and
 * Modal.Answer type commands and answer any dialogs they open, and each test removes its files in
 * a finally block through Delete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MLCEditor;
using Xunit;

namespace Robotics.Tests.MLCEditor
{
    /// <summary>
    /// The project files through the main window: save, close and open again (menu, recent
    /// files, command line), Save As, a program file alone, and the save prompts.
    /// </summary>
    public class ProjectFileTests
    {
        /// <summary>
        /// Types an instruction at a cell, as the command dialog does; the windows it opens get
        /// the answers.
        /// </summary>
        internal static void Input(Ladder ld, int row, int col, string text, params Action<Form>[] answers)
        {
            // Sets the cursor cell before typing, because InstructionCommandInput places the
            // command at mem_x, mem_y.
            ld.mem_x = row;
            ld.mem_y = col;
            bool ok = false;
            // Modal.Answer runs the input while handing each window it opens to the next answer in
            // order, so table dialogs such as VRT's are filled and closed.
            Modal.Answer(() => ok = ld.InstructionCommandInput(text), answers);
            // The command text is the failure message, so a rejected line names itself.
            Assert.True(ok, text);
        }

        /// <summary>
        /// A main program (X0 -> Y0, a VRT table X10 of 4 values, FEND), subroutine P5 (M2 -> Y1)
        /// and interrupt IX00 (X2 -> Y2), END; below a segment comment if asked.
        /// </summary>
        internal static void Build(MainForm form, bool segment)
        {
            Ladder ld = form.LDB;
            int row = 0;
            if (segment)
            {
                // The segment comment takes row 0, so the program starts one row lower.
                ld.mem_x = row++;
                ld.LadderEdit.input_SegmentComment(ref ld.mem_x, ref ld.mem_y, ref ld.cu_x, ref ld.cu_y, "Conveyor");
            }
            Input(ld, row, 0, "LD X0");
            Input(ld, row, 5, "OUT Y0");
            // The VRT dialog gets four values, 100 to 103, in column 1 before OK.
            Input(ld, row + 1, 0, "VRT X10 K2 D20", f =>
            {
                DataGridView grid = Ui.Find<DataGridView>(f, "dgvTable");
                for (int i = 0; i < 4; i++)
                    grid.Rows[i].Cells[1].Value = (100 + i).ToString();
                Ui.Find<Button>(f, "btnOK").PerformClick();
            });
            // The VRT table may take more than one row, so the next row comes from the ladder's
            // last used line rather than a fixed number.
            row = (int)ld.GetLineEnd(true) + 1;
            Input(ld, row, 0, "FEND");
            // Labels P5 and IX00 go in at column -5 on the same row as the first contact of the
            // rung they mark.
            Input(ld, row + 1, -5, "P5");
            Input(ld, row + 1, 0, "LD M2");
            Input(ld, row + 1, 5, "OUT Y1");
            Input(ld, row + 2, 0, "SRET");
            Input(ld, row + 3, -5, "IX00");
            Input(ld, row + 3, 0, "LD X2");
            Input(ld, row + 3, 5, "OUT Y2");
            Input(ld, row + 4, 0, "IRET");
            Input(ld, row + 5, 0, "END");
        }

        /// <summary>
        /// What a project file keeps: ladder memory, labels, tables, comments, title and code.
        /// </summary>
        internal static string Snapshot(MainForm form)
        {
            Ladder ld = form.LDB;
            StringBuilder sb = new StringBuilder();
            // Only the used part of ladder memory is compared: (last line + 1) * 50 bytes, e.g.
            // 200 bytes when the last line is 3.
            sb.Append(BitConverter.ToString(ld.LdData.LdMem, 0, (int)(ld.GetLineEnd(true) + 1) * 50)).Append('\n');
            sb.Append(string.Join(",", ld.LdData.Ladder_LABEL_P)).Append(string.Join(",", ld.LdData.Ladder_LABEL_I)).Append('\n');
            foreach (TblDataStruct t in MainData.TblDataList)
                sb.Append(t.LadNum + ":" + string.Join(",", t.table)).Append('\n');
            foreach (DataTable dt in ld.Comment.dsDevCmt.Tables)
                foreach (DataRow r in dt.Select("Symbol <> '' OR Comment <> ''"))
                    sb.Append(r["DevName"] + "=" + r["Symbol"] + "/" + r["Comment"]).Append('\n');
            foreach (DataRow r in ld.Comment.dsRowCmt.Tables["RowComment"].Select("Comment <> ''"))
                sb.Append(r["Row"] + "#" + r["Comment"]).Append('\n');
            sb.Append(MainData.ProgramTitle + "|" + MainData.DesignerName + "|" + MainData.CompanyName).Append('\n');
            // The compiled code is compared up to MLCCodeSize, so a save must have compiled first.
            sb.Append(BitConverter.ToString(form.INST.InsData.MLCCode, 0, (int)MainData.MLCCodeSize));
            return sb.ToString();
        }

        /// <summary>
        /// A new project, with no box after each compile (the option a user can turn off), so a
        /// save asks nothing whatever the shared settings say.
        /// </summary>
        internal static string NewProject(MainForm form)
        {
            string path = Ui.NewProject(form);
            // With this box off, no compile-completed message appears, and saves need no answers.
            MainData.isCompileCompletedMessage = false;
            return path;
        }

        internal static void Delete(string gmc)
        {
            // Covers the files a project writes, plus the 2-named ones that Save As creates;
            // File.Delete does nothing for a file that is absent.
            foreach (string ext in new[] { ".gmc", ".LAD", ".LCM", ".sbd", "i.sbd", "2.gmc", "2.LAD", "2.LCM" })
                File.Delete(Path.ChangeExtension(gmc, null) + ext);
        }

        [Fact]
        public void SavedProjectComesBackByOpenRecentFileAndCommandLine()
        {
            // The title, designer and company are shared static state; they are captured here and
            // restored in the finally block.
            string title = MainData.ProgramTitle, designer = MainData.DesignerName, company = MainData.CompanyName;
            Ui.Run(form =>
            {
                string path = NewProject(form);
                try
                {
                    Build(form, true);
                    form.LDB.Comment.SetDeviceComment("X0", "Start button");
                    form.LDB.Comment.SetUserDefineName("X0", "START");
                    form.LDB.Comment.SetDeviceComment("P5", "Pump");
                    // The row comment table is resized first so that row 2 exists for the comment
                    // below.
                    form.LDB.Comment.ReviseRowCmtDataSet(3);
                    form.LDB.Comment.dsRowCmt.Tables["RowComment"].Rows[2]["Comment"] = "Table of speeds";
                    MainData.ProgramTitle = "Conveyor line";
                    MainData.DesignerName = "Ann";
                    MainData.CompanyName = "Works";

                    // Saving compiles the changed ladder first.
                    Modal.Answer(() => form.MmSave.PerformClick());
                    // The save clears the change flag and leaves compiled code, so the snapshot
                    // includes code.
                    Assert.False(MainData.DataChangeFg);
                    Assert.True(MainData.MLCCodeSize > 0);
                    string saved = Snapshot(form);
                    form.MmClose.PerformClick();
                    Assert.Null(form.LDB);
                    // Cleared so the reopened project must bring these three values back from the
                    // file.
                    MainData.ProgramTitle = MainData.DesignerName = MainData.CompanyName = "";

                    // Modal.PickFile answers the open dialog with the saved path.
                    Modal.Answer(() => form.MmOpen.PerformClick(), Modal.PickFile(path));
                    Assert.Equal(saved, Snapshot(form));
                    Assert.Equal("MLC Editor - " + Path.GetFileName(path), form.Text);
                    Assert.True(form.LdForm.Visible);
                    // The project tree lists the subroutine and interrupt labels read back from
                    // the file.
                    Assert.Equal(new[] { "P5" }, form.treeView1.Nodes[0].Nodes["Subroutine"].Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.Equal(new[] { "IX00" }, form.treeView1.Nodes[0].Nodes["Interrupt"].Nodes.Cast<TreeNode>().Select(n => n.Text));

                    // Exit keeps the project as a recent file, which the next start offers.
                    form.Close();
                    MainForm next = new MainForm();
                    next.Show();
                    Ui.Pump(200);
                    // The recent-file item's text is the full path; Single fails if it is listed
                    // twice or not at all.
                    next.FileMenu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == path).PerformClick();
                    Assert.Equal(saved, Snapshot(next));
                    Assert.Contains(path, next.treeView1.Nodes[0].Text);
                    next.Close();

                    // A file named on the command line is opened at start.
                    MainData.OpenFilePath = path;
                    next = new MainForm();
                    next.Show();
                    Ui.Pump(200);
                    Assert.Equal(saved, Snapshot(next));
                    Assert.Equal("MLC Editor - " + Path.GetFileName(path), next.Text);
                    next.Close();
                }
                finally
                {
                    Delete(path);
                    MainData.ProgramTitle = title;
                    MainData.DesignerName = designer;
                    MainData.CompanyName = company;
                }
            });
        }

        [Fact]
        public void SaveAsWritesTheProjectUnderTheNewName()
        {
            Ui.Run(form =>
            {
                string path = NewProject(form);
                // The new name adds "2" to the base name, which Delete also removes.
                string other = Path.ChangeExtension(path, null) + "2.gmc";
                try
                {
                    Build(form, false);
                    Modal.Answer(() => form.MmSaveAs.PerformClick(), Modal.PickFile(other));
                    Assert.True(File.Exists(other) && File.Exists(Path.ChangeExtension(other, ".LAD")) && File.Exists(Path.ChangeExtension(other, ".LCM")));
                    // The first name was never saved, so Save As must not have written it too.
                    Assert.False(File.Exists(path));
                    Assert.Equal(other, MainData.OpenFilePath);
                    Assert.Equal("MLC Editor - " + Path.GetFileName(other), form.Text);
                    Assert.Contains(other, form.treeView1.Nodes[0].Text);
                    Assert.False(MainData.DataChangeFg);
                }
                finally
                {
                    Delete(path);
                }
            });
        }

        [Fact]
        public void ProgramFileAloneIsOpenedByRebuildingTheLadderFromItsCode()
        {
            Ui.Run(form =>
            {
                string path = NewProject(form);
                try
                {
                    Build(form, false);
                    Modal.Answer(() => form.MmSave.PerformClick());
                    string saved = Snapshot(form);
                    // With only the .gmc left, opening must rebuild the ladder and comments from
                    // the compiled code.
                    File.Delete(Path.ChangeExtension(path, ".LAD"));
                    File.Delete(Path.ChangeExtension(path, ".LCM"));
                    form.MmClose.PerformClick();

                    Modal.Answer(() => form.MmOpen.PerformClick(), Modal.PickFile(path));
                    Assert.Equal(saved, Snapshot(form));
                    // The rebuilt cell at row 1, column 40 turns back into the same VRT command.
                    Assert.Equal("VRT X10 K2 D20", form.LDB.ConvertLadderTokentoInstruction(1, 40));
                    Assert.Equal(new[] { "P5" }, form.treeView1.Nodes[0].Nodes["Subroutine"].Nodes.Cast<TreeNode>().Select(n => n.Text));
                }
                finally
                {
                    Delete(path);
                }
            });
        }

        [Fact]
        public void CloseAndExitOfferToSaveAChangedProgram()
        {
            Ui.Run(form =>
            {
                string path = NewProject(form);
                try
                {
                    Input(form.LDB, 0, 0, "LD X0");
                    Input(form.LDB, 0, 5, "OUT Y0");
                    Assert.True(MainData.DataChangeFg);
                    // Cancel at the save question keeps the project open and writes nothing; the
                    // question names the file.
                    List<string> asked = Modal.Answer(() => form.MmClose.PerformClick(), Modal.Reply(DialogResult.Cancel));
                    Assert.Contains(path, asked[0]);
                    Assert.NotNull(form.LDB);
                    Assert.False(File.Exists(path));

                    // A ladder that does not compile is not saved, and the project stays open.
                    Input(form.LDB, 1, 0, "LD X1");
                    // LD X1 has no output, so Yes to saving fails to compile; the second box
                    // reports it and is answered OK.
                    List<string> said = Modal.Answer(() => form.MmClose.PerformClick(), Modal.Reply(DialogResult.Yes), Modal.Reply(DialogResult.OK));
                    Assert.Equal("Failed to compile", said[1]);
                    Assert.NotNull(form.LDB);
                    Assert.False(File.Exists(path));
                    form.LDB.mem_x = 1;
                    form.LDB.mem_y = 0;
                    // Removing row 1 makes the ladder compile again before the next close.
                    form.LDB.LadderEdit.LadderDeleteLineAction(ref form.LDB.mem_x, ref form.LDB.mem_y);

                    Modal.Answer(() => form.MmClose.PerformClick(), Modal.Reply(DialogResult.Yes));
                    Assert.Null(form.LDB);
                    Assert.True(File.Exists(path));
                    // The ladder file is kept to check that the exit below leaves it unchanged.
                    byte[] saved = File.ReadAllBytes(Path.ChangeExtension(path, ".LAD"));

                    Modal.Answer(() => form.MmOpen.PerformClick(), Modal.PickFile(path));
                    Input(form.LDB, 1, 0, "LD X1");
                    // No at the exit question discards the new LD X1, so the form closes and the
                    // file keeps its bytes.
                    Modal.Answer(() => form.MmExit.PerformClick(), Modal.Reply(DialogResult.No));
                    Assert.True(form.IsDisposed);
                    Assert.Equal(saved, File.ReadAllBytes(Path.ChangeExtension(path, ".LAD")));
                }
                finally
                {
                    Delete(path);
                }
            });
        }

        [Fact]
        public void DamagedProgramFileIsRefused()
        {
            Ui.Run(form =>
            {
                string path = NewProject(form);
                try
                {
                    Input(form.LDB, 0, 0, "LD X0");
                    Input(form.LDB, 0, 5, "OUT Y0");
                    Modal.Answer(() => form.MmSave.PerformClick());
                    byte[] data = File.ReadAllBytes(path);
                    // Flips one bit in the fifth byte from the end, leaving the file length
                    // unchanged.
                    data[data.Length - 5] ^= 0x10;
                    File.WriteAllBytes(path, data);
                    form.Close();

                    MainData.OpenFilePath = path;
                    MainForm next = null;
                    // The error box appears while the form starts, so creating and showing it run
                    // inside Modal.Answer.
                    List<string> said = Modal.Answer(() =>
                    {
                        next = new MainForm();
                        next.Show();
                    }, Modal.Reply(DialogResult.OK));
                    Assert.Contains("File error", said[0]);
                    // The refused file leaves no ladder open and the title without a file name.
                    Assert.Null(next.LDB);
                    Assert.Equal("MLC Editor", next.Text);
                    next.Close();
                }
                finally
                {
                    Delete(path);
                }
            });
        }
    }
}
