/*
 * Checks the editor's everyday paths through an Editor on files in the FileTest folder: starting
 * with and without a file, opening CRLF and LF text and scrolling it, Go to line, Save and Save
 * As, and the question asked on exit. Numbered builds the sample text with a chosen break, so one
 * test covers both kinds.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Robotics.Tests.HugeTextEditor
{
    /// <summary>The editor's jobs: start, open, scroll, go to line, save, save as, exit.</summary>
    public class StartOpenSaveTests : FileTest
    {
        /// <summary>
        /// Builds "N1 G01 X1", "N2 G01 X2" and so on, each followed by strBreak, the last line
        /// included.
        /// </summary>
        static string Numbered(int nLines, string strBreak)
        {
            var sb = new StringBuilder();
            for (int i = 1; i <= nLines; i++)
                sb.Append("N" + i + " G01 X" + i + strBreak);
            return sb.ToString();
        }

        [Fact]
        public void StartsEmptyOrWithTheFileGivenShowingItsLineNumbers()
        {
            using (var ed = new Editor())
            {
                Assert.Equal(0, ed.LineCount);
                Assert.Equal("", ed.View.Text);
            }
            string path = MakeFile("a.nc", "G00 X0\r\nG01 X5\r\nM30\r\n");
            using (var ed = new Editor(path))
            {
                // The view shows the final break as a trailing empty row, while the gutter numbers
                // only the three text lines.
                Assert.Equal(new[] { "G00 X0", "G01 X5", "M30", "" }, ed.View.Lines);
                Assert.Equal(new[] { "1", "2", "3" }, ed.Gutter);
                Assert.Equal("File", ed.Get<ToolStripMenuItem>("FileToolStripMenuItem").Text);
            }
        }

        [Fact]
        public void OpensCrLfAndLfFilesAndScrollsThroughThem()
        {
            using (var ed = new Editor())
            {
                foreach (string strBreak in new[] { "\r\n", "\n" })
                {
                    ed.Load(MakeFile("b" + strBreak.Length + ".nc", Numbered(5000, strBreak)));
                    Assert.Equal(5000, ed.LineCount);
                    Assert.Equal("N1 G01 X1", ed.View.Lines[0]);
                    ed.Bar.Value = 4000;
                    Assert.Equal("N4001 G01 X4001", ed.View.Lines[0]);
                    Assert.Equal("4001", ed.Gutter[0]);
                    Assert.Equal("N5000 G01 X5000", ed.Line(4999));
                }
            }
        }

        [Fact]
        public void GoToLineShowsThatLineAtTheTop()
        {
            using (var ed = new Editor(MakeFile("c.nc", Numbered(300, "\n"))))
            {
                ed.Answer(() => ed.Call("Search"), Editor.Fill("buttonOK", c =>
                {
                    ((CheckBox)c("checkBoxLine")).Checked = true;
                    ((NumericUpDown)c("numericUpDownLine")).Value = 120;
                }));
                Assert.Equal(119, ed.Bar.Value);
                Assert.Equal("N120 G01 X120", ed.View.Lines[0]);
                Assert.Equal("120", ed.Gutter[0]);
            }
        }

        [Fact]
        public void SaveAndSaveAsWriteTheTextBackUnchanged()
        {
            string text = Numbered(2000, Environment.NewLine);
            string path = MakeFile("d.nc", text);
            string copy = Path.Combine(m_dir, "e.nc");
            using (var ed = new Editor(path))
            {
                ed.Answer(() => ed.Call("SaveToolStripMenuItem_Click", null, EventArgs.Empty), Modal.Reply(DialogResult.OK));
                // The text is ASCII, one byte a character, so the file length must equal the
                // string length.
                Assert.Equal(text, File.ReadAllText(path, Encoding.ASCII));
                Assert.Equal(text.Length, new FileInfo(path).Length);
                // Modal.PickFile answers the Save As file dialog with the copy's path; the copy
                // must match byte for byte and become the current file.
                ed.Answer(() => ed.Call("SaveAtToolStripMenuItem_Click", null, EventArgs.Empty), Modal.PickFile(copy));
                Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(copy));
                Assert.Equal(copy, ed.Form.m_strCurFilePath);
                Assert.Equal(2000, ed.LineCount);
            }
        }

        [Fact]
        public void ExitAsksOnlyWhenTheDocumentChanged()
        {
            string path = MakeFile("f.nc", "G00 X0\nM30\n");
            using (var ed = new Editor(path))
            {
                // Inserting at the start through the view marks the document as changed.
                ed.View.SelectionStart = 0;
                ed.View.SelectedText = "N1 ";
                Assert.Equal("N1 G00 X0", ed.Line(0));
                // Cancel keeps the window open; No then closes it without saving, so the file
                // keeps its text and the question was asked twice.
                ed.Answer(() => ed.Form.Close(), Modal.Reply(DialogResult.Cancel));
                Assert.True(ed.Form.Visible);
                ed.Answer(() => ed.Form.Close(), Modal.Reply(DialogResult.No));
                Assert.False(ed.Form.Visible);
                Assert.Equal(new[] { "The document has changed. Save it before closing?", "The document has changed. Save it before closing?" }, ed.Messages);
                Assert.Equal("G00 X0\nM30\n", File.ReadAllText(path));
            }
            // Reopened and left unchanged, the file closes with no question to answer.
            using (var ed = new Editor(path))
            {
                ed.Answer(() => ed.Form.Close());
                Assert.False(ed.Form.Visible);
            }
        }
    }
}
