/*
 * Exercises the PC's N: file server from the controller side, with CncClient from CncSim, or raw
 * CNCProtocol frames, acting as the controller. Each test starts the server on a free loopback
 * port through Bench.ServeOnLoopback, shares local entries through the Share tab, and then talks
 * to b.PcPort. The DNC tests feed a shared file from a background thread while the UI thread polls
 * the monitor labels and tries deletes, unshares and edits. After that, the file must still exist.
 * Reply codes are read from m_strLastReply, and server-side counters such as m_nCurrDNCConnections
 * are read by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CncSim;
using TelroRo;
using Xunit;

namespace Robotics.Tests.TelroRo
{
    /// <summary>
    /// The PC's N: file server as the controller stand-in uses it: reading and writing shared
    /// files, and feeding one line by line (DNC) under the monitor.
    /// </summary>
    public class ShareServerTests
    {
        /// <summary>Shares these entries of the bench's local folder with the Share button.</summary>
        static void Share(Bench b, params string[] names)
        {
            // The share folder field is set before the list is loaded from it, and the list must
            // hold the entries before Ui.Select can pick them.
            ListView view = b.App.Control<ListView>("listViewLocalShare");
            b.App.Control<TabControl>("tabControl1").SelectedIndex = 1;
            Ui.Set(b.Form, "m_strCurLocalShareDir", b.LocalDir + "\\");
            Ui.Call(b.Form, "UpdateLocalListView", view, b.LocalDir + "\\");
            Ui.Select(view, names);
            Ui.Handler(b.Form, "buttonShare_Click");
        }

        [Fact]
        public void ControllerReadsAndWritesTheSharedDriveIntact()
        {
            Ui.Run(() =>
            {
                using (Bench b = new Bench())
                {
                    // 251 doesn't divide 256, so the 7500 bytes don't line up with byte values,
                    // and any shift changes the content.
                    byte[] o1 = Enumerable.Range(0, 7500).Select(i => (byte)(i % 251)).ToArray();
                    File.WriteAllBytes(b.Local("O1"), o1);
                    Directory.CreateDirectory(b.Local("DIR"));
                    File.WriteAllText(b.Local("DIR/O2"), "O2\r\nM30\r\n");
                    string root = b.Local("ROOT");
                    Directory.CreateDirectory(root);
                    // The shared root is set both in the field and in its text box, so files
                    // written over N: land in root and can be checked there.
                    Ui.Set(b.Form, "m_strSharedRoot", root);
                    b.App.Control<TextBox>("textBoxSharedRoot").Text = root;
                    // The server is started before sharing, and CncClient connects to the free
                    // port that ServeOnLoopback chose.
                    b.ServeOnLoopback();
                    Share(b, "O1", "DIR");

                    using (CncClient cnc = new CncClient(b.PcPort))
                    {
                        // Each FindAll entry is comma separated with the name first, and the names
                        // are sorted because the listing order is not fixed.
                        Assert.Equal(new[] { "DIR", "O1" }, cnc.FindAll("N:\\*.*").Select(e => e.Split(',')[0]).OrderBy(n => n));
                        Assert.Equal(new[] { "O2" }, cnc.FindAll("N:\\DIR\\*.*").Select(e => e.Split(',')[0]));
                        // ReadAll and Get are two read paths through the server, and both must
                        // return the same 7500 bytes.
                        Assert.Equal(o1, cnc.ReadAll("N:\\O1"));
                        Assert.Equal("O2\r\nM30\r\n", Encoding.ASCII.GetString(cnc.ReadAll("N:\\DIR\\O2")));
                        Assert.Equal(o1, cnc.Get("N:\\O1"));
                        // Put copies the bytes to N:\O7, which the server writes into the shared
                        // root.
                        Assert.True(cnc.Put(o1, "B:\\O7", "N:\\O7"));
                        Assert.Equal(o1, File.ReadAllBytes(Path.Combine(root, "O7")));
                        Assert.True(cnc.CopyFile("N:\\O1", "N:\\O8"));
                        Assert.Equal(o1, File.ReadAllBytes(Path.Combine(root, "O8")));
                        Assert.True(cnc.DiskFree() > 0);
                        Assert.True(cnc.Remove("N:\\O8"));
                        Assert.False(File.Exists(Path.Combine(root, "O8")));
                    }
                    // The remote share view is updated after the put, so it is polled until O7
                    // appears.
                    Assert.True(Ui.WaitFor(() => Ui.Texts(b.App.Control<ListView>("listViewRemoteShare")).Contains("O7"), 10000));
                }
            });
        }

        [Fact]
        public void ServerRepliesToEveryRequestWithItsOwnReplyAndWritesWhatItIsSent()
        {
            Ui.Run(() =>
            {
                using (Bench b = new Bench())
                {
                    File.WriteAllText(b.Local("O1"), "0123456789");
                    File.WriteAllBytes(b.Local("BIG"), new byte[7000]);
                    b.ServeOnLoopback();
                    GlobalVar.m_CNCIPAddress.Add("127.0.0.1");
                    Share(b, "O1", "BIG");
                    Assert.Equal(new[] { "N:\\" }, b.Cnc.m_listUpdateList);

                    using (CncClient cnc = new CncClient(b.PcPort))
                    {
                        // A pattern with no match still gets ACK, with an empty result.
                        Assert.Equal("", cnc.Ask("NetFindFirst", "N:\\ZZ*"));
                        Assert.Equal("ACK", cnc.m_strLastReply);
                        Assert.NotNull(cnc.Ask("NetFindFirst", "N:\\O*"));
                        // Only O1 matches N:\O*, because BIG does not, so the next search fails
                        // with ERR.
                        Assert.Null(cnc.Ask("NetFindNext", ""));
                        Assert.Equal("ERR", cnc.m_strLastReply);

                        int handle = cnc.Open("N:\\O1");
                        // A handle 5000 past the one just opened, and a close of 5, both get ERR.
                        Assert.False(cnc.Seek(handle + 5000, 0, 0));
                        Assert.Equal("ERR", cnc.m_strLastReply);
                        Assert.False(cnc.Close(5));
                        Assert.Equal("ERR", cnc.m_strLastReply);
                        // Moves to byte 2, so writing "AB" replaces "23": "0123456789" becomes
                        // "01AB456789".
                        Assert.True(cnc.Seek(handle, 2, 0));
                        Assert.True(cnc.Write(handle, Encoding.ASCII.GetBytes("AB")));
                        Assert.True(cnc.Close(handle));
                    }
                    Assert.Equal("01AB456789", File.ReadAllText(b.Local("O1")));

                    // A connection whose socket would block is waited on, not dropped.
                    TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                    listener.Start();
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                        client.ReceiveTimeout = 5000;
                        // The accepted socket is put in non-blocking mode and given to
                        // ShareFileThread on a thread of its own, as the server would hand over a
                        // new connection.
                        Socket accepted = listener.AcceptSocket();
                        listener.Stop();
                        accepted.Blocking = false;
                        new Thread(() => Ui.Call(b.Form, "ShareFileThread", accepted)).Start();
                        // The pause lets the server thread start reading before NOOP is sent, and
                        // the 5 second receive timeout turns a missing reply into a failure.
                        Thread.Sleep(300);
                        Assert.Equal("ACK", CNCProtocol.Ask(client.Client, Encoding.UTF8, "NOOP", "").m_strCmd);
                    }

                    // A controller that hangs up in the middle of a file, or sends a DNC status
                    // that can't be read, loses its connection, and the server lets go of it.
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, b.PcPort);
                        client.ReceiveTimeout = 5000;
                        // The client asks to store BIG, answers the server's reply with ACK, reads
                        // one more STOR frame and then drops the socket at the end of the using
                        // block.
                        Assert.Equal("ACK", CNCProtocol.Ask(client.Client, Encoding.UTF8, "STOR", "N:\\BIG").m_strCmd);
                        CNCProtocol.Send(client.Client, Encoding.UTF8, "ACK", new byte[0], 0, 0, 0);
                        Assert.Equal("STOR", CNCProtocol.Receive(client.Client, Encoding.UTF8).m_strCmd);
                    }
                    // The dropped connection must bring the DNC connection count back to 0.
                    Assert.True(Ui.WaitFor(() => Ui.Get<int>(b.Form, "m_nCurrDNCConnections") == 0, 10000));
                    using (CncClient cnc = new CncClient(b.PcPort))
                    {
                        // No reply arrives for this status request, and the count falls back to 0
                        // again.
                        Assert.Null(cnc.Ask("NetDNCStatus", "O1"));
                        Assert.Equal("", cnc.m_strLastReply);
                    }
                    Assert.True(Ui.WaitFor(() => Ui.Get<int>(b.Form, "m_nCurrDNCConnections") == 0, 10000));

                    // Unsharing tells the controller as sharing does.
                    b.Cnc.m_listUpdateList.Clear();
                    // Unsharing O1 sends the same N:\ change notice that sharing did.
                    Ui.Select(b.App.Control<ListView>("listViewRemoteShare"), "O1");
                    Ui.Handler(b.Form, "buttonUnshare_Click");
                    Assert.Equal(new[] { "N:\\" }, b.Cnc.m_listUpdateList);
                }
            });
        }

        [Fact]
        public void DncFeedShowsOnTheMonitorAndTheFileBeingFedIsKept()
        {
            Ui.Run(() =>
            {
                using (Bench b = new Bench())
                {
                    // Twelve lines, "N10 G01 X1" through "N120 G01 X12", each ending in "\r\n".
                    string program = string.Concat(Enumerable.Range(1, 12).Select(i => "N" + i * 10 + " G01 X" + i + "\r\n"));
                    File.WriteAllText(b.Local("O1"), program);
                    b.RefreshPcView();
                    b.ServeOnLoopback();
                    Share(b, "O1");
                    b.App.Control<TabControl>("tabControl1").SelectedIndex = 2;
                    ComboBox hosts = b.App.Control<ComboBox>("comboBoxDNCHosts");
                    byte[] fed = null;
                    // Feed blocks until the whole file is read, so it runs on its own thread while
                    // the UI thread polls the monitor.
                    Thread controller = new Thread(() =>
                    {
                        using (CncClient cnc = new CncClient(b.PcPort))
                            fed = cnc.Feed("N:\\O1", 300, null);
                    });
                    controller.Start();
                    // The feeding controller shows up as the only host, and selecting it fills the
                    // monitor.
                    Assert.True(Ui.WaitFor(() => hosts.Items.Count == 1, 10000));
                    hosts.SelectedIndex = 0;
                    ListBox lines = b.App.Control<ListBox>("listBoxDNC");
                    Assert.True(Ui.WaitFor(() => b.App.Control<Label>("labelLineNum").Text == "3" && lines.Items.Count > 0
                        && lines.Items[0].ToString().StartsWith("N30 G01 X3") && lines.Items.Count == Math.Min(10, Ui.Get<int>(b.Form, "m_nlistBoxDNCItems")), 10000));
                    Assert.Equal("N:\\O1", b.App.Control<Label>("labelFileName").Text);
                    Assert.Equal("12", b.App.Control<Label>("labelTotalLines").Text);

                    // While it is fed, the file can't be deleted, and the editor is told.
                    List<string> told = new List<string>();
                    Ui.Select(b.PcView, "O1");
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "Yes", "OK"), told))
                        Ui.Handler(b.Form, "buttonDeleteLocal_Click");
                    // Key 77 is the question answered Yes, and key 72 follows because the file is
                    // being fed, so it stays.
                    Assert.Equal(new[] { b.Lang("77"), b.Lang("72") }, told);
                    bool dncInEditor = false;
                    // The editor opened on a file being fed has m_bDNCFile set; the answerer reads
                    // it and closes the editor.
                    using (Ui.Answer("HugeTextEditor.FormMain", editor =>
                    {
                        dncInEditor = Ui.Get<bool>(editor, "m_bDNCFile");
                        editor.Close();
                    }, null, true))
                        Ui.Handler(b.Form, "buttonEdit_Click");
                    Assert.True(dncInEditor);

                    // Once the feed ends, the controller has received the program byte for byte,
                    // the file still exists and the host leaves the list.
                    Assert.True(Ui.WaitFor(() => !controller.IsAlive, 10000));
                    Assert.Equal(program, Encoding.ASCII.GetString(fed));
                    Assert.True(File.Exists(b.Local("O1")));
                    Assert.True(Ui.WaitFor(() => hosts.Items.Count == 0, 10000));
                }
            });
        }
        [Fact]
        public void FileClosedInTheEditorCanBeFed()
        {
            Ui.Run(() =>
            {
                using (Bench b = new Bench())
                {
                    File.WriteAllText(b.Local("O1"), "N10 G01 X1\r\nN20 M30\r\n");
                    b.RefreshPcView();
                    b.ServeOnLoopback();
                    Share(b, "O1");
                    Ui.Select(b.PcView, "O1");
                    // Opening and closing the file in the editor must not leave it unreadable to
                    // the server.
                    using (Ui.Answer("HugeTextEditor.FormMain", editor => editor.Close(), null, true))
                        Ui.Handler(b.Form, "buttonEdit_Click");
                    // A null feed result becomes an empty array, so it fails the comparison
                    // instead of throwing.
                    using (CncClient cnc = new CncClient(b.PcPort))
                        Assert.Equal("N10 G01 X1\r\nN20 M30\r\n", Encoding.ASCII.GetString(cnc.Feed("N:\\O1", 0, null) ?? new byte[0]));
                }
            });
        }

        /// <summary>Deletes this entry of the PC view, answering Yes; the messages shown are returned.</summary>
        static List<string> DeleteLocal(Bench b, string name)
        {
            // Yes confirms the delete, and OK closes any message that follows, whose text is also
            // returned.
            List<string> told = new List<string>();
            Ui.Select(b.PcView, name);
            using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "Yes", "OK"), told))
                Ui.Handler(b.Form, "buttonDeleteLocal_Click");
            return told;
        }

        /// <summary>Feeds this N: file from a connection of its own; the thread ends with the feed.</summary>
        static Thread StartFeed(Bench b, string name, int ms, Action<int> onLine = null)
        {
            // The client is disposed when the feed ends, so the thread's end marks the end of the
            // feed.
            Thread controller = new Thread(() =>
            {
                using (CncClient cnc = new CncClient(b.PcPort))
                    cnc.Feed(name, ms, onLine);
            });
            controller.Start();
            return controller;
        }

        [Fact]
        public void FileBeingFedIsKeptWhateverWayItsFolderIsReached()
        {
            Ui.Run(() =>
            {
                using (Bench b = new Bench())
                {
                    Directory.CreateDirectory(b.Local("local/sub"));
                    File.WriteAllText(b.Local("local/O1"), "N10 G01 X1\r\nN20 M30\r\n");
                    b.RefreshPcView();
                    b.ServeOnLoopback();
                    // The share tab reaches local with Up from sub, so its path has another form.
                    b.App.Control<TabControl>("tabControl1").SelectedIndex = 1;
                    // Setting the share folder to sub and pressing Up reaches local, so the share
                    // holds a path written another way than the PC view's.
                    Ui.Set(b.Form, "m_strCurLocalShareDir", b.Local("local/sub") + "\\");
                    Ui.Handler(b.Form, "buttonLocalShareParent_Click");
                    Ui.Select(b.App.Control<ListView>("listViewLocalShare"), "O1");
                    Ui.Handler(b.Form, "buttonShare_Click");
                    // 2000 slows this two-line feed so it is still running during the delete and
                    // the unshare below.
                    Thread controller = StartFeed(b, "N:\\O1", 2000);
                    Assert.True(Ui.WaitFor(() => b.App.Control<ComboBox>("comboBoxDNCHosts").Items.Count == 1, 10000));

                    // The PC view goes into local, then sub, and back with "..".
                    foreach (string name in new[] { "local", "sub", ".." })
                    {
                        // local, then sub, then ".." brings the PC view back to local by a path
                        // written another way.
                        Ui.Select(b.PcView, name);
                        Ui.Call(b.Form, "listView1_MouseDoubleClick", b.PcView, null);
                    }
                    // Either way the path is written, the file is still recognised as being fed,
                    // so the delete is refused.
                    Assert.Equal(new[] { b.Lang("77"), b.Lang("72") }, DeleteLocal(b, "O1"));
                    Assert.True(File.Exists(b.Local("local/O1")));
                    // Unsharing it warns too; Cancel keeps it shared.
                    List<string> told = new List<string>();
                    Ui.Select(b.App.Control<ListView>("listViewRemoteShare"), "O1");
                    // Unsharing a file being fed shows the key 46 message, and Cancel leaves it
                    // shared.
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "Cancel"), told))
                        Ui.Handler(b.Form, "buttonUnshare_Click");
                    Assert.Equal(new[] { b.Lang("46") }, told);
                    Assert.True(Ui.WaitFor(() => !controller.IsAlive, 10000));
                }
            });
        }

        [Fact]
        public void EndOfOneFeedLeavesTheOtherFeedsFileKept()
        {
            Ui.Run(() =>
            {
                using (Bench b = new Bench())
                {
                    File.WriteAllText(b.Local("O1"), "N10 M30\r\n");
                    // O2 has 30 lines, so fed with 100 it outlasts the single-line O1 fed with 10.
                    File.WriteAllText(b.Local("O2"), string.Concat(Enumerable.Range(1, 30).Select(i => "N" + i * 10 + " G01 X" + i + "\r\n")));
                    b.RefreshPcView();
                    b.ServeOnLoopback();
                    Share(b, "O1", "O2");
                    bool started = false;
                    // started is set on the first line fed, so O2's feed is known to be running
                    // before the O1 feed begins.
                    Thread second = StartFeed(b, "N:\\O2", 100, n => started = true);
                    Assert.True(Ui.WaitFor(() => started, 10000));
                    Thread first = StartFeed(b, "N:\\O1", 10);
                    // O1's feed ends while O2's is still running.
                    Assert.True(Ui.WaitFor(() => !first.IsAlive, 10000));
                    Assert.True(second.IsAlive);

                    // O2 is still fed, so it can't be deleted; once its feed ends it can.
                    Assert.Equal(new[] { b.Lang("77"), b.Lang("72") }, DeleteLocal(b, "O2"));
                    Assert.True(File.Exists(b.Local("O2")));
                    Assert.True(Ui.WaitFor(() => !second.IsAlive, 10000));
                    // Once O2's feed ends, only the key 77 question is shown and the file goes,
                    // which shows key 72 is the refusal.
                    Assert.Equal(new[] { b.Lang("77") }, DeleteLocal(b, "O2"));
                    Assert.False(File.Exists(b.Local("O2")));
                }
            });
        }
    }
}
