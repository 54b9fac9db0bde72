using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TelroRo;
using Xunit;

namespace Robotics.Tests.TelroRo
{
    /// <summary>
    /// The CNC side of the first tab, against the controller stand-in: host list, browsing,
    /// upload, download, delete, rename, new folder and the "CNC running" banner.
    /// </summary>
    public class RemoteTests
    {
        [Fact]
        public void SearchShowsTheControllerAndBrowsingGoesIntoItsFoldersAndBackUp()
        {
            Ui.Run(() =>
            {
                using (Bench b = new Bench())
                {
                    Directory.CreateDirectory(b.Cf("PROG"));
                    File.WriteAllText(b.Cf("O0001"), "O0001\r\nM30\r\n");
                    File.WriteAllText(b.Cf("PROG/O0002"), "x");
                    GlobalVar.m_CNCIPAddress.Add("127.0.0.1");

                    // Search lists only the addresses in GlobalVar.m_CNCIPAddress, here the single
                    // loopback entry, shown with a leading backslash.
                    Ui.Handler(b.Form, "buttonSearchCNC_Click");
                    Assert.Equal(new[] { "\\127.0.0.1" }, Ui.Texts(b.CncView));
                    b.Open("\\127.0.0.1");
                    Assert.Equal(new[] { "CF:\\" }, Ui.Texts(b.CncView));
                    b.Open("CF:\\");
                    // Folders come before files, so PROG precedes O0001 even though names alone
                    // would sort them the other way.
                    Assert.Equal(new[] { "PROG", "O0001" }, Ui.Texts(b.CncView));
                    // The size column is the byte count: "O0001" is 5 bytes, each "\r\n" 2 and
                    // "M30" 3, so 5 + 2 + 3 + 2 = 12.
                    Assert.Equal("12", b.CncView.Items[1].SubItems[1].Text);
                    Assert.Equal("\\127.0.0.1\\CF:\\", b.App.Control<TextBox>("textBoxCNC").Text);
                    b.Open("PROG");
                    Assert.Equal(new[] { "O0002" }, Ui.Texts(b.CncView));

                    // Each Parent press climbs one level: from the PROG folder to the drive root,
                    // then to the drive list, then to the host list.
                    Ui.Handler(b.Form, "buttonRemoteParent_Click");
                    Assert.Equal(new[] { "PROG", "O0001" }, Ui.Texts(b.CncView));
                    Ui.Handler(b.Form, "buttonRemoteParent_Click");
                    Assert.Equal(new[] { "CF:\\" }, Ui.Texts(b.CncView));
                    Ui.Handler(b.Form, "buttonRemoteParent_Click");
                    Assert.Equal(new[] { "\\127.0.0.1" }, Ui.Texts(b.CncView));
                }
            });
        }

        [Fact]
        public void StartReopensTheSavedControllerWhateverTheLengthOfItsAddress()
        {
            // Bench stores the remote folder in the settings before the window is created, so the
            // new window reopens it on its own.
            Ui.Run(() =>
            {
                // "127.1" is 127.0.0.1 written short.
                using (Bench b = new Bench("\\127.1"))
                {
                    // The reopening finishes after startup, so the view is polled for up to 10
                    // seconds rather than checked once.
                    Assert.True(Ui.WaitFor(() => Ui.Texts(b.CncView).SequenceEqual(new[] { "CF:\\" }), 10000));
                    Assert.Equal("\\127.1\\", Ui.Get<string>(b.Form, "m_strCurRemoteDir"));
                    Assert.Equal("127.1:6000", Ui.Get<string>(b.Form, "m_strRemoteIPPort"));
                }
            });
        }

