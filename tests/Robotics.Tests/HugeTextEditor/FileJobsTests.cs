/*
 * Drives a real editor window through an Editor, using files in the FileTest folder. It checks
 * what outlives a restart (recent files, font and colour, the chosen language), the progress
 * window and its Cancel, and how breaks are read at a file's end and at a block edge. It also
 * checks scrolling by Go to line, wheel and scrollbar arrows. Several tests dispose the form and
 * call Start on the same Editor, so a fresh FormMain reads what the old one wrote, while the
 * Editor still puts the language files back at its own Dispose. Settings that persist beyond a run
 * are restored in finally blocks.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HugeTextEditor;
using Xunit;

namespace Robotics.Tests.HugeTextEditor
{
    /// <summary>
    /// The editor's jobs around files and settings (recent files, font, language, progress and
    /// cancel), and the load and scroll faults that were mended.
    /// </summary>
    public class FileJobsTests : FileTest
    {
        /// <summary>
        /// Reads every line from the editor's line store rather than the view, which holds only the
        /// visible rows; the count is cast to int for Enumerable.Range.
        /// </summary>
        static string[] Lines(Editor ed)
        {
            return Enumerable.Range(0, (int)ed.LineCount).Select(i => ed.Line(i)).ToArray();
        }

        [Fact]
        public void OpenedFilesComeBackInTheRecentListAfterARestart()
        {
            string a = MakeFile("a.nc", "A\n"), b = MakeFile("b.nc", "B\n");
            using (var ed = new Editor())
            {
                // Loading b after a should put b first, so the list read back after the restart
                // must be newest first: { b, a }.
                ed.Load(a);
                ed.Load(b);
                // Disposing the form and starting another on the same Editor stands for a restart:
                // the new FormMain must read the list the old one kept.
                ed.Form.Dispose();
                ed.Start();
                // The File menu handler is run, as opening the menu would run it, before the
                // Recent Files items are read.
                ed.Menu("FileToolStripMenuItem_Click");
                var recent = ed.Get<ToolStripMenuItem>("RecentFilesToolStripMenuItem").DropDownItems;
                Assert.Equal(new[] { b, a }, recent.Cast<ToolStripItem>().Select(i => i.Text));
                // Item 1 is a; clicking it loads that file, so the current path and text follow,
                // and the text is "A" because the final break makes no extra line.
                ed.Answer(() => recent[1].PerformClick());
                Assert.Equal(a, ed.Form.m_strCurFilePath);
                Assert.Equal("A", ed.Text);
            }
        }

        [Fact]
        public void FontAndColourAreKeptForTheNextStart()
        {
            // The editor's Settings.Default is reached by reflection, so the persisted Font and
            // FontColor can be read, checked after Reload and put back.
            var settings = (ApplicationSettingsBase)typeof(FormMain).Assembly.GetType("HugeTextEditor.Properties.Settings")
                .GetProperty("Default").GetValue(null);
            object oldFont = settings["Font"], oldColor = settings["FontColor"];
            try
            {
                using (var ed = new Editor())
                {
                    ed.Answer(() => ed.Menu("FontToolStripMenuItem_Click"), f =>
                    {
                        // The font dialog's controls are found by type, not by name: the size list
                        // that holds "16" is set, any combo item whose text is Red is chosen, then
                        // OK is clicked.
                        foreach (ListBox list in Modal.All(f).OfType<ListBox>())
                            if (list.Items.Contains("16"))
                                list.SelectedItem = "16";
                        foreach (ComboBox combo in Modal.All(f).OfType<ComboBox>())
                            foreach (object item in combo.Items)
                                if (item.ToString() == "Red")
                                    combo.SelectedItem = item;
                        Modal.All(f).OfType<Button>().First(button => button.Text == "OK").PerformClick();
                    });
                    Assert.Equal(16, ed.View.Font.Size);
                    // Reload rereads the stored values, so a size of 16 here shows that the font
                    // was saved, not only applied to the view.
                    settings.Reload();
                    Assert.Equal(16, ((Font)settings["Font"]).Size);
                    ed.Form.Dispose();
                    ed.Start();
                    Assert.Equal(16, ed.View.Font.Size);
                    // Colours are compared by ARGB, because Color equality also compares the name,
                    // and Color.Red would not equal an unnamed colour of the same value.
                    Assert.Equal(Color.Red.ToArgb(), ed.View.ForeColor.ToArgb());
                }
            }
            finally
            {
                // The old values are saved back, so later runs do not start with 16-point red
                // text.
                settings["Font"] = oldFont;
                settings["FontColor"] = oldColor;
                settings.Save();
            }
        }

        [Fact]
        public void LabelsComeFromTheLanguageChosenInLanguagesTxt()
        {
            // The editor reads its labels from this folder beside the running program; the
            // Editor's StartupFiles restores the folder's files on Dispose, so only the extra
            // Test.xml is deleted here.
            string dir = Path.Combine(Application.StartupPath, "TextEditLanguage");
            using (var ed = new Editor())
            {
                try
                {
                    // Test.xml is English.xml with every text=" attribute prefixed, so each label
                    // it supplies starts with T-.
                    File.WriteAllText(Path.Combine(dir, "Test.xml"), File.ReadAllText(Path.Combine(dir, "English.xml")).Replace("text=\"", "text=\"T-"));
                    // The first line chooses an entry of the list after it; with English and Test
                    // listed, the T- labels expected below show that 1 picks Test.
                    File.WriteAllText(Path.Combine(dir, "Languages.txt"), "1\r\nEnglish=English.xml\r\nTest=Test.xml\r\n");
                    ed.Form.Dispose();
                    // Labels are read when a window starts, so only a new window shows them; a
                    // menu item, a tool button and an encoding item are checked.
                    ed.Start();
                    Assert.Equal("T-File", ed.Get<ToolStripMenuItem>("FileToolStripMenuItem").Text);
                    Assert.Equal("T-Replace", ed.Get<ToolStripButton>("toolStripButtonReplace").Text);
                    Assert.Equal("T-System default", ed.Get<ToolStripMenuItem>("DefaultEncodingToolStripMenuItem").Text);
                }
                finally
                {
                    File.Delete(Path.Combine(dir, "Test.xml"));
                }
            }
        }

        [Fact]
        public void ProgressShowsForLoadAndSaveAndCancelLeavesAnEmptyUsableDocument()
        {
            // The file starts with two short CRLF lines and is then grown to 1 << 30 bytes by
            // SetLength, which fills the rest with zeros.
            string big = MakeFile("big.nc", "G00 X0\r\nG01 X1\r\n");
            using (var stream = new FileStream(big, FileMode.Open))
            {
                // A sparse gigabyte, one line a megabyte: long to scan, cheap to make.
                stream.SetLength(1L << 30);
                // Each pass puts an LF on the last byte of megabyte n: byte 1048575 for n = 1,
                // byte 1072693247 for n = 1023.
                for (long n = 1; n < 1024; n++)
                {
                    stream.Position = (n << 20) - 1;
                    stream.WriteByte(10);
                }
            }
            // A small file is opened first, so that Save of an ordinary document can be seen to
            // leave no progress window behind.
            using (var ed = new Editor(MakeFile("small.nc", "N1 X1\nN2 X2\n")))
            {
                ed.Answer(() => ed.Menu("SaveToolStripMenuItem_Click"), Modal.Reply(DialogResult.OK));
                Assert.False(Editor.ProgressOpen());
                Assert.Equal("N1 X1\nN2 X2", ed.Text);
                // The big load must keep the progress window up long enough for the watcher to
                // click Cancel; the cancelled load must leave no lines and no current path.
                Assert.True(WatchProgress(() => ed.Load(big)));
                Assert.Equal(0, ed.LineCount);
                Assert.Equal("", ed.Form.m_strCurFilePath);
                // Cancelling the dialog that Save opens must leave the big file at its full 1 <<
                // 30 bytes.
                ed.Answer(() => ed.Menu("SaveToolStripMenuItem_Click"), Modal.Reply(DialogResult.Cancel));
                Assert.Equal(1L << 30, new FileInfo(big).Length);
                // Typing and then Replace All of N by M show that the emptied document still takes
                // edits: N1 becomes M1.
                ed.Type("N1");
                ed.Answer(() => ed.Menu("ReplaceToolStripMenuItem_Click"), Editor.Fill("buttonReplaceAll", c =>
                {
                    c("textBoxFind").Text = "N";
                    c("textBoxNew").Text = "M";
                }), Modal.Reply(DialogResult.OK));
                Assert.Equal("M1", ed.Text);
            }
        }

        /// <summary>
        /// Runs the action while another thread watches for the progress window, and clicks its
        /// Cancel. Returns whether the window showed.
        /// </summary>
        static bool WatchProgress(Action action)
        {
            // Both flags are shared with the watcher: bDone stops it when the action ends, and
            // bSeen stops it once the window was found.
            bool bSeen = false, bDone = false;
            var watcher = new Thread(() =>
            {
                while (!bDone && !bSeen)
                {
                    try
                    {
                        // OpenForms is read from this second thread while the UI thread opens and
                        // closes forms, so the InvalidOperationException of a changed collection
                        // is caught and the scan is retried after the sleep.
                        foreach (Form f in Application.OpenForms)
                            if (f is FormProgress && f.Visible)
                            {
                                bSeen = true;
                                // The click is queued on the progress window's own thread, because
                                // a control may only be touched from the thread that made it;
                                // BeginInvoke does not wait, so the watcher can stop at once.
                                f.BeginInvoke((Action)(() => ((Button)f.Controls.Find("buttonCancel", true)[0]).PerformClick()));
                            }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    Thread.Sleep(10);
                }
            });
            watcher.Start();
            // Setting bDone and joining in finally ends the watcher even when the action throws.
            try { action(); }
            finally
            {
                bDone = true;
                watcher.Join();
            }
            return bSeen;
        }

        [Fact]
        public void LastLinesWithoutAFinalBreakOrEndedByALoneCrAreKept()
        {
            using (var ed = new Editor())
            {
                // Item1 is the file text and Item2 its expected line count, which also names the
                // file, so s3.nc, made first, is reused below.
                foreach (var sample in new[] { Tuple.Create("A1\nB2\nC3", 3), Tuple.Create("X", 1), Tuple.Create("A\rB\r", 2), Tuple.Create("", 0) })
                {
                    string path = MakeFile("s" + sample.Item2 + ".nc", sample.Item1);
                    ed.Load(path);
                    // Expected lines: each CR becomes LF, trailing breaks are dropped, and empty
                    // parts are left out, so "A\rB\r" gives { A, B } and "" gives none. The bar
                    // maximum must equal the count.
                    Assert.Equal(sample.Item1.Replace("\r", "\n").TrimEnd('\n').Split('\n').Where(l => l != "").ToArray(), Lines(ed));
                    Assert.Equal(sample.Item2, ed.Bar.Maximum);
                }
                ed.Load(Path.Combine(m_dir, "s3.nc"));
                // s3.nc has no final break; Save writes each line followed by Environment.NewLine,
                // so the file gains one.
                ed.Answer(() => ed.Call("SaveFile", Path.Combine(m_dir, "s3.nc"), false));
                Assert.Equal("A1\nB2\nC3\n".Replace("\n", Environment.NewLine), File.ReadAllText(Path.Combine(m_dir, "s3.nc")));
            }
        }

        [Fact]
        public void ALoneCrAsTheLastByteOfABlockShiftsNoLaterLine()
        {
            var sb = new StringBuilder();
            for (int i = 0; i < 20000; i++)
                sb.Append(i.ToString("D9")).Append('\r');
            using (var ed = new Editor(MakeFile("cr.nc", sb.ToString())))
            {
                Assert.Equal(20000, ed.LineCount);
                Assert.Equal("000010239", ed.Line(10239));
                Assert.Equal("000010240", ed.Line(10240));
                Assert.Equal("000019999", ed.Line(19999));
            }
        }

        [Fact]
        public void GoingOrWheelingPastTheEndShowsTheLastLine()
        {
            var sb = new StringBuilder();
            for (int i = 1; i <= 300; i++)
                sb.Append("N" + i + "\n");
            using (var ed = new Editor(MakeFile("end.nc", sb.ToString())))
            {
                foreach (int nLine in new[] { 300, 999 })
                {
                    ed.Answer(() => ed.Call("Search"), Editor.Fill("buttonOK", c =>
                    {
                        ((CheckBox)c("checkBoxLine")).Checked = true;
                        ((NumericUpDown)c("numericUpDownLine")).Value = nLine;
                    }));
                    Assert.Equal("N300", ed.View.Lines[0]);
                }
                // From 280, ten downward wheel steps of -120 go past the end; the top row must
                // still show a line, and the bar must stay below 300.
                ed.Bar.Value = 280;
                for (int i = 0; i < 10; i++)
                    ed.Call("FormMain_MouseWheel", ed.View, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
                Assert.NotEqual("", ed.View.Lines[0]);
                Assert.True(ed.Bar.Value < 300);
            }
        }

        [Fact]
        public void EachClickOnAScrollbarArrowStepsOneLine()
        {
            var sb = new StringBuilder();
            for (int i = 1; i <= 3000; i++)
                sb.Append("N" + i + "\n");
            using (var ed = new Editor(MakeFile("arrows.nc", sb.ToString())))
            {
                VScrollBar bar = ed.Bar;
                // ScrollBar.WndProc is protected, so it is called by reflection to feed the bar
                // raw mouse messages.
                MethodInfo wndProc = typeof(ScrollBar).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
                // Clicks near the bottom, bottom, top and bottom arrows step 1, 2, 1, 2, so the
                // bar ends at 2 with N3 at the top.
                foreach (int nY in new[] { bar.Height - 5, bar.Height - 5, 5, bar.Height - 5 })
                {
                    // The button's messages as the bar receives them; under Mono the step comes on
                    // the release, and the end of the capture is posted after it.
                    var at = (IntPtr)((nY << 16) | (bar.Width / 2));
                    // 0x201 and 0x202 are the Windows left-button down and up messages; lParam
                    // carries y in the high word and x in the low word, here the middle of the
                    // bar's width.
                    wndProc.Invoke(bar, new object[] { Message.Create(bar.Handle, 0x201, (IntPtr)1, at) });
                    wndProc.Invoke(bar, new object[] { Message.Create(bar.Handle, 0x202, IntPtr.Zero, at) });
                    Application.DoEvents();
                }
                Assert.Equal(2, bar.Value);
                Assert.Equal("N3", ed.View.Lines[0]);
            }
        }

        [Fact]
        public void LinesCanBeAddedWhenTheLastChunkIsFull()
        {
            // 399999 lines of "A" make a document at the end of which lines are then added.
            using (var ed = new Editor(MakeFile("full.nc", string.Concat(Enumerable.Repeat("A\n", 399999)))))
            {
                ed.Key(Keys.Control | Keys.End);
                // After Ctrl+End, the view's Lines ends with the empty row after the final break,
                // so Length - 2 is the last A, and column 1 puts the caret after it.
                ed.Click(ed.View.Lines.Length - 2, 1);
                ed.Key(Keys.Enter);
                ed.Key(Keys.Enter);
                // Two Enters add two empty lines: 399999 + 2 = 400001, with the last A still at
                // index 399998.
                Assert.Equal(400001, ed.LineCount);
                Assert.Equal(new[] { "A", "", "" }, new[] { ed.Line(399998), ed.Line(399999), ed.Line(400000) });
            }
        }
    }
}
