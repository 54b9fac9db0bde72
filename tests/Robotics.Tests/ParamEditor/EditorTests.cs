/*
 * Exercises the parameter editor end to end on files written by NcpFile: each test starts MDIMain
 * with or without a file, acts through Ui helpers that call the same handlers the mouse, keys and
 * menus reach, and checks the form's lists, list cells, dialog texts or the bytes written back.
 * Dialogs runs a timer that answers or closes every modal window and records its caption and
 * message, so no test blocks on a prompt. A test instance owns a temporary folder, the Dialogs
 * timer and the startup files, all released in Dispose. Each test ends in Ui.Quit, which clears
 * the changed flags so closing raises no save prompt.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using ParamEditor;
using Xunit;

namespace Robotics.Tests.ParamEditor
{
    /// <summary>
    /// The editor's jobs on one file: start, open, read, edit, save, export, go to ID, options
    /// and about.
    /// </summary>
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// Every test instance gets its own folder, so files saved by one test never meet
        /// another's.
        /// </summary>
        private readonly string m_dir = Ui.TempDir();
        /// <summary>
        /// Starts its timer on construction, so modal windows opened anywhere in the test are
        /// handled from the first line on.
        /// </summary>
        private readonly Dialogs m_dialogs = new Dialogs();
        private readonly StartupFiles m_files = Ui.Files();

        public void Dispose()
        {
            m_dialogs.Dispose();
            m_files.Dispose();
            // Recursive delete removes the saved .ncp and exported .xls files along with the
            // folder; the timer is stopped first so no tick runs during teardown.
            Directory.Delete(m_dir, true);
        }

        private string Save(NcpFile file, string name = "mill.ncp")
        {
            // Returns the full path so the result can go straight to Ui.Start, CompareNCP or
            // SaveToNCP.
            return file.Save(Path.Combine(m_dir, name));
        }

        private static uint Value(FormOrg frm, int set, ushort id)
        {
            // The ID and value lists of a data set run in parallel, so the ID's index picks its
            // value; an ID missing from the set gives index -1 and the lookup throws.
            return frm.m_listAllDataValues[set][frm.m_listAllDataIDs[set].IndexOf(id)];
        }

        [Fact]
        public void Starts_empty_or_with_the_file_named_on_the_command_line()
        {
            MDIMain empty = Ui.Start();
            Assert.Empty(empty.MdiChildren);
            // While running, the editor keeps its main window handle under this current-user
            // value, and closing removes it again.
            Assert.Equal(empty.Handle.ToString(), Registry.CurrentUser.GetValue("CNCParamEditorHandle"));
            Ui.Quit(empty);
            Assert.Null(Registry.CurrentUser.GetValue("CNCParamEditorHandle"));

            string file = Save(Samples.Mill());
            MDIMain main = Ui.Start(file);
            FormOrg frm = Assert.IsType<FormOrg>(Assert.Single(main.MdiChildren));
            Assert.Same(frm, main.m_frmOrg);
            Assert.Equal(file, frm.Text);
            Ui.Quit(main);
        }

        /// <summary>
        /// A file whose section fails its CRC check is refused at the start and in a compare,
        /// and no empty document opens.
        /// </summary>
        [Fact]
        public void A_file_that_fails_its_check_opens_no_document()
        {
            byte[] bytes = Samples.Mill().ToBytes();
            // Offset 146 holds the file offset of the first directory entry's section, and +0x100
            // reaches that section's data; flipping bits there leaves its stored CRC wrong, and
            // the message names SecID 0x1.
            bytes[BitConverter.ToUInt32(bytes, 146) + 0x100] ^= 0x55;
            string file = Path.Combine(m_dir, "bad.ncp");
            File.WriteAllBytes(file, bytes);
            MDIMain main = Ui.Start(file);
            // The same bad file as the second side of a compare gives the second identical
            // message.
            main.CompareNCP(Save(Samples.Mill()), file);
            Assert.Empty(main.MdiChildren);
            Assert.Equal(new[] { "|SecID 0x1 CRC check error!", "|SecID 0x1 CRC check error!" }, m_dialogs.Texts);
            Ui.Quit(main);
        }

        /// <summary>
        /// A parameter section that can't be read (a packet for axis 12) is reported and its
        /// parameters dropped; the servo records read after it are kept. A save that then fails
        /// leaves the file as it was.
        /// </summary>
        [Fact]
        public void A_parameter_section_that_fails_to_read_leaves_the_servo_records()
        {
            // One axis and two packets in section 0x02: the first is valid, the second names data
            // set 12.
            NcpFile ncp = new NcpFile().Ports(0).Params(0x02, new uint[] { 0, 10, 1 }, new uint[] { 12, 11, 2 }).Records(0x0C00, Samples.Rows(2, 5));
            string file = Save(ncp);
            MDIMain main = Ui.Start(file);
            Assert.Equal(new[] { "|Load SecID 0x2 error!" }, m_dialogs.Texts);
            // The valid packet for data set 0 is dropped too; the whole section's parameters go.
            Assert.Empty(main.m_frmOrg.m_listAllDataIDs[0]);
            Assert.Equal(2, main.m_frmOrg.m_listServoInfo[0].Count);
            main.m_frmOrg.SaveToNCP(file);
            // Byte-for-byte equality with the built file shows the save wrote nothing.
            Assert.Equal(ncp.ToBytes(), File.ReadAllBytes(file));
            Ui.Quit(main);
        }

        [Fact]
        public void Every_tab_shows_its_rows_and_a_selected_row_its_range_and_description()
        {
            MDIMain main = Ui.Start(Save(Samples.Mill()));
            FormOrg frm = main.m_frmOrg;
            TabControl tabs = Ui.Get<TabControl>(frm, "tabControl1");
            Assert.Equal(19, tabs.TabCount);
            for (int i = 0; i < tabs.TabCount; i++)
            {
                Ui.Tab(frm, i);
                // The tab's caption is the failure message, so a failing assertion names the empty
                // tab.
                Assert.True(Ui.List(frm).Items.Count > 0, tabs.TabPages[i].Text);
            }
            Ui.Tab(frm, Ui.TabIndexOf(frm, "Axis"));
            int row = Ui.Row(frm, "1200");
            Assert.Equal("Axis options(Direction and homing of each axis)", Ui.Cell(frm, row, 2));
            // Columns 3, 4 and 5 hold data sets 1, 2 and 3, one per axis, starting at X.
            Assert.Equal(new[] { "1", "2", "3" }, new[] { Ui.Cell(frm, row, 3), Ui.Cell(frm, row, 4), Ui.Cell(frm, row, 5) });
            Assert.Equal("Axis X", Ui.List(frm).Columns[3].Text);
            // Two rows below the ID row is the sub-row for the "Home mode" bit field, whose two
            // bits give the range 0 ~ 3.
            Ui.Select(frm, row + 2);
            // The message box starts with the form caption, which is the file path.
            Assert.Equal(frm.Text + "\r\nID: 1200\r\nRange: 0 ~ 3\r\nDescription: Home mode", Ui.Get<TextBox>(frm, "textBoxMsg").Text);
            Ui.Tab(frm, Ui.TabIndexOf(frm, "System"));
            Assert.Equal("65000", Ui.Cell(frm, Ui.Row(frm, "409"), 3));
            Assert.Equal("MACHINE1", Ui.Cell(frm, Ui.Row(frm, "10030"), 3));
            Assert.Equal("-1", Ui.Cell(frm, Ui.Row(frm, "37"), 3));
            Ui.Tab(frm, Ui.TabIndexOf(frm, "Display"));
            Assert.Equal("192.168.0.10", Ui.Cell(frm, Ui.Row(frm, "3000"), 3));
            Ui.Tab(frm, Ui.TabIndexOf(frm, "Version"));
            Assert.Equal("MLC1", Ui.List(frm).Items[1].SubItems[2].Text);
            Ui.Tab(frm, Ui.TabIndexOf(frm, "Hold variables"));
            Assert.Equal("200", Ui.Cell(frm, 2, 1));
            Assert.Empty(m_dialogs.Texts);
            Ui.Quit(main);
        }

        [Fact]
        public void Parameters_are_edited_in_place_within_their_range()
        {
            MDIMain main = Ui.Start(Save(Samples.Mill()));
            FormOrg frm = main.m_frmOrg;
            Ui.Tab(frm, Ui.TabIndexOf(frm, "Axis"));
            Ui.Edit(frm, Ui.Row(frm, "1201"), 3, "15000");
            // Column 3 maps to data set 1; in general column c is data set c - 2.
            Assert.Equal(15000u, Value(frm, 1, 1201));
            Assert.True(frm.m_bChanged);
            Ui.Edit(frm, Ui.Row(frm, "1201"), 4, "70000");
            // 70000 is above the range, so the stored value and the shown cell both end at 20000.
            Assert.Equal(20000u, Value(frm, 2, 1201));
            Assert.Equal("20000", Ui.Cell(frm, Ui.Row(frm, "1201"), 4));
            // Bit field "Home mode" (bits 1-2) of the Y axis; bit 0 stays.
            Ui.Edit(frm, Ui.Row(frm, "1200") + 2, 4, "3");
            // The Y cell showed 2 (binary 10), so bit 0 is clear; writing 3 into bits 1-2 gives 3
            // << 1 = 6.
            Assert.Equal(6u, Value(frm, 2, 1200));

            Ui.Tab(frm, Ui.TabIndexOf(frm, "Display"));
            // The color is set on the form's own colorDialog1, and DialogResult OK closes the
            // modal dialog; returning true stops Dialogs from closing it as cancelled.
            m_dialogs.Answer = f =>
            {
                Ui.Get<ColorDialog>(frm, "colorDialog1").Color = Color.FromArgb(0, 252, 0);
                f.DialogResult = DialogResult.OK;
                return true;
            };
            // A double-click on this row opens the color dialog instead of the edit box.
            Ui.DoubleClick(frm, Ui.Row(frm, "3001"), 3);
            // Matches a 5-6-5 packing: green 252 >> 2 = 63 and 63 << 5 = 0x07E0, with red and blue
            // zero.
            Assert.Equal(0x07E0u, Value(frm, 0, 3001));
            Ui.Quit(main);
        }

        /// <summary>
        /// The edit box shows over the list's own item window, so the digits typed are seen.
        /// </summary>
        [Fact]
        public void The_edit_box_is_shown_above_the_list_items()
        {
            MDIMain main = Ui.Start(Save(Samples.Mill()));
            FormOrg frm = main.m_frmOrg;
            Ui.DoubleClick(frm, Ui.Row(frm, "10"), 3);
            TextBox box = Ui.Get<TextBox>(frm, "textBoxEdit");
            Assert.True(box.Visible);
            // Visible alone is not enough; the X window stacking shows whether the box is drawn
            // over the list's items.
            Assert.True(Ui.IsOnTop(box, Ui.List(frm)));
            Ui.Quit(main);
        }

        [Fact]
        public void Table_values_are_edited_in_place()
        {
            MDIMain main = Ui.Start(Save(Samples.Mill()));
            FormOrg frm = main.m_frmOrg;
            Ui.Tab(frm, Ui.TabIndexOf(frm, "Servo"));
            Ui.Edit(frm, Ui.Row(frm, "P1"), 5, "500");
            // Column 5 maps to servo list 1; record 3 keeps its value at byte 4.
            Assert.Equal(500u, BitConverter.ToUInt32(frm.m_listServoInfo[1][3], 4));
            Ui.Edit(frm, Ui.Row(frm, "P1"), 4, "9999");
            // 9999 in column 4 is not stored; list 0's record still reads 3.
            Assert.Equal(3u, BitConverter.ToUInt32(frm.m_listServoInfo[0][3], 4));

            // A user variable's value is also written to the D device it names.
            Ui.Tab(frm, Ui.TabIndexOf(frm, "User variables"));
            Ui.Edit(frm, 1, 3, "42");
            Assert.Equal(42, BitConverter.ToUInt16(frm.m_listUserVar[1][1], 4));
            // List 0 holds the D number, 513, and the value is copied into that element of the D
            // array.
            Assert.Equal(42, frm.m_MLCHoldVar_D[513]);
            Ui.Edit(frm, 1, 2, "400");
            // Typing 400 into the D-number cell leaves 513 in place.
            Assert.Equal(513, BitConverter.ToUInt16(frm.m_listUserVar[0][1], 4));

            Ui.Tab(frm, Ui.TabIndexOf(frm, "G coordinates"));
            Ui.Edit(frm, Ui.Row(frm, "G54"), 3, "12.5");
            Assert.Equal(12.5, BitConverter.ToDouble(frm.m_listGCoord[1][1], 4));

            Ui.Tab(frm, Ui.TabIndexOf(frm, "MLC M"));
            // Column 4 of row M510 maps to the M array element checked here.
            Ui.Edit(frm, Ui.Row(frm, "M510"), 4, "0");
            Assert.Equal(4, frm.m_MLCHoldVar_M[512]);
            Ui.Quit(main);
        }

        /// <summary>
        /// Emptying either cell of a user variable clears that variable, and only in its own pair
        /// of lists.
        /// </summary>
        [Fact]
        public void Clearing_a_user_variable_leaves_the_next_pair_alone()
        {
            MDIMain main = Ui.Start(Save(Samples.Mill()));
            FormOrg frm = main.m_frmOrg;
            Ui.Tab(frm, Ui.TabIndexOf(frm, "User variables"));
            Ui.Edit(frm, 2, 3, "");
            Ui.Edit(frm, 3, 2, "");
            // Reads the u16 at byte 4 of a variable's 8-byte record.
            Func<int, int, int> var = (list, row) => BitConverter.ToUInt16(frm.m_listUserVar[list][row], 4);
            // Both lists of rows 2 and 3 read 65535 whichever cell was emptied.
            Assert.Equal(new[] { 65535, 65535, 65535, 65535 }, new[] { var(0, 2), var(1, 2), var(0, 3), var(1, 3) });
            // Lists 2 and 3 at the same rows keep their values.
            Assert.Equal(new[] { 514, 102, 515, 103 }, new[] { var(2, 2), var(3, 2), var(2, 3), var(3, 3) });
            Ui.Quit(main);
        }
        [Fact]
        public void Save_writes_the_edited_value_and_keeps_the_rest_of_the_file()
        {
            string file = Save(Samples.Mill());
            byte[] before = File.ReadAllBytes(file);
            MDIMain main = Ui.Start(file);
            FormOrg frm = main.m_frmOrg;
            Ui.Tab(frm, Ui.TabIndexOf(frm, "Axis"));
            Ui.Edit(frm, Ui.Row(frm, "1201"), 4, "15000");
            Ui.Click(main, "saveToolStripMenuItem");
            Assert.False(frm.m_bChanged);
            // Column 4 is data set 2, so only that packet's value and the section CRC may differ
            // from the original bytes.
            Assert.Equal(NcpFile.WithValue(before, 2, 1201, 15000), File.ReadAllBytes(file));
            Assert.Empty(m_dialogs.Texts);
            Ui.Quit(main);
        }

        /// <summary>
        /// Packets of one ID on consecutive axes are separate parameters, not one parameter of
        /// several packets; and the two servo sections that share a slot each get their own
        /// records back.
        /// </summary>
        [Fact]
        public void Save_keeps_one_id_on_consecutive_axes_apart()
        {
            // Three axes, each with its own packet of ID 1201 in data sets 1 to 3, and two servo
            // sections whose records differ in count and content.
            NcpFile ncp = new NcpFile().Ports(0, 1, 2).Params(0x02, new uint[] { 1, 1201, 10 }, new uint[] { 2, 1201, 20 }, new uint[] { 3, 1201, 30 })
                .Records(0x0C01, Samples.Rows(2, 5)).Records(0x0C31, Samples.Rows(3, 7));
            string file = Save(ncp);
            MDIMain main = Ui.Start(file);
            main.m_frmOrg.SaveToNCP(file);
            // A save with no edits must rebuild the file byte for byte.
            Assert.Equal(ncp.ToBytes(), File.ReadAllBytes(file));
            Assert.Empty(m_dialogs.Texts);
            Ui.Quit(main);
        }

        /// <summary>
        /// Parameter 10030 spans two packets; on an axis both come from that axis.
        /// </summary>
        [Fact]
        public void A_two_packet_text_is_shown_for_every_axis()
        {
            // Two packets of ID 10030 per axis; the form joins each axis's pair into one text
            // cell.
            NcpFile ncp = new NcpFile().Ports(0, 1).Params(0x02,
                new uint[] { 1, 10030, 0x4E495053 }, new uint[] { 1, 10030, 0x31 }, new uint[] { 2, 10030, 0x4E495053 }, new uint[] { 2, 10030, 0x32 });
            MDIMain main = Ui.Start(Save(ncp));
            FormOrg frm = main.m_frmOrg;
            int row = Ui.Row(frm, "10030");
            Assert.Equal(new[] { "SPIN1", "SPIN2" }, new[] { Ui.Cell(frm, row, 3), Ui.Cell(frm, row, 4) });
            Ui.Quit(main);
        }

        /// <summary>
        /// The export is XML, so it loads as a document and worksheets are counted by tag.
        /// </summary>
        private static XmlDocument Workbook(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc;
        }

        [Fact]
        public void Export_writes_one_worksheet_per_tab()
        {
            MDIMain main = Ui.Start(Save(Samples.Mill()));
            FormOrg frm = main.m_frmOrg;
            string xls = Path.Combine(m_dir, "mill.xls");
            frm.SaveToXLS(xls);
            XmlNodeList sheets = Workbook(xls).GetElementsByTagName("Worksheet");
            // One worksheet per tab, the same 19 as the tab control.
            Assert.Equal(19, sheets.Count);
            Assert.Equal("Axis", sheets[1].Attributes["ss:Name"].Value);
            Assert.Contains("<Data ss:Type=\"Number\">20000</Data>", sheets[1].InnerXml);
            // The tab control is enabled again once the export ends.
            Assert.True(Ui.Get<TabControl>(frm, "tabControl1").Enabled);
            Ui.Quit(main);
        }

        /// <summary>
        /// Four axes but G coordinates for three: the rows have fewer cells than the tab has
        /// columns.
        /// </summary>
        [Fact]
        public void Export_takes_rows_shorter_than_the_columns()
        {
            // Four ports but G-coordinate rows of three values, so each row lacks a cell for the
            // fourth axis.
            NcpFile ncp = new NcpFile().Ports(0, 1, 2, 3).Params(0x02, new uint[] { 0, 10, 1 }).GCoord(new[] { 0.0, 1, 2 }, new[] { 3.0, 4, 5 });
            MDIMain main = Ui.Start(Save(ncp));
            string xls = Path.Combine(m_dir, "short.xls");
            main.m_frmOrg.SaveToXLS(xls);
            // No error box came up during the export.
            Assert.Empty(m_dialogs.Texts);
            Assert.Equal(19, Workbook(xls).GetElementsByTagName("Worksheet").Count);
            Assert.True(Ui.Get<TabControl>(main.m_frmOrg, "tabControl1").Enabled);
            Ui.Quit(main);
        }

        [Fact]
        public void Go_to_id_shows_the_tab_and_selects_the_row()
        {
            MDIMain main = Ui.Start(Save(Samples.Mill()));
            FormOrg frm = main.m_frmOrg;
            TextBox box = Ui.Get<TextBox>(main, "textBoxGotoID");
            // The part after the dot picks the row that many places below the ID row.
            box.Text = "1200.2";
            // The KeyDown handler is called directly with Enter, as the key would reach it.
            Ui.Call(main, "textBoxGotoID_KeyDown", box, new KeyEventArgs(Keys.Enter));
            Assert.Equal(Ui.TabIndexOf(frm, "Axis"), Ui.Get<TabControl>(frm, "tabControl1").SelectedIndex);
            Assert.Equal(Ui.Row(frm, "1200") + 2, Ui.List(frm).SelectedItems[0].Index);
            Ui.Quit(main);
        }

        [Fact]
        public void Options_change_the_font_of_the_open_windows()
        {
            // Settings is reached by reflection; its font size is saved here and restored and
            // saved in the finally block so the test leaves no setting behind.
            object settings = typeof(MDIMain).Assembly.GetType("ParamEditor.Properties.Settings").GetProperty("Default").GetValue(null);
            PropertyInfo fontSize = settings.GetType().GetProperty("FontSize");
            float oldSize = (float)fontSize.GetValue(settings);
            string languages = Path.Combine(StartupFiles.StartupPath, "Language", "Languages.txt");
            // The languages file is compared afterwards to show that confirming the options does
            // not rewrite it.
            byte[] oldLanguages = File.ReadAllBytes(languages);
            MDIMain main = Ui.Start(Save(Samples.Mill()));
            try
            {
                m_dialogs.Answer = f =>
                {
                    Ui.Get<ComboBox>(f, "comboBoxFontSize").Text = "9";
                    Ui.Get<Button>(f, "buttonOK").PerformClick();
                    return true;
                };
                Ui.Click(main, "optionsToolStripMenuItem");
                Assert.Equal(9f, Ui.List(main.m_frmOrg).Font.Size);
                Assert.Equal(oldLanguages, File.ReadAllBytes(languages));

                // A size that is not a number is reported; the dialog stays open, the size is kept.
                string error = null;
                bool told = false, open = false;
                m_dialogs.Answer = f =>
                {
                    // The message box about the bad size is recorded and closed by returning
                    // false.
                    if (Dialogs.IsMessage(f))
                    {
                        told = true;
                        return false;
                    }
                    try
                    {
                        // The click runs inside the try so an exception thrown by the OK handler
                        // is caught and later asserted as null.
                        Ui.Get<ComboBox>(f, "comboBoxFontSize").Text = "abc";
                        Ui.Get<Button>(f, "buttonOK").PerformClick();
                    }
                    catch (Exception e)
                    {
                        error = e.Message;
                    }
                    // Read after the click: a visible dialog means OK did not close it.
                    open = f.Visible;
                    // Returning false lets Dialogs close the options dialog, since the test leaves
                    // it open otherwise.
                    return false;
                };
                Ui.Click(main, "optionsToolStripMenuItem");
                Assert.Null(error);
                Assert.True(told && open);
                // The saved setting is still the 9 from the first round, not the rejected text.
                Assert.Equal(9f, (float)fontSize.GetValue(settings));
            }
            finally
            {
                fontSize.SetValue(settings, oldSize);
                settings.GetType().GetMethod("Save").Invoke(settings, null);
                Ui.Quit(main);
            }
        }

        [Fact]
        public void About_shows_the_version()
        {
            MDIMain main = Ui.Start();
            string text = null;
            m_dialogs.Answer = f =>
            {
                text = f.Text + " " + Ui.Get<Label>(f, "labelAbout").Text;
                // Returning false makes Dialogs close the about box once its caption and label are
                // read.
                return false;
            };
            Ui.Click(main, "aboutToolStripMenuItem");
            Assert.Equal("About Version: 1.00", text);
            Ui.Quit(main);
        }
    }
}
