/*
 * Runs the huge-text editor form through simulated clicks, drags, keys, menu handlers and answered
 * dialogs, then checks its text, visible lines, gutter numbers, clipboard and shown messages. Each
 * test writes its text to a file through MakeFile, opens it in an Editor wrapper and disposes the
 * wrapper at the end of a using block. Rows and columns in Click are zero-based; the four-argument
 * form drags from the first position to the second. The clipboard is shared by the whole process,
 * so these tests rely on the assembly setting that runs tests one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Robotics.Tests.HugeTextEditor
{
    /// <summary>The editor's editing jobs: keys, selection, clipboard, undo, find, replace, new.</summary>
    public class EditingTests : FileTest
    {
        /// <summary>
        /// Each call writes "edit.nc" again with the given text and opens a fresh editor on it.
        /// </summary>
        Editor Open(string strText)
        {
            return new Editor(MakeFile("edit.nc", strText));
        }

        static void AssertShows(Editor ed, params string[] lines)
        {
            // Text joins lines with "\n" and drops the file's final line break, so "G00 X0\nM30\n"
            // is expected as the two lines "G00 X0" and "M30".
            Assert.Equal(string.Join("\n", lines), ed.Text);
            // The scroll bar value is the first visible line; the view and gutter are checked from
            // there only.
            int nTop = ed.Bar.Value;
            Assert.Equal(lines.Skip(nTop).ToArray(), ed.View.Lines.Take(lines.Length - nTop).ToArray());
            Assert.Equal(Enumerable.Range(nTop + 1, lines.Length - nTop).Select(n => n.ToString()).ToArray(), ed.Gutter);
        }

        [Fact]
        public void TypingEnterBackspaceDeleteAndCtrlXEditOneAndSeveralLines()
        {
            using (var ed = Open("G00 X0\nG01 X5\nM30\n"))
            {
                ed.Click(0, 3);
                ed.Type("A");
                AssertShows(ed, "G00A X0", "G01 X5", "M30");
                ed.Key(Keys.Enter);
                AssertShows(ed, "G00A", " X0", "G01 X5", "M30");
                ed.Key(Keys.Back);
                AssertShows(ed, "G00A X0", "G01 X5", "M30");
                ed.Click(1, 0);
                ed.Key(Keys.Delete);
                AssertShows(ed, "G00A X0", "01 X5", "M30");
                // The drag from row 0 column 2 to row 1 column 1 takes "0A X0", the line break and
                // "0", leaving "G0" + "1 X5".
                ed.Click(0, 2, 1, 1);
                ed.Key(Keys.Control | Keys.X);
                AssertShows(ed, "G01 X5", "M30");
                ed.Click(1, 0);
                // With no selection the cut takes only the character after the caret: "M" goes,
                // Enter moves "30" down and "N9" is typed before it, giving "N930".
                ed.Key(Keys.Control | Keys.X);
                ed.Key(Keys.Enter);
                ed.Type("N9");
                AssertShows(ed, "G01 X5", "", "N930");
            }
        }

        [Fact]
        public void SelectionByKeysMouseAndSelectAllIsCopiedPastedAndDeleted()
        {
            using (var ed = Open("G01 X1 Y1\nG02 X2\nM30\n"))
            {
                ed.Click(0, 4);
                ed.Key(Keys.Shift | Keys.Right);
                ed.ReleaseShift();
                ed.Menu("CopyToolStripMenuItem_Click");
                Assert.Equal("X", Clipboard.GetText());
                ed.Click(0, 4);
                // Two Shift+Down steps from column 4 end inside the last line, so the copy ends
                // with "M3" and no final line break.
                ed.Key(Keys.Shift | Keys.Down);
                ed.Key(Keys.Shift | Keys.Down);
                ed.ReleaseShift();
                ed.Menu("CopyToolStripMenuItem_Click");
                Assert.Equal("X1 Y1\nG02 X2\nM3", Clipboard.GetText());
                ed.Click(0, 4, 1, 2);
                ed.Menu("CopyToolStripMenuItem_Click");
                Assert.Equal("X1 Y1\nG0", Clipboard.GetText());
                // A drag made backwards copies the same text as the forward drag.
                ed.Click(1, 2, 0, 4);
                ed.Menu("CopyToolStripMenuItem_Click");
                Assert.Equal("X1 Y1\nG0", Clipboard.GetText());
                ed.Menu("SelAllToolStripMenuItem_Click");
                ed.Menu("CopyToolStripMenuItem_Click");
                Assert.Equal("G01 X1 Y1\nG02 X2\nM30", Clipboard.GetText());
                // The pasted "\r\n" becomes a single line break: "N5" stands alone and "N6" joins
                // the start of "M30".
                Clipboard.SetText("N5\r\nN6");
                ed.Click(2, 0);
                ed.Menu("PasteToolStripMenuItem_Click");
                AssertShows(ed, "G01 X1 Y1", "G02 X2", "N5", "N6M30");
                ed.Click(3, 0, 3, 2);
                ed.Menu("DeleteToolStripMenuItem_Click");
                AssertShows(ed, "G01 X1 Y1", "G02 X2", "N5", "M30");
            }
        }

        [Fact]
        public void TypingAtALineStartAfterEnterOrAClickKeepsTheLine()
        {
            using (var ed = Open("G01 X11 Y11 F200\nG02 X10 Y10\nM02\n"))
            {
                // Enter at column 7 splits "G01 X11 Y11 F200" into "G01 X11" and " Y11 F200"; the
                // X typed next must go in front of the second part, not replace it.
                ed.Click(0, 7);
                ed.Key(Keys.Enter);
                ed.PressShift();
                ed.Key(Keys.Shift | Keys.X, "X");
                ed.ReleaseShift();
                AssertShows(ed, "G01 X11", "X Y11 F200", "G02 X10 Y10", "M02");
                // Mono raises SelectionChanged while the button of a plain click is down.
                ed.Click(2, 0, 2, 0);
                ed.Type("q");
                AssertShows(ed, "G01 X11", "X Y11 F200", "qG02 X10 Y10", "M02");
            }
        }

        [Fact]
        public void ShiftOrAltAloneKeepsTheSelection()
        {
            using (var ed = Open("G01 X12 Y5\nM30\n"))
            {
                ed.Click(0, 4);
                ed.PressShift();
                // Three Shift+Right steps from column 4 select "X12".
                for (int i = 0; i < 3; i++)
                    ed.Key(Keys.Shift | Keys.Right);
                ed.ReleaseShift();
                // Alt pressed on its own must neither drop nor alter the selection, so the next
                // Shift+Right extends it to "X12 ".
                ed.Key(Keys.Menu | Keys.Alt);
                ed.PressShift();
                ed.Key(Keys.Shift | Keys.Right);
                ed.ReleaseShift();
                AssertShows(ed, "G01 X12 Y5", "M30");
                ed.Menu("CopyToolStripMenuItem_Click");
                Assert.Equal("X12 ", Clipboard.GetText());
            }
        }

        [Fact]
        public void ADragCopiesALineBreakOnlyWhenItReachesTheNextLine()
        {
            using (var ed = Open("G01 X11 Y11 F200\nG02 X10 Y10\nM02\n"))
            {
                // Ending the drag at the last column of row 1 copies both lines with no trailing
                // line break.
                ed.Click(0, 0, 1, 11);
                ed.Menu("CopyToolStripMenuItem_Click");
                Assert.Equal("G01 X11 Y11 F200\nG02 X10 Y10", Clipboard.GetText());
                ed.Click(0, 12, 0, 16);
                ed.Menu("CopyToolStripMenuItem_Click");
                Assert.Equal("F200", Clipboard.GetText());
                // Only a drag that reaches column 0 of the next line includes the break, so
                // deleting it joins "G01 X11 Y11 " and "G02 X10 Y10".
                ed.Click(0, 12, 1, 0);
                ed.Menu("CopyToolStripMenuItem_Click");
                Assert.Equal("F200\n", Clipboard.GetText());
                ed.Menu("DeleteToolStripMenuItem_Click");
                AssertShows(ed, "G01 X11 Y11 G02 X10 Y10", "M02");
            }
        }

        [Fact]
        public void UndoAndRedoRevertSingleAndGroupedSteps()
        {
            using (var ed = Open("A1\nB1\nC1\n"))
            {
                ed.Click(0, 2);
                ed.Type("Z");
                AssertShows(ed, "A1Z", "B1", "C1");
                // Ctrl+Z and Ctrl+Y undo and redo the single typed "Z".
                ed.Key(Keys.Control | Keys.Z);
                AssertShows(ed, "A1", "B1", "C1");
                ed.Key(Keys.Control | Keys.Y);
                AssertShows(ed, "A1Z", "B1", "C1");
                ed.Key(Keys.Control | Keys.Z);
                // Replace All changes three lines, yet the one undo below must take back all three
                // as one step.
                ed.Answer(() => ed.Menu("ReplaceToolStripMenuItem_Click"), Editor.Fill("buttonReplaceAll", c =>
                {
                    c("textBoxFind").Text = "1";
                    c("textBoxNew").Text = "2";
                }), Modal.Reply(DialogResult.OK));
                AssertShows(ed, "A2", "B2", "C2");
                ed.Menu("UndoToolStripMenuItem_Click");
                AssertShows(ed, "A1", "B1", "C1");
                ed.Menu("RedoToolStripMenuItem_Click");
                AssertShows(ed, "A2", "B2", "C2");
            }
        }

        [Fact]
        public void UndoOfEnterOnAnEmptyLineTakesOnlyTheNewLine()
        {
            using (var ed = Open("G01 X11 Y11 F200\n\nM02\n\n"))
            {
                // Enter on the empty row 1 is undone so that only the added empty line goes.
                ed.Click(1, 0);
                ed.Key(Keys.Enter);
                ed.Key(Keys.Control | Keys.Z);
                AssertShows(ed, "G01 X11 Y11 F200", "", "M02", "");
                ed.Click(2, 3);
                ed.Key(Keys.Enter);
                // Of two Enters after "M02", one undo removes just the second, so five lines
                // remain, the last two empty.
                ed.Key(Keys.Enter);
                ed.Key(Keys.Control | Keys.Z);
                AssertShows(ed, "G01 X11 Y11 F200", "", "M02", "", "");
            }
        }

        [Fact]
        public void UndoOfBackspaceAfterTwoEntersAtTheEndPutsTheLineBack()
        {
            using (var ed = Open("G01 X11 Y11 F200\nM02\n"))
            {
                ed.Click(1, 3);
                ed.Key(Keys.Enter);
                ed.Key(Keys.Enter);
                // Backspace removes one of the two new empty lines; undoing it must bring that
                // line back, giving two empty lines after "M02".
                ed.Key(Keys.Back);
                ed.Menu("UndoToolStripMenuItem_Click");
                AssertShows(ed, "G01 X11 Y11 F200", "M02", "", "");
            }
        }

        [Fact]
        public void RedoOfADeleteEndingAtALineEndKeepsItsEmptyLine()
        {
            using (var ed = Open("G01 X11 Y11 F200\nG02 X10 Y10\nM02\n"))
            {
                // The delete spans both lines' text but not the break after row 1, leaving an
                // empty first line above "M02"; redo must give the same result.
                ed.Click(0, 0, 1, 11);
                ed.Key(Keys.Delete);
                AssertShows(ed, "", "M02");
                ed.Key(Keys.Control | Keys.Z);
                AssertShows(ed, "G01 X11 Y11 F200", "G02 X10 Y10", "M02");
                ed.Key(Keys.Control | Keys.Y);
                AssertShows(ed, "", "M02");
            }
        }

        [Fact]
        public void APasteAtALineEndLeavesTheLinesBelowAndUndoGivesThemBack()
        {
            using (var ed = Open("G01 X11 Y11 F200\nG02 X10 Y10\nM02\n"))
            {
                // Pasted at the end of row 0, the first clipboard line is appended there, "G02 "
                // gets its own line and the old row 1 stays below it unchanged.
                Clipboard.SetText("G01 X11 Y11 F200\nG02 ");
                ed.Click(0, 16);
                ed.Key(Keys.Control | Keys.V);
                AssertShows(ed, "G01 X11 Y11 F200G01 X11 Y11 F200", "G02 ", "G02 X10 Y10", "M02");
                ed.Key(Keys.Control | Keys.Z);
                AssertShows(ed, "G01 X11 Y11 F200", "G02 X10 Y10", "M02");
                // A clipboard ending in a line break, pasted mid-line, puts the rest on its own line.
                Clipboard.SetText("N1\nN2\n");
                // Pasted after "G02 " on row 1, "N1" finishes that line, "N2" follows, and the
                // trailing break pushes "X10 Y10" onto a line of its own.
                ed.Click(1, 4);
                ed.Key(Keys.Control | Keys.V);
                AssertShows(ed, "G01 X11 Y11 F200", "G02 N1", "N2", "X10 Y10", "M02");
                ed.Key(Keys.Control | Keys.Z);
                AssertShows(ed, "G01 X11 Y11 F200", "G02 X10 Y10", "M02");
            }
        }

        [Fact]
        public void RedoOfAPasteGivesThePastesText()
        {
            // At the end of the last line, and on an empty line with another empty line below.
            foreach (var c in new[] { new { Row = 2, Col = 3, Text = "", Pasted = new[] { "M02G01 X11 Y11 F200", "G02 " } },
                new { Row = 3, Col = 0, Text = "\n\n", Pasted = new[] { "M02", "G01 X11 Y11 F200", "G02 ", "" } } })
                using (var ed = Open("G01 X11 Y11 F200\nG02 X10 Y10\nM02\n" + c.Text))
                {
                    Clipboard.SetText("G01 X11 Y11 F200\nG02 ");
                    ed.Click(c.Row, c.Col);
                    ed.Key(Keys.Control | Keys.V);
                    string strPasted = ed.Text;
                    Assert.Equal(string.Join("\n", new[] { "G01 X11 Y11 F200", "G02 X10 Y10" }.Concat(c.Pasted)), strPasted);
                    ed.Key(Keys.Control | Keys.Z);
                    // After undo and redo the text must equal the text right after the paste, line
                    // for line.
                    ed.Key(Keys.Control | Keys.Y);
                    AssertShows(ed, strPasted.Split('\n'));
                }
        }

        [Fact]
        public void KeysThatTypeNothingKeepTheSelectedText()
        {
            using (var ed = Open("G01 X11 Y11 F200\nM02\n"))
            {
                // None of these keys may replace or remove the selected "X11"; Tab in particular
                // must not insert a tab over it.
                foreach (Keys key in new[] { Keys.Home, Keys.End, Keys.Escape, Keys.Insert, Keys.F5, Keys.Tab })
                {
                    ed.Click(0, 4, 0, 7);
                    ed.Key(key);
                    AssertShows(ed, "G01 X11 Y11 F200", "M02");
                }
            }
        }

        [Fact]
        public void FindAsksAtEachHitAndCountsAndReplaceHonoursCase()
        {
            using (var ed = Open("G01 x1\nG01 X2\nG00 X3\n"))
            {
                // The find is case sensitive, so "x1" is skipped: two hits each prompt, then the
                // count, which makes three replies.
                Action<Form> find = Editor.Fill("buttonOK", c => c("textBoxFind").Text = "X");
                ed.Answer(() => ed.Call("Search"), find, Modal.Reply(DialogResult.OK), Modal.Reply(DialogResult.OK),
                    Modal.Reply(DialogResult.OK));
                Assert.Equal(new[] { "Found. Search for the next one?", "Found. Search for the next one?", "Matches found: 2" }, ed.Messages);
                ed.Key(Keys.Control | Keys.Home);
                ed.Click(0, 0);
                ed.Messages.Clear();
                // With case ignored there are three hits; OK goes on, Cancel at the second prompt
                // stops, and the count reports the two found so far.
                ed.Answer(() => ed.Call("Search"), Editor.Fill("buttonOK", c =>
                {
                    c("textBoxFind").Text = "x";
                    ((CheckBox)c("checkBoxIgnoreCase")).Checked = true;
                }), Modal.Reply(DialogResult.OK), Modal.Reply(DialogResult.Cancel), Modal.Reply(DialogResult.OK));
                Assert.Equal("Matches found: 2", ed.Messages[2]);
                // The stop leaves the second hit selected and the view scrolled so that its line
                // is shown first.
                Assert.Equal("X", ed.View.SelectedText);
                Assert.Equal("G01 X2", ed.View.Lines[0]);

                ed.Key(Keys.Control | Keys.Home);
                ed.Click(0, 0);
                ed.Messages.Clear();
                // Of the two case-sensitive hits, OK replaces "X2", Cancel keeps "X3", and the
                // last reply closes the "Replaced 1 time(s)." message.
                ed.Answer(() => ed.Menu("ReplaceToolStripMenuItem_Click"), Editor.Fill("buttonReplace", c =>
                {
                    c("textBoxFind").Text = "X";
                    c("textBoxNew").Text = "Y";
                }), Modal.Reply(DialogResult.OK), Modal.Reply(DialogResult.Cancel), Modal.Reply(DialogResult.OK));
                Assert.Equal(new[] { "Replace this match?", "Replace this match?", "Replaced 1 time(s)." }, ed.Messages);
                Assert.Equal("G01 x1\nG01 Y2\nG00 X3", ed.Text);
                ed.Key(Keys.Control | Keys.Home);
                ed.Click(0, 0);
                // Replace All with case ignored changes "x1" and "X3" to "Z"; "Y2" no longer
                // matches.
                ed.Answer(() => ed.Menu("ReplaceToolStripMenuItem_Click"), Editor.Fill("buttonReplaceAll", c =>
                {
                    c("textBoxFind").Text = "x";
                    c("textBoxNew").Text = "Z";
                    ((CheckBox)c("checkBoxIgnoreCase")).Checked = true;
                }), Modal.Reply(DialogResult.OK));
                Assert.Equal("Replaced 2 time(s).", ed.Messages.Last());
                AssertShows(ed, "G01 Z1", "G01 Y2", "G00 Z3");
            }
        }

        [Fact]
        public void FindAndReplaceSearchAllAfterAnUndoTookTheCaretsLine()
        {
            using (var ed = Open("G01 X11 Y11 F200\nG02 X10 Y10\nG00 X0\nG01 X5\nM02\n"))
            {
                // Two Enters after the last line, one undone, leave the caret on an empty line at the end.
                Action undoEnters = () =>
                {
                    ed.Key(Keys.Control | Keys.Home);
                    // Clicking the end of "M02" after Ctrl+Home sets the caret on the last text
                    // line before the Enters.
                    ed.Click(4, 3);
                    ed.Key(Keys.Enter);
                    ed.Key(Keys.Enter);
                    ed.Key(Keys.Control | Keys.Z);
                };
                undoEnters();
                // Four "G0" hits each prompt once, and the count message takes the fifth reply.
                ed.Answer(() => ed.Call("Search"), Editor.Fill("buttonOK", c => c("textBoxFind").Text = "G0"), Modal.Reply(DialogResult.OK),
                    Modal.Reply(DialogResult.OK), Modal.Reply(DialogResult.OK), Modal.Reply(DialogResult.OK), Modal.Reply(DialogResult.OK));
                Assert.Equal("Matches found: 4", ed.Messages.Last());
                // A second run adds another empty line, so the text below ends with two empty
                // lines after "M02".
                undoEnters();
                ed.Answer(() => ed.Menu("ReplaceToolStripMenuItem_Click"), Editor.Fill("buttonReplaceAll", c =>
                {
                    c("textBoxFind").Text = "G0";
                    c("textBoxNew").Text = "Q";
                }), Modal.Reply(DialogResult.OK));
                Assert.Equal("Replaced 4 time(s).", ed.Messages.Last());
                // Replace All must reach every "G0" line even though the caret sits on an empty
                // line below them.
                Assert.Equal("Q1 X11 Y11 F200\nQ2 X10 Y10\nQ0 X0\nQ1 X5\nM02\n\n", ed.Text);
            }
        }

        [Fact]
        public void NewDocumentAsksWhileTheCurrentOneHasText()
        {
            using (var ed = Open("G00 X0\nM30\n"))
            {
                // Cancel on the question keeps the document's two lines.
                ed.Answer(() => ed.Menu("NewFileToolStripMenuItem_Click"), Modal.Reply(DialogResult.Cancel));
                Assert.Equal(2, ed.LineCount);
                ed.Answer(() => ed.Menu("NewFileToolStripMenuItem_Click"), Modal.Reply(DialogResult.OK));
                // OK clears the text and the current file path.
                Assert.Equal(0, ed.LineCount);
                Assert.Equal("", ed.Form.m_strCurFilePath);
                ed.Type("G00");
                Assert.Equal("G00", ed.Text);
                ed.Answer(() => ed.Menu("NewFileToolStripMenuItem_Click"), Modal.Reply(DialogResult.OK));
                // Each of the three New requests showed the same question, so only one distinct
                // message remains.
                Assert.Equal(new[] { "Discard the current document and start a new one?" }, ed.Messages.Distinct());
                Assert.Equal("", ed.View.Text);
            }
        }
    }
}
