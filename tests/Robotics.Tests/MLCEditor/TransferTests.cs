/*
 * Drives the editor's transfer and network windows against an OnlineTests.Controller, then checks
 * what lands in its Program folder and what opens back as the project. Each test runs inside
 * Ui.Run on a UI thread. Clicking a button that opens a modal window blocks until that window
 * closes, so every answer (Ui.Answer, Dialog, Boxes) is registered before the click and runs from
 * a timer while the window is shown. SavedProgram gives a project on disk to upload, Stored reads
 * back the single file the controller kept, and each test deletes its project file in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MLCEditor;
using Xunit;
using Box = Robotics.Tests.TelroRo.Ui;

namespace Robotics.Tests.MLCEditor
{
    /// <summary>
    /// The program transfer with the controller stand-in: the transfer window (PC to CNC and
    /// back) and the network window (search, upload, download with the controller password).
    /// </summary>
    public class TransferTests
    {
        /// <summary>
        /// A saved project (the program of OnlineTests with a device comment) under a temporary
        /// name.
        /// </summary>
        static string SavedProgram(MainForm form)
        {
            // Builds the same ladder program as OnlineTests, then adds a device comment so the
            // comment file has content to compare after a transfer.
            OnlineTests.Program(form);
            form.LDB.Comment.SetDeviceComment("X0", "Start button");
            // Marks the project as changed, as an edit would, before SaveFile; message boxes shown
            // during the save are answered with OK only inside the using block.
            MainData.DataChangeFg = true;
            using (Boxes(null, "OK"))
                Assert.True(form.SaveFile());
            // The path returned is whatever MainData.OpenFilePath holds after the save; tests
            // compare against it later to tell whether a read opened another file.
            return MainData.OpenFilePath;
        }

        /// <summary>
        /// Returns the one file with the extension in the controller's Program folder, or null when
        /// the folder is missing or holds zero or several such files. A null then makes the
        /// File.ReadAllBytes in the byte comparison throw, instead of one file being picked.
        /// </summary>
        static string Stored(OnlineTests.Controller cnc, string ext)
        {
            string[] files = Directory.Exists(Path.Combine(cnc.Folder, "Program")) ? Directory.GetFiles(Path.Combine(cnc.Folder, "Program"), "*" + ext) : new string[0];
            return files.Length == 1 ? files[0] : null;
        }

        /// <summary>
        /// Answers each message box with the first of its buttons that is named (in order);
        /// the texts seen are kept.
        /// </summary>
        static System.Windows.Forms.Timer Boxes(List<string> seen, params string[] buttons)
        {
            // The returned Windows Forms timer is meant for a using block: disposing it stops the
            // timer, so boxes that appear after the block are left to other answers.
            return Box.Answer("MessageBoxForm", box => Box.Click(box, buttons), seen);
        }

        /// <summary>
        /// Opens a window of type T by the action and answers it; what the answer throws fails
        /// the test once the window is closed.
        /// </summary>
        internal static void Dialog<T>(Action open, Action<T> answer) where T : Form
        {
            // An exception thrown inside the timer-driven answer would not reach the test
            // directly, so it is kept here and rethrown after open() returns.
            Exception error = null;
            Ui.Answer<T>(d =>
            {
                try
                {
                    answer(d);
                }
                catch (Exception e)
                {
                    error = e;
                    // Closing the window lets the modal call in open() return; left open, the test
                    // would wait until Ui.OnUiThread gives up after a minute.
                    d.Close();
                }
            });
            // The answer is registered first because open() blocks while the window is shown.
            open();
            // The rethrown message starts with the window's type name, for example "FormNetwork:
            // ...", and keeps the caught exception as inner exception.
            if (error != null)
                throw new Exception(typeof(T).Name + ": " + error.Message, error);
        }

        [Fact]
        public void TransferWritesTheProgramToTheControllerAndReadsItBackAsTheProject()
        {
            Ui.Run(form =>
            {
                using (OnlineTests.Controller cnc = new OnlineTests.Controller(17))
                {
                    string path = SavedProgram(form);
                    try
                    {
                        string saved = ProjectFileTests.Snapshot(form);
                        // Registered before the Write button is clicked, since the click shows
                        // TransferForm modally; ticking chkComment sends the comments too, which
                        // the .LCM comparison below checks.
                        Ui.Answer<TransferForm>(d =>
                        {
                            Ui.Find<CheckBox>(d, "chkComment").Checked = true;
                            d.AcceptButton.PerformClick();
                        });
                        form.BnWritePLC.PerformClick();
                        // The program on the controller must equal the saved .gmc byte for byte,
                        // and the stored comments the .LCM file beside it.
                        Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(Stored(cnc, ".gmc")));
                        Assert.Equal(File.ReadAllBytes(Path.ChangeExtension(path, ".LCM")), File.ReadAllBytes(Stored(cnc, ".LCM")));

                        // The program read replaces the open project.
                        Ui.Answer<TransferForm>(d => d.AcceptButton.PerformClick());
                        form.BnReadPLC.PerformClick();
                        Assert.NotNull(form.LDB);
                        Assert.True(form.LdForm.Visible);
                        // A different open path shows the read wrote the program to a new local
                        // file rather than reopening the saved one; its content must still match
                        // the snapshot and keep the device comment.
                        Assert.NotEqual(path, MainData.OpenFilePath);
                        Assert.Equal(saved, ProjectFileTests.Snapshot(form));
                        Assert.Equal("Start button", form.LDB.Comment.GetDeviceComment("X0"));
                    }
                    finally
                    {
                        ProjectFileTests.Delete(path);
                    }
                }
            });
        }

        [Fact]
        public void TransferWritesToALockedControllerAndReadsFromItWithItsPassword()
        {
            Ui.Run(form =>
            {
                using (OnlineTests.Controller cnc = new OnlineTests.Controller(1))
                {
                    string path = SavedProgram(form);
                    try
                    {
                        // The write only needs the transfer window accepted; no password answer is
                        // registered for it.
                        Ui.Answer<TransferForm>(d => d.AcceptButton.PerformClick());
                        form.BnWritePLC.PerformClick();
                        Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(Stored(cnc, ".gmc")));

                        List<string> seen = new List<string>();
                        // The password answer is registered inside the transfer answer, just
                        // before accepting, because accepting the read is what opens formPassword.
                        Ui.Answer<TransferForm>(d =>
                        {
                            Ui.Answer<formPassword>(p =>
                            {
                                TextBox pwd = Ui.Find<TextBox>(p, "tbPassword");
                                // A wrong password first: its message box is answered with OK and
                                // recorded in seen, and the password window must stay open for
                                // another try.
                                pwd.Text = "1111";
                                using (Boxes(seen, "OK"))
                                    p.AcceptButton.PerformClick();
                                Assert.True(p.Visible);
                                pwd.Text = OnlineTests.Controller.Password;
                                p.AcceptButton.PerformClick();
                            });
                            d.AcceptButton.PerformClick();
                        });
                        form.BnReadPLC.PerformClick();
                        // Exactly one message box appeared during the whole read: the refusal of
                        // the wrong password.
                        Assert.Equal(new[] { "Operation is not allowed" }, seen);
                        Assert.NotEqual(path, MainData.OpenFilePath);
                        Assert.NotNull(form.LDB);
                    }
                    finally
                    {
                        ProjectFileTests.Delete(path);
                    }
                }
            });
        }

        /// <summary>
        /// Looks for controllers from the local address; the stand-in is the one found.
        /// </summary>
        static void Search(FormNetwork d)
        {
            // Picks the loopback address as the local interface so the search reaches the
            // controller on this machine; the combo box then shows the found controller as name,
            // backslash, address.
            Ui.Find<ComboBox>(d, "cbLocalIP").SelectedItem = "127.0.0.1";
            Ui.Find<Button>(d, "btnSearchCNC").PerformClick();
            Assert.Equal("SIMCNC\\127.0.0.1", Ui.Find<ComboBox>(d, "cbCNCIP").Text);
        }

        [Fact]
        public void ProgramDownloadedInTheNetworkWindowOpensWithItsProjectTree()
        {
            Ui.Run(form =>
            {
                using (new StartupFiles(new string[0], "NetworkInfo.xml"))
                using (new OnlineTests.Controller(17))
                {
                    string path = ProjectFileTests.NewProject(form);
                    try
                    {
                        ProjectFileTests.Build(form, false);
                        // With no answers queued, Modal.Answer fails if the save shows any window
                        // at all.
                        Modal.Answer(() => form.MmSave.PerformClick());
                        // Upload closes the window; the next one offers the same controller.
                        foreach (string button in new[] { "btnUpload", "btnDownload" })
                            Dialog<FormNetwork>(form.networkToolStripMenuItem.PerformClick, d =>
                            {
                                // The lambda sees the current loop item, since Dialog runs the
                                // answer before the next iteration starts.
                                if (button == "btnUpload")
                                    Search(d);
                                using (Boxes(null, "OK"))
                                    Ui.Find<Button>(d, button).PerformClick();
                                // If the click left the window open, Cancel closes it so that
                                // Dialog's open() returns.
                                if (d.Visible)
                                    Ui.Find<Button>(d, "btnCancel").PerformClick();
                            });
                        Assert.NotEqual(path, MainData.OpenFilePath);
                        // The downloaded project must carry the subroutine P5 that Build added
                        // before the upload.
                        Assert.Equal(new[] { "P5" }, form.treeView1.Nodes[0].Nodes["Subroutine"].Nodes.Cast<TreeNode>().Select(n => n.Text));
                        Assert.True(form.tabControl1.Visible);

                        // A saved local address that is gone gives way to the first one: a search
                        // from it finds the controller, and a saved controller downloads.
                        string info = Path.Combine(StartupFiles.StartupPath, "NetworkInfo.xml");
                        // The window reads this file when it opens; the search below sets no local
                        // address itself.
                        File.WriteAllText(info, "<Settings><LOCALADDR>0.0.0.0</LOCALADDR><CNCNETINFO></CNCNETINFO></Settings>");
                        Dialog<FormNetwork>(form.networkToolStripMenuItem.PerformClick, d =>
                        {
                            Ui.Find<Button>(d, "btnSearchCNC").PerformClick();
                            Assert.Equal("SIMCNC\\127.0.0.1", Ui.Find<ComboBox>(d, "cbCNCIP").Text);
                            Ui.Find<Button>(d, "btnCancel").PerformClick();
                        });
                        // A download that fails on a saved controller without its address says
                        // why and keeps the window.
                        List<string> seen = new List<string>();
                        // A saved controller given by name only, with no backslash and address.
                        File.WriteAllText(info, "<Settings><LOCALADDR>0.0.0.0</LOCALADDR><CNCNETINFO>SIMCNC</CNCNETINFO></Settings>");
                        Dialog<FormNetwork>(form.networkToolStripMenuItem.PerformClick, d =>
                        {
                            using (Boxes(seen, "OK"))
                                Ui.Find<Button>(d, "btnDownload").PerformClick();
                            Assert.True(d.Visible);
                            Ui.Find<Button>(d, "btnCancel").PerformClick();
                        });
                        // One message box for the failed download, and no project is open
                        // afterwards.
                        Assert.Single(seen);
                        Assert.Null(form.LDB);
                        // With the full name and address saved, a download without any search
                        // opens a project.
                        File.WriteAllText(info, "<Settings><LOCALADDR>0.0.0.0</LOCALADDR><CNCNETINFO>SIMCNC\\127.0.0.1</CNCNETINFO></Settings>");
                        Dialog<FormNetwork>(form.networkToolStripMenuItem.PerformClick, d =>
                        {
                            using (Boxes(null, "OK"))
                                Ui.Find<Button>(d, "btnDownload").PerformClick();
                        });
                        Assert.NotNull(form.LDB);
                    }
                    finally
                    {
                        ProjectFileTests.Delete(path);
                    }
                }
            });
        }

        [Fact]
        public void NetworkWindowFindsTheControllerUploadsTheProjectAndDownloadsItAgain()
        {
            Ui.Run(form =>
            {
                using (new StartupFiles(new string[0], "NetworkInfo.xml"))
                using (OnlineTests.Controller cnc = new OnlineTests.Controller(1))
                {
                    string path = SavedProgram(form);
                    try
                    {
                        string saved = ProjectFileTests.Snapshot(form);
                        // The bytes of the saved .gmc are the reference for what every upload must
                        // store.
                        byte[] gmc = File.ReadAllBytes(path);
                        List<string> seen = new List<string>();

                        // A locked controller takes the upload; a changed project that is not
                        // saved first uploads as saved; the window keeps the controller for the
                        // next time.
                        MainData.DataChangeFg = true;
                        // The lambda reads i while Dialog runs it inside the same round, so only
                        // round 0 searches.
                        for (int i = 0; i < 2; i++)
                        {
                            seen.Clear();
                            Dialog<FormNetwork>(form.networkToolStripMenuItem.PerformClick, d =>
                            {
                                // The second time the window offers the controller of the first.
                                if (i == 0)
                                    Search(d);
                                // Each box is answered with No where it has one, otherwise OK;
                                // every round must show exactly one box.
                                using (Boxes(seen, "No", "OK"))
                                    Ui.Find<Button>(d, "btnUpload").PerformClick();
                                if (d.Visible)
                                    Ui.Find<Button>(d, "btnCancel").PerformClick();
                            });
                            Assert.Equal(1, seen.Count);
                            // The stored .gmc equals the file as saved before DataChangeFg was
                            // set, and no .LAD file is stored.
                            Assert.Equal(gmc, File.ReadAllBytes(Stored(cnc, ".gmc")));
                            Assert.Null(Stored(cnc, ".LAD"));
                        }
                        Assert.True(File.Exists(Path.Combine(StartupFiles.StartupPath, "NetworkInfo.xml")));

                        // Download asks the password of the locked controller: without it the
                        // controller refuses, a wrong one is refused, and with it the
                        // controller's program opens as the project.
                        seen.Clear();
                        Dialog<FormNetwork>(form.networkToolStripMenuItem.PerformClick, d =>
                        {
                            // The window opens on the controller found in the first upload round.
                            Assert.Equal("SIMCNC\\127.0.0.1", Ui.Find<ComboBox>(d, "cbCNCIP").Text);
                            Ui.Answer<formPassword>(p => p.CancelButton.PerformClick());
                            using (Boxes(seen, "No", "OK"))
                                Ui.Find<Button>(d, "btnDownload").PerformClick();
                            Assert.Null(form.LDB);
                            // Registered before the second Download click, which opens the
                            // password window; the box for 1111 is answered by the Boxes block
                            // around that click, since it appears inside it.
                            Ui.Answer<formPassword>(p =>
                            {
                                TextBox pwd = Ui.Find<TextBox>(p, "tbPassword");
                                pwd.Text = "1111";
                                p.AcceptButton.PerformClick();
                                Assert.True(p.Visible);
                                pwd.Text = OnlineTests.Controller.Password;
                                p.AcceptButton.PerformClick();
                            });
                            using (Boxes(seen, "OK"))
                                Ui.Find<Button>(d, "btnDownload").PerformClick();
                        });
                        // seen holds the boxes of both downloads; the first text is not checked,
                        // and the two after it must be -3 and then Operation is not allowed.
                        Assert.Equal(new[] { "-3", "Operation is not allowed" }, seen.Skip(1));
                        Assert.NotNull(form.LDB);
                        // The downloaded program opens from a file with the upper-case .GMC
                        // extension.
                        Assert.Equal(".GMC", Path.GetExtension(MainData.OpenFilePath));
                        // Without "ladder and comments" the ladder is rebuilt from the code.
                        Assert.Equal("LD X0", form.LDB.ConvertLadderTokentoInstruction(0, 0));
                        Assert.Equal("MOV K5 D10", form.LDB.ConvertLadderTokentoInstruction(1, 45));
                        // The device comment set in SavedProgram does not come back: X0 yields the
                        // empty string.
                        Assert.Equal("", form.LDB.Comment.GetDeviceComment("X0"));
                    }
                    finally
                    {
                        ProjectFileTests.Delete(path);
                    }
                }
            });
        }
    }
}
