/*
 * Checks the parameter-file compare window: each test writes two .ncp files, opens them side by
 * side through MDIMain.CompareNCP and reads the difference lists that each FormOrg side keeps.
 * xUnit builds a new instance per test, so the field initializers give each test its own temp
 * folder, dialog handler, startup files and main window, created in that order. Dispose quits the
 * window and then removes them. MillWith and Samples supply the file bytes, and Ui edits cells and
 * switches tabs as a user would.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ParamEditor;
using Xunit;

namespace Robotics.Tests.ParamEditor
{
    /// <summary>
    /// Two files side by side: differences marked on both sides, kept up to date while editing,
    /// and shown alone on request.
    /// </summary>
    public class CompareTests : IDisposable
    {
        private readonly string m_dir = Ui.TempDir();
        private readonly Dialogs m_dialogs = new Dialogs();
        private readonly StartupFiles m_files = Ui.Files();
        private readonly MDIMain m_main = Ui.Start();

        /// <summary>
        /// Quits the main window before the folder holding the compared files is deleted.
        /// </summary>
        public void Dispose()
        {
            Ui.Quit(m_main);
            m_dialogs.Dispose();
            m_files.Dispose();
            Directory.Delete(m_dir, true);
        }

        private FormCompare Compare(byte[] left, byte[] right)
        {
            File.WriteAllBytes(Path.Combine(m_dir, "left.ncp"), left);
            File.WriteAllBytes(Path.Combine(m_dir, "right.ncp"), right);
            // m_frmCompare holds the window this call opens; both files are rewritten on each
            // call.
            m_main.CompareNCP(Path.Combine(m_dir, "left.ncp"), Path.Combine(m_dir, "right.ncp"));
            return m_main.m_frmCompare;
        }

        private static byte[] MillWith(params uint[][] values)
        {
            byte[] file = Samples.Mill().ToBytes();
            // Each triple goes to NcpFile.WithValue as v[0], v[1] narrowed to ushort, and v[2],
            // applied to the previous result, so {0, 10, 7} and {2, 1201, 12345} both land in one
            // file; with no triples the plain mill sample is returned.
            foreach (uint[] v in values)
                file = NcpFile.WithValue(file, v[0], (ushort)v[1], v[2]);
            return file;
        }

        [Fact]
        public void Differences_are_marked_on_both_sides_and_shown_alone_on_request()
        {
            FormCompare cmp = Compare(MillWith(), MillWith(new uint[] { 0, 10, 7 }, new uint[] { 2, 1201, 12345 }));
            FormOrg left = cmp.m_frmOrg1, right = cmp.m_frmOrg2;
            // Both sides list the same changed numbers, 10 and 1201, in that order.
            Assert.Equal(new ushort[] { 10, 1201 }, left.m_listDiff);
            Assert.Equal(new ushort[] { 10, 1201 }, right.m_listDiff);
            // Only the changed row's value cell is red; row 37, equal on both sides, is not.
            Assert.Equal(Color.Red, Ui.List(right).Items[Ui.Row(right, "10")].SubItems[1].BackColor);
            Assert.NotEqual(Color.Red, Ui.List(right).Items[Ui.Row(right, "37")].SubItems[1].BackColor);

            Ui.Tab(left, Ui.TabIndexOf(left, "Axis"));
            // Switching the left tab moves the right side to the same tab.
            Assert.Equal(Ui.TabIndexOf(left, "Axis"), Ui.Get<TabControl>(right, "tabControl1").SelectedIndex);
            Ui.Click(m_main, "diffOnlyToolStripMenuItem");
            // With diff-only on, the Axis tab on the right lists only 1201 and the System tab on
            // the left only 10, so each difference shows on its own tab.
            Assert.Equal(new[] { "1201" }, Ui.List(right).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            Ui.Tab(left, Ui.TabIndexOf(left, "System"));
            Assert.Equal(new[] { "10" }, Ui.List(left).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
        }

        [Fact]
        public void An_edit_that_makes_both_sides_equal_clears_the_mark()
        {
            FormCompare cmp = Compare(MillWith(), MillWith(new uint[] { 0, 10, 7 }));
            FormOrg right = cmp.m_frmOrg2;
            // Setting row 10 on the right to 1 makes it equal the left side, so both lists become
            // empty.
            Ui.Edit(right, Ui.Row(right, "10"), 3, "1");
            Assert.Empty(cmp.m_frmOrg1.m_listDiff);
            Assert.Empty(right.m_listDiff);

            // A servo value changed twice and then put back is no longer marked.
            Ui.Tab(right, Ui.TabIndexOf(right, "Servo"));
            Ui.Edit(right, Ui.Row(right, "P1"), 4, "500");
            Ui.Edit(right, Ui.Row(right, "P1"), 4, "600");
            // Only the last value counts: after 500 and 600, the value 3 is expected to match the
            // left side again.
            Ui.Edit(right, Ui.Row(right, "P1"), 4, "3");
            Assert.Empty(cmp.m_frmOrg1.m_listServoDiff[0]);
            Assert.Empty(right.m_listServoDiff[0]);
        }

        [Fact]
        public void Edits_on_the_right_side_are_compared_too()
        {
            FormCompare cmp = Compare(Samples.Lathe().ToBytes(), Samples.Lathe().ToBytes());
            FormOrg right = cmp.m_frmOrg2;
            Ui.Tab(right, Ui.TabIndexOf(right, "Lathe tool offset"));
            Ui.Edit(right, 1, 2, "11");
            // An edit made on the right is recorded in the left form's list as well.
            Assert.Equal(new uint[] { 1 }, cmp.m_frmOrg1.m_listLatheCutterOffsetDiff);
            Assert.Equal(new uint[] { 1 }, right.m_listLatheCutterOffsetDiff);

            Ui.Tab(right, Ui.TabIndexOf(right, "MLC D"));
            Ui.Edit(right, Ui.Row(right, "D513"), 2, "99");
            // The typed value reaches the stored D array, and index 513 is marked on the left
            // side.
            Assert.Equal(99, right.m_MLCHoldVar_D[513]);
            Assert.Equal(new uint[] { 513 }, cmp.m_frmOrg1.m_MLCHoldVar_D_Diff);
        }

        [Fact]
        public void Tool_offsets_on_one_side_only_are_marked()
        {
            uint[][] none = Samples.Rows(0, 0);
            // The left file has no tool offset groups and the right has three, the last with no
            // rows; all three indexes are expected as differences.
            FormCompare cmp = Compare(Samples.Lathe(new uint[0][][]).ToBytes(), Samples.Lathe(new[] { Samples.Rows(3, 0x41200000), Samples.Rows(3, 0), none }).ToBytes());
            Assert.Equal(new uint[] { 0, 1, 2 }, cmp.m_frmOrg1.m_listLatheCutterOffsetDiff);
        }

        [Fact]
        public void A_compare_without_its_sides_finds_no_difference()
        {
            using (FormCompare cmp = new FormCompare())
            {
                // With no files loaded, CompareAll reports no difference.
                Assert.False(cmp.CompareAll());
            }
        }
    }
}
