/*
 * These tests drive the editor's main window as a user would and check the results. A right-click
 * on a project tree node goes through TreeView's protected handler. Each window an action opens is
 * answered in turn through Modal.Answer, using Header to fill the header dialog and Modal.PickFile
 * to choose a path. Cells reads the ladder back as "row:instruction" texts so that whole programs
 * can be compared. One test exports a subroutine and an interrupt to .sbd files, imports them into
 * a second project, refuses a file with one flipped bit and deletes the subroutine; the other
 * checks double-click scrolling.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MLCEditor;
using Xunit;

namespace Robotics.Tests.MLCEditor
{
    /// <summary>
    /// Subroutines and interrupts through the project tree's menu: export to a .sbd file,
    /// import into another project, delete; a damaged file is refused.
    /// </summary>
    public class SubroutineFileTests
    {
        /// <summary>
        /// Right-clicks a node of the project tree, as a user does before using its menu.
        /// </summary>
        private static void RightClick(MainForm form, TreeNode node)
        {
            // Scrolling the node into view and pumping messages first makes Bounds give its
            // laid-out place, so the click lands in the node's centre.
            node.EnsureVisible();
            Ui.Pump(50);
            System.Drawing.Rectangle r = node.Bounds;
            // OnNodeMouseClick is protected on TreeView, so it is invoked by reflection; it raises
            // NodeMouseClick, which the form handles as it would a real click.
            typeof(TreeView).GetMethod("OnNodeMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.treeView1,
                new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, r.X + r.Width / 2, r.Y + r.Height / 2) });
            // A menu item is only clicked after these checks pass: the node is selected and
            // carries the cmsSubLad menu.
            Assert.Same(node, form.treeView1.SelectedNode);
            Assert.Same(form.cmsSubLad, node.ContextMenuStrip);
        }

        /// <summary>
        /// The group is found by key under the first root node. A null label returns the group node
        /// itself, which is used for Import and for listing the group's children.
        /// </summary>
        private static TreeNode Node(MainForm form, string group, string label)
        {
            TreeNode node = form.treeView1.Nodes[0].Nodes[group];
            return label == null ? node : node.Nodes[label];
        }

        /// <summary>
        /// A null version leaves the text boxes as the dialog shows them, as the imports do. The
        /// single overwrite flag sets all three check boxes alike before OK is pressed.
        /// </summary>
        private static Action<Form> Header(string version, string comment, bool overwrite)
        {
            return f =>
            {
                if (version != null)
                {
                    Ui.Find<TextBox>(f, "tbVersion").Text = version;
                    Ui.Find<TextBox>(f, "tbAuthor").Text = "Ann";
                    Ui.Find<TextBox>(f, "tbComment").Text = comment;
                }
                Ui.Find<CheckBox>(f, "chkWriteVersion").Checked = overwrite;
                Ui.Find<CheckBox>(f, "chkOverDevCmt").Checked = overwrite;
                Ui.Find<CheckBox>(f, "chkOverRowCmt").Checked = overwrite;
                Ui.Find<Button>(f, "btnOK").PerformClick();
            };
        }

        /// <summary>
        /// Rows 0 to GetLineEnd(true) are scanned over columns -5 to 45 in steps of 5, and empty
        /// texts are skipped. An entry equal to the one just added is dropped: if columns 0 and 5
        /// of row 3 both give "LD M2", "3:LD M2" appears once.
        /// </summary>
        private static List<string> Cells(Ladder ld)
        {
            List<string> cells = new List<string>();
            for (int r = 0; r <= ld.GetLineEnd(true); r++)
            {
                for (int c = -5; c < 50; c += 5)
                {
                    string text = ld.ConvertLadderTokentoInstruction(r, c);
                    if (text != "" && (cells.Count == 0 || cells[cells.Count - 1] != r + ":" + text))
                        cells.Add(r + ":" + text);
                }
            }
            return cells;
        }

        [Fact]
        public void ExportedRoutinesAreImportedIntoAnotherProjectAndDeleted()
        {
            Ui.Run(form =>
            {
                string path = Ui.NewProject(form);
                // The names come from the temp project path: "<name>2.gmc" for the second project,
                // "<name>.sbd" for the subroutine and "<name>i.sbd" for the interrupt.
                string other = Path.ChangeExtension(path, null) + "2.gmc";
                string sub = Path.ChangeExtension(path, ".sbd"), irq = Path.ChangeExtension(path, null) + "i.sbd";
                try
                {
                    ProjectFileTests.Build(form, false);
                    Ladder ld = form.LDB;
                    // Fields that fill their whole width in the file: 64 bytes of comment, 32 of
                    // symbol (10 three-byte characters and two more).
                    string comment = new string('c', 64), symbol = "電動機電動機電動機電AB";
                    ld.Comment.SetDeviceComment("M2", comment);
                    ld.Comment.SetUserDefineName("M2", symbol);
                    ld.Comment.SetDeviceComment("X2", "Door");
                    // A comment longer than its 64 bytes, and no symbol.
                    ld.Comment.SetDeviceComment("Y1", "A" + new string('閥', 30));
                    // The row comment table is revised to one past LadLineEnd before row 4 of it
                    // is written.
                    ld.Comment.ReviseRowCmtDataSet((int)ld.LadLineEnd + 1);
                    ld.Comment.dsRowCmt.Tables["RowComment"].Rows[4]["Comment"] = "Pump on";
                    form.ProjTreeUpdate();

                    RightClick(form, Node(form, "Subroutine", "P5"));
                    // The answers are handed out in the order the windows open: the header dialog
                    // first, then the save dialog.
                    Modal.Answer(() => form.tsmiExport.PerformClick(), Header("1.2", "Pump", false), Modal.PickFile(sub));
                    RightClick(form, Node(form, "Interrupt", "IX00"));
                    Modal.Answer(() => form.tsmiExport.PerformClick(), Header("1.0", "Door", false), Modal.PickFile(irq));

                    // Each of the three answers goes to the next window New opens, in turn; the
                    // last fills the new project's path.
                    Modal.Answer(() => form.MmNew.PerformClick(), Modal.Reply(DialogResult.No), Modal.Reply(DialogResult.OK), f =>
                    {
                        ((NewProjectDialog)f).FileName_Txt.Text = other;
                        f.AcceptButton.PerformClick();
                    });
                    // After New, LDB is read again so the checks below see the second project's
                    // ladder, not the first.
                    ld = form.LDB;
                    RightClick(form, Node(form, "Subroutine", null));
                    // The subroutine is imported with the overwrite boxes ticked and the interrupt
                    // with them clear, so only the subroutine's device comments are carried over.
                    Modal.Answer(() => form.tsmiImport.PerformClick(), Modal.PickFile(sub), Header(null, null, true));
                    RightClick(form, Node(form, "Interrupt", null));
                    Modal.Answer(() => form.tsmiImport.PerformClick(), Modal.PickFile(irq), Header(null, null, false));
                    Assert.Equal(new[] { "1:FEND", "2:#Version:1.2#Author:Ann", "3:P5", "3:LD M2", "3:OUT Y1", "4:SRET",
                                         "5:IX00", "5:LD X2", "5:OUT Y2", "6:IRET", "7:END" }, Cells(ld));
                    Assert.Equal(new[] { "P5" }, Node(form, "Subroutine", null).Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.Equal(new[] { "IX00" }, Node(form, "Interrupt", null).Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.Equal("Pump", ld.Comment.GetDeviceComment("P5"));
                    Assert.Equal(comment, ld.Comment.GetDeviceComment("M2"));
                    Assert.Equal(symbol, ld.Comment.GetUserDefineName("M2"));
                    // "閥" takes 3 bytes in UTF-8, so 1 + 21 × 3 = 64 bytes, the whole comment
                    // field; the rest of the 31 characters is cut.
                    Assert.Equal("A" + new string('閥', 21), ld.Comment.GetDeviceComment("Y1"));
                    Assert.Equal("", ld.Comment.GetUserDefineName("Y1"));
                    // The row comment written on row 4 of the first project is found on row 3
                    // here, where the subroutine was placed.
                    Assert.Equal("Pump on", ld.Comment.dsRowCmt.Tables["RowComment"].Rows[3]["Comment"]);
                    // X2's comment came with the interrupt imported without overwrite and is not
                    // set; IX00 takes the header's comment instead.
                    Assert.Equal("", ld.Comment.GetDeviceComment("X2"));
                    Assert.Equal("Door", ld.Comment.GetDeviceComment("IX00"));

                    // A file changed after it was written is refused.
                    byte[] data = File.ReadAllBytes(sub);
                    // One bit is flipped inside the file. The import then shows a message box
                    // containing "CRC Error", which is answered with OK.
                    data[200] ^= 1;
                    File.WriteAllBytes(sub, data);
                    RightClick(form, Node(form, "Subroutine", null));
                    List<string> said = Modal.Answer(() => form.tsmiImport.PerformClick(), Modal.PickFile(sub), Modal.Reply(DialogResult.OK));
                    Assert.Contains("CRC Error", said[0]);

                    RightClick(form, Node(form, "Subroutine", "P5"));
                    form.tsmiDelete.PerformClick();
                    Assert.Empty(Node(form, "Subroutine", null).Nodes);
                    // Deleting P5 removes its rows, so the interrupt moves up from rows 5–6 to
                    // rows 2–3.
                    Assert.Equal(new[] { "1:FEND", "2:IX00", "2:LD X2", "2:OUT Y2", "3:IRET", "4:END" }, Cells(ld));
                }
                finally
                {
                    // This runs even when an assertion above fails.
                    ProjectFileTests.Delete(path);
                }
            });
        }

        [Fact]
        public void DoubleClickingARoutineInTheTreeScrollsTheLadderToIt()
        {
            Ui.Run(form =>
            {
                string path = Ui.NewProject(form);
                // Rows 0–29 are filled so that the subroutine P5 starts at row 31.
                for (int row = 0; row < 30; row++)
                {
                    ProjectFileTests.Input(form.LDB, row, 0, "LD X" + row);
                    ProjectFileTests.Input(form.LDB, row, 5, "OUT Y" + row);
                }
                ProjectFileTests.Input(form.LDB, 30, 0, "FEND");
                ProjectFileTests.Input(form.LDB, 31, -5, "P5");
                ProjectFileTests.Input(form.LDB, 31, 0, "LD M2");
                ProjectFileTests.Input(form.LDB, 31, 5, "OUT Y40");
                ProjectFileTests.Input(form.LDB, 32, 0, "SRET");
                ProjectFileTests.Input(form.LDB, 33, 0, "END");
                form.ProjTreeUpdate();
                MethodInfo doubleClick = typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);

                doubleClick.Invoke(form.treeView1, new object[] { new TreeNodeMouseClickEventArgs(Node(form, "Subroutine", "P5"), MouseButtons.Left, 2, 0, 0) });
                Ui.Pump(100);
                // Double-clicking P5 scrolls by 31 token heights, to its row; double-clicking the
                // Ladder group returns the scroll to 0.
                Assert.Equal(31 * form.LDB.getTokenHeight(), form.LdForm.VerticalScroll.Value);
                doubleClick.Invoke(form.treeView1, new object[] { new TreeNodeMouseClickEventArgs(Node(form, "Ladder", null), MouseButtons.Left, 2, 0, 0) });
                Ui.Pump(100);
                Assert.Equal(0, form.LdForm.VerticalScroll.Value);
            });
        }
    }
}