        [Fact]
        public void UploadSendsFilesAndAFolderTreeAndAsksBeforeOverwriting()
        {
            Ui.Run(() =>
            {
                using (Bench b = new Bench())
                {
                    // O2's 7000 bytes cycle through 0 to 255, so a byte lost or moved shows up,
                    // and the empty O3 checks a zero-length file inside a nested folder.
                    File.WriteAllText(b.Local("O1"), "O1\r\nG01 X1\r\nM30\r\n");
                    Directory.CreateDirectory(b.Local("DIR/SUB"));
                    File.WriteAllBytes(b.Local("DIR/O2"), Enumerable.Range(0, 7000).Select(i => (byte)i).ToArray());
                    File.WriteAllText(b.Local("DIR/SUB/O3"), "");
                    b.RefreshPcView();
                    b.OpenCf();

                    // Collects the text of each message box shown, to prove that the first upload
                    // asks nothing.
                    List<string> asked = new List<string>();
                    Ui.Select(b.PcView, "O1", "DIR");
                    // The CF: drive is still empty, so nothing is overwritten and no question may
                    // appear even though Yes is ready to be clicked.
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "Yes"), asked))
                        Ui.Handler(b.Form, "buttonUpload_Click");
                    Assert.Empty(asked);
                    Assert.Equal(File.ReadAllBytes(b.Local("O1")), File.ReadAllBytes(b.Cf("O1")));
                    Assert.Equal(File.ReadAllBytes(b.Local("DIR/O2")), File.ReadAllBytes(b.Cf("DIR/O2")));
                    Assert.Equal(0, new FileInfo(b.Cf("DIR/SUB/O3")).Length);
                    // The CNC view is reloaded after the upload, with the folder before the file.
                    Assert.Equal(new[] { "DIR", "O1" }, Ui.Texts(b.CncView));

                    File.WriteAllText(b.Local("O1"), "O1 changed");
                    Ui.Select(b.PcView, "O1");
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "Yes"), asked))
                        Ui.Handler(b.Form, "buttonUpload_Click");
                    // The overwrite question is the file name followed by the text under key 79,
                    // and answering Yes replaces the controller's copy.
                    Assert.Equal(new[] { "O1" + b.Lang("79") }, asked);
                    Assert.Equal("O1 changed", File.ReadAllText(b.Cf("O1")));
                }
            });
        }

        [Fact]
        public void UploadIsRefusedWithoutPermissionSpaceOrFolderAndStopsOnCancel()
        {
            Ui.Run(() =>
            {
                using (Bench b = new Bench())
                {
                    File.WriteAllText(b.Local("O1"), "O1");
                    // 16 << 20 is 16,777,216 zero bytes, large enough that the cancel thread below
                    // catches its transfer while it is running.
                    File.WriteAllBytes(b.Local("BIG"), new byte[16 << 20]);
                    b.RefreshPcView();
                    List<string> told = new List<string>();
                    // One answerer covers every refusal in this block, and each refusal adds its
                    // text to told.
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "OK"), told))
                    {
                        Ui.Select(b.PcView, "O1");
                        // No CNC folder is open yet, so this first attempt gives the key 40
                        // message.
                        Ui.Handler(b.Form, "buttonUpload_Click");
                        b.OpenCf();
                        b.Cnc.m_bTransferAllowed = false;
                        Ui.Select(b.PcView, "O1");
                        Ui.Handler(b.Form, "buttonUpload_Click");
                        b.Cnc.m_bTransferAllowed = true;
                        // Transfers are allowed again, but free space drops to 1 << 19 = 524,288
                        // bytes, and this third attempt gives the key 42 message.
                        b.Cnc.m_lCapacityB = 1 << 19;
                        Ui.Select(b.PcView, "O1");
                        Ui.Handler(b.Form, "buttonUpload_Click");
                        Assert.Equal(new[] { b.Lang("40"), b.Lang("43"), b.Lang("42") }, told);
                        // None of the three refused attempts leaves a file on the controller.
                        Assert.False(File.Exists(b.Cf("O1")));

                        // Cancel in the progress window of the file being sent.
                        b.Cnc.m_lCapacityB = 64L << 20;
                        // The UI thread is blocked inside the upload handler, so a second thread
                        // watches for progress windows and presses a button on one of them.
                        Thread canceller = new Thread(() =>
                        {
                            // the first progress window is the upload's, the second the file's
                            HashSet<Form> seen = new HashSet<Form>();
                            // Counts distinct visible FormProgress windows and acts only on the
                            // second one, which belongs to the file being sent.
                            while (seen.Count < 2)
                            {
                                try
                                {
                                    // The open forms are copied with ToList before the loop, and
                                    // the click is marshalled through Invoke because the form
                                    // belongs to the UI thread.
                                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                                        if (form is FormProgress && form.Visible && seen.Add(form) && seen.Count == 2)
                                            form.Invoke((MethodInvoker)(() => Ui.Click(form, Modal.All(form).OfType<Button>().First().Text)));
                                }
                                catch (InvalidOperationException)
                                {
                                    // the list of windows changed while it was read
                                }
                                Thread.Sleep(10);
                            }
                        });
                        // A background thread cannot keep the test process alive if the second
                        // window never appears.
                        canceller.IsBackground = true;
                        canceller.Start();
                        // BIG is selected first, so the cancel lands during its transfer and O1 is
                        // never reached.
                        Ui.Select(b.PcView, "BIG", "O1");
                        Ui.Handler(b.Form, "buttonUpload_Click");
                        // A failed Join means the second progress window never appeared within 10
                        // seconds.
                        Assert.True(canceller.Join(10000));
                    }
                    // Cancelling ends with the key 55 message, and neither the partial BIG nor the
                    // later O1 is kept.
                    Assert.Equal(b.Lang("55"), told.Last());
                    Assert.False(File.Exists(b.Cf("BIG")));
                    Assert.False(File.Exists(b.Cf("O1")));

                    // Free space above 4 GiB is enough, not wrapped to 64 KiB.
                    b.Cnc.m_lCapacityB = (4L << 30) + (64L << 10);
                    // (4L << 30) + (64L << 10) = 4,294,967,296 + 65,536 = 4,295,032,832 bytes,
                    // whose low 32 bits alone are 65,536.
                    Ui.Select(b.PcView, "O1");
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "OK"), told))
                        Ui.Handler(b.Form, "buttonUpload_Click");
                    Assert.Equal(b.Lang("55"), told.Last());
                    // O1 arrives whole, so the space above 4 GiB passed the check.
                    Assert.Equal("O1", File.ReadAllText(b.Cf("O1")));
                }
            });
        }

        [Fact]
        public void DownloadFetchesFilesAndFoldersOnceACncFolderIsOpen()
        {
            Ui.Run(() =>
            {
                using (Bench b = new Bench())
                {
                    // Multiplying by 7 and truncating to a byte gives 9001 bytes whose values
                    // don't follow their offsets, so a shifted block would not compare equal.
                    byte[] content = Enumerable.Range(0, 9001).Select(i => (byte)(i * 7)).ToArray();
                    File.WriteAllBytes(b.Cf("O1"), content);
                    Directory.CreateDirectory(b.Cf("DIR/SUB"));
                    File.WriteAllText(b.Cf("DIR/O2"), "O2");
                    File.WriteAllText(b.Cf("DIR/SUB/O3"), "O3");
                    File.WriteAllText(b.Cf("A0"), "A0");
                    File.WriteAllText(b.Cf("O5"), "O5");
                    List<string> told = new List<string>();
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "OK"), told))
                    {
                        // at the host, with only the drive chosen, there is no CNC folder yet
                        GlobalVar.m_CNCIPAddress.Add("127.0.0.1");
                        Ui.Handler(b.Form, "buttonSearchCNC_Click");
                        b.Open("\\127.0.0.1");
                        // Only the drive item is selected at the host level, so there is no CNC
                        // folder to download from, which gives the key 40 message.
                        Ui.Select(b.CncView, "CF:\\");
                        Ui.Handler(b.Form, "buttonDownload_Click");
                        Assert.Equal(new[] { b.Lang("40") }, told);

                        b.Open("CF:\\");
                        Ui.Select(b.CncView, "O1", "DIR");
                        Ui.Handler(b.Form, "buttonDownload_Click");
                    }
                    // The successful download adds no message of its own, so told still holds only
                    // the first one.
                    Assert.Single(told);
                    Assert.Equal(content, File.ReadAllBytes(b.Local("O1")));
                    Assert.Equal("O2", File.ReadAllText(b.Local("DIR/O2")));
                    Assert.Equal("O3", File.ReadAllText(b.Local("DIR/SUB/O3")));
                    // The PC view is reloaded after the download.
                    Assert.Contains("O1", Ui.Texts(b.PcView));

                    // A file that fails fails the download, though a later one arrives.
                    File.Delete(b.Cf("A0"));
                    // A0 is still listed in the view but no longer exists on the controller, so
                    // its download fails.
                    Ui.Select(b.CncView, "A0", "O5");
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "OK"), told))
                        Ui.Handler(b.Form, "buttonDownload_Click");
                    // The failure shows the key 55 message, yet O5, selected after A0, is still
                    // downloaded.
                    Assert.Equal(b.Lang("55"), told.Last());
                    Assert.Equal("O5", File.ReadAllText(b.Local("O5")));
                }
            });
        }

        [Fact]
        public void DeleteRenameAndNewFolderChangeTheController()
        {
            Ui.Run(() =>
            {
                using (Bench b = new Bench())
                {
                    File.WriteAllText(b.Cf("O1"), "1");
                    File.WriteAllText(b.Cf("O2"), "2");
                    Directory.CreateDirectory(b.Cf("DIR"));
                    File.WriteAllText(b.Cf("DIR/O3"), "3");
                    b.OpenCf();

                    // Deleting a folder removes it together with the O3 inside it once the
                    // confirmation is answered Yes.
                    Ui.Select(b.CncView, "O1", "DIR");
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "Yes")))
                        Ui.Handler(b.Form, "buttonDelete_Click");
                    Assert.False(File.Exists(b.Cf("O1")));
                    Assert.False(Directory.Exists(b.Cf("DIR")));
                    Assert.Equal(new[] { "O2" }, Ui.Texts(b.CncView));

                    Ui.Select(b.CncView, "O2");
                    // The rename dialog is filled by Type, and the file keeps its contents under
                    // the new name.
                    using (Ui.Answer("FormRename", Type("O9")))
                        Ui.Handler(b.Form, "buttonRename_Click");
                    Assert.Equal("2", File.ReadAllText(b.Cf("O9")));
                    Assert.Equal(new[] { "O9" }, Ui.Texts(b.CncView));

                    // RemoteNewFolder opens the folder dialog and creates the folder on the drive
                    // currently open, where it then sorts before O9.
                    using (Ui.Answer("FormNewFolder", Type("NEW")))
                        Ui.Handler(b.Form, "RemoteNewFolder");
                    Assert.True(Directory.Exists(b.Cf("NEW")));
                    Assert.Equal(new[] { "NEW", "O9" }, Ui.Texts(b.CncView));
                }
            });
        }

        /// <summary>
        /// Builds a dialog answerer that writes the name into the first TextBox that Modal.All
        /// yields for the form and then presses OK.
        /// </summary>
        static Action<Form> Type(string name)
        {
            return form =>
            {
                Modal.All(form).OfType<TextBox>().First().Text = name;
                Ui.Click(form, "OK");
            };
        }

        [Fact]
        public void BannerFollowsTheRunningControllerAndDownloadWaitsForIt()
        {
            Ui.Run(() =>
            {
                using (Bench b = new Bench())
                {
                    File.WriteAllText(b.Cf("O1"), "1");
                    b.OpenCf();
                    TextBox banner = b.App.Control<TextBox>("textBoxCNCMsg");
                    Assert.False(banner.Visible);

                    b.Cnc.m_bRunning = true;
                    Assert.True(Ui.WaitFor(() => banner.Visible, 10000));
                    Assert.Equal(b.Lang("74"), banner.Text);
                    List<string> told = new List<string>();
                    Ui.Select(b.CncView, "O1");
                    // While the controller runs, the download is refused with the key 73 message
                    // and no local file is written.
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "OK"), told))
                        Ui.Handler(b.Form, "buttonDownload_Click");
                    Assert.Equal(new[] { b.Lang("73") }, told);
                    Assert.False(File.Exists(b.Local("O1")));

                    // Clearing the flag hides the banner again without any window action.
                    b.Cnc.m_bRunning = false;
                    Assert.True(Ui.WaitFor(() => !banner.Visible, 10000));
                }
            });
        }
    }
}
