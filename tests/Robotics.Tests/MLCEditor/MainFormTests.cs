/*
 * Runs the whole editor through Ui.Run and checks what a user sees and changes in its main window:
 * menus and toolbars, a new project, cursor and selection, zoom and comment views, window layout,
 * option dialogs and About. Most tests first call Ui.NewProject, then act through menu items,
 * toolbar buttons, keys and mouse calls on the ladder window. They read the results from form.LDB,
 * MainData and the controls. Render paints the ladder into a bitmap with Ladder.Draw, and Pixels
 * turns that bitmap into a string so two drawings can be compared. The options test saves the
 * static MainData values it changes and restores them in a finally block.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MLCEditor;
using Xunit;
using MLCSettings = MLCEditor.Properties.Settings;

namespace Robotics.Tests.MLCEditor
{
    /// <summary>
    /// The editor's jobs through its main window: start, new project, cursor and selection,
    /// zoom and views, window layout, title and options, About.
    /// </summary>
    public class MainFormTests
    {
        [Fact]
        public void StartShowsTheWindowAndExitSavesTheSettings()
        {
            Ui.Run(form =>
            {
                // Ten top-level menus, in order, with their mnemonic ampersands.
                Assert.Equal(new[] { "&File", "&Edit", "&View", "&Search", "&Compile", "Co&mment", "C&ommunication", "&Tools", "&Window", "&Help" },
                             form.PLCMainMenu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                Assert.True(form.CommonBar.Visible && form.PLCToolBar.Visible && form.LadToolBar.Visible && form.MainStatusStrip.Visible);
                Assert.Equal(8, form.imgList.Images.Count);
                Assert.Equal("MLC Editor", form.Text);

                // The window is made normal and given a width so that Close stores 1001 and zoom
                // step 4 in the user settings. Reload then reads the stored values back rather
                // than the ones held in memory.
                form.WindowState = FormWindowState.Normal;
                form.Width = 1001;
                MainData.SizeStyle = 4;
                form.Close();
                MLCSettings.Default.Reload();
                Assert.Equal(1001, MLCSettings.Default.Width);
                Assert.Equal((ushort)4, MLCSettings.Default.ZoomSize);
            });
        }

        [Fact]
        public void BeforeAnyProjectTheProjectButtonsAreOff()
        {
            Ui.Run(form =>
            {
                // Clicked with no ladder to take the instruction, LD ended the program.
                Assert.False(form.tsbLD.Enabled || form.BnSave.Enabled || form.BnOnline.Enabled || form.BnFindNext.Enabled);
                // Only New and Open are enabled when no project is open.
                Assert.True(form.BnNew.Enabled && form.BnOpen.Enabled);
            });
        }

        [Fact]
        public void SearchBoxIsShownOnTheToolbarAtItsWidth()
        {
            Ui.Run(form =>
            {
                TextBox box = form.tbSearchText.TextBox;
                Assert.True(box.Visible && box.IsHandleCreated);
                // The toolbar host and its inner TextBox have the same size and the same bounds.
                Assert.Equal(new Size(100, 25), form.tbSearchText.Size);
                Assert.Equal(form.tbSearchText.Bounds, box.Bounds);
            });
        }

        [Fact]
        public void NewProjectOpensAnEmptyLadderAndTheProjectTree()
        {
            Ui.Run(form =>
            {
                // NewProject returns the path it gave the new project. The tree root shows that
                // path and MainData keeps it as OpenFilePath.
                string path = Ui.NewProject(form);

                Assert.NotNull(form.LDB);
                Assert.True(form.LdForm.Visible);
                Assert.Same(form, form.LdForm.MdiParent);
                Assert.Equal(path, MainData.OpenFilePath);
                Assert.True(form.tabControl1.Visible);
                TreeNode root = form.treeView1.Nodes[0];
                Assert.Contains(path, root.Text);
                Assert.Equal(new[] { "Title", "Ladder", "Subroutine", "Interrupt", "Comment", "RowComment" },
                             root.Nodes.Cast<TreeNode>().Select(n => n.Name).ToArray());
                // A new ladder is all zero bytes with no used row.
                Assert.All(form.LDB.LdData.LdMem, b => Assert.Equal(0, b));
                Assert.Equal(0u, form.LDB.LadLineEnd);
                Assert.True(form.MmSave.Enabled && form.tsbLD.Enabled);
                Assert.Equal("NC300A-MI-A", form.tslMachineItem.Text);
            });
        }

        [Fact]
        public void CursorMovesByKeysAndMouseAndSelectsByDraggingAndSelectAll()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                LadderForm lad = form.LdForm;
                Ladder ld = form.LDB;

                // Each Down moves one row and each Right one cell of 5 columns, so this ends at
                // row 2, column 15. The screen cell is 15 / 5 + 1 = 4, as the status bar shows.
                Ui.Key(lad, Keys.Down);
                Ui.Key(lad, Keys.Down);
                Ui.Key(lad, Keys.Right);
                Ui.Key(lad, Keys.Right);
                Ui.Key(lad, Keys.Right);
                Assert.Equal(2, ld.mem_x);
                Assert.Equal(15, ld.mem_y);
                Assert.Equal(new Point(4 * ld.whorzlen, 2 * ld.wvertlen), new Point(ld.cu_x, ld.cu_y));
                Assert.Equal("Row 2 : 4", form.tslCursorItem.Text);

                // Insert switches from overwrite to insert mode, and the mode label follows.
                Ui.Key(lad, Keys.Insert);
                Assert.True(MainData.InsertMode);
                Assert.Equal("Insert", form.tslModeItem.Text);

                // Click on line 4, third cell; then drag from line 3 back to line 1.
                Ui.Mouse(lad, "OnMouseDown", ld.whorzlen * 3 + 5, ld.wvertlen * 4 + 5);
                Ui.Mouse(lad, "OnMouseUp", ld.whorzlen * 3 + 5, ld.wvertlen * 4 + 5);
                Assert.Equal(new Point(4, 10), new Point(ld.mem_x, ld.mem_y));
                Assert.False(ld.bBlocking);
                Ui.Mouse(lad, "OnMouseDown", ld.whorzlen * 3 + 5, ld.wvertlen * 3 + 5);
                Ui.Mouse(lad, "OnMouseMove", ld.whorzlen * 2 + 5, ld.wvertlen * 2 + 5);
                // The drag starts at column 10, which grows to 15 to take the whole cell, and ends
                // at screen cell 1, column 0. The earlier point becomes ptBlkBeg.
                Ui.Mouse(lad, "OnMouseUp", ld.whorzlen + 5, ld.wvertlen + 5);
                Assert.True(ld.bBlocking);
                Assert.Equal(new Point(1, 0), ld.ptBlkBeg);
                Assert.Equal(new Point(3, 15), ld.ptBlkEnd);

                // Page Down moves the cursor by one window of rows, 1 + ClientSize.Height /
                // wvertlen, clears the block and scrolls down.
                Ui.Key(lad, Keys.Next);
                Assert.False(ld.bBlocking);
                Assert.Equal(1 + lad.ClientSize.Height / ld.wvertlen, ld.mem_x);
                Assert.True(lad.AutoScrollPosition.Y < 0);
                ld.mem_x = 2;
                // A comment on row 2 makes it the last used row, so Select all ends at (2, 50).
                ld.LadderEdit.input_SegmentComment(ref ld.mem_x, ref ld.mem_y, ref ld.cu_x, ref ld.cu_y, "Main program");
                form.MmSelAll.PerformClick();
                Assert.True(ld.bBlocking);
                Assert.Equal(new Point(0, 0), ld.ptBlkBeg);
                Assert.Equal(new Point(2, 50), ld.ptBlkEnd);
            });
        }

        [Fact]
        public void ZoomCommandsAndCommentAndSymbolViewsChangeTheLadder()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                Ladder ld = form.LDB;
                // Each zoom step adds 15 to whorzlen. 100% is step 2 (60), zoom in gives 75, two
                // zoom outs give 45 and 200% gives 120. Match size picks step 2 again for a 700 by
                // 400 window.
                form.Size100.PerformClick();
                Assert.Equal(60, ld.whorzlen);
                form.MmZoomIn.PerformClick();
                Assert.Equal(75, ld.whorzlen);
                form.BnZoomOut.PerformClick();
                form.BnZoomOut.PerformClick();
                Assert.Equal(45, ld.whorzlen);
                form.Size200.PerformClick();
                Assert.Equal(120, ld.whorzlen);
                Assert.True(form.Size200.Checked);
                form.LdForm.ClientSize = new Size(700, 400);
                form.MmMatchSize.PerformClick();
                Assert.Equal(60, ld.whorzlen);

                // A contact X0 whose symbol is START.
                ld.LdData.LdMem[1] = 0x12;
                ld.LdData.LdMem[2] = 0x09;
                // The symbol and the comment are stored against the device name, not against the
                // cell.
                ld.Comment.SetUserDefineName("X0", "START");
                ld.Comment.SetDeviceComment("X0", "Start button");
                Bitmap plain = Render(form);
                int height = ld.getTokenHeight();
                // Showing device comments makes each element taller and changes the picture.
                // Toggling it off restores both the height and the pixels exactly.
                form.BnCmtType.PerformClick();
                Assert.True(MainData.bShowDevComFlag);
                Assert.True(ld.getTokenHeight() > height);
                Assert.NotEqual(Pixels(plain), Pixels(Render(form)));
                form.BnCmtType.PerformClick();
                Assert.Equal(height, ld.getTokenHeight());
                Assert.Equal(Pixels(plain), Pixels(Render(form)));
                // Symbol display draws the symbol in place of the device, so the picture changes.
                form.BnSymDisp.PerformClick();
                Assert.True(MainData.bShowUserDefDevFlag);
                Assert.NotEqual(Pixels(plain), Pixels(Render(form)));
                form.BnSymDisp.PerformClick();
                Assert.False(MainData.bShowUserDefDevFlag);
            });
        }

        [Fact]
        public void ShownSymbolsKeepTheDigitsOfABitGroup()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                Ladder ld = form.LDB;
                // Both rows put X0 into a bit group, K4X0 and K2X0, so both show the same symbol.
                foreach (string line in new[] { "LD X1", "MOV K4X0 D6", "LD X1", "MOV K2X0 D6" })
                    Assert.True(ld.InstructionCommandInput(line));
                ld.Comment.SetUserDefineName("X0", "StartBtn");
                form.BnSymDisp.PerformClick();
                // The two rows differ only in K4 and K2, which must stay before the symbol.
                Bitmap bmp = Render(form);
                // Each strip skips the first whorzlen pixels and is one row high, covering rows 0
                // and 1.
                Rectangle row = new Rectangle(ld.whorzlen, 0, bmp.Width - ld.whorzlen, ld.wvertlen);
                Rectangle next = new Rectangle(row.X, ld.wvertlen, row.Width, row.Height);
                Assert.NotEqual(Pixels(bmp.Clone(row, bmp.PixelFormat)), Pixels(bmp.Clone(next, bmp.PixelFormat)));
            });
        }

        private static Bitmap Render(MainForm form)
        {
            // The bitmap has the ladder window's client size, and Draw paints into it as it would
            // paint the window.
            Bitmap bmp = new Bitmap(form.LdForm.ClientSize.Width, form.LdForm.ClientSize.Height);
            using (Graphics g = Graphics.FromImage(bmp))
                form.LDB.Draw(g, form.LdForm);
            return bmp;
        }

        private static string Pixels(Bitmap bmp)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Samples every second pixel in each direction as hex ARGB, so a 700 by 400 bitmap
            // gives 350 * 200 samples. The strings are only compared with each other.
            for (int y = 0; y < bmp.Height; y += 2)
                for (int x = 0; x < bmp.Width; x += 2)
                    sb.Append(bmp.GetPixel(x, y).ToArgb().ToString("X"));
            return sb.ToString();
        }

        [Fact]
        public void ToolbarsStatusBarOutputWindowLayoutAndPinnedPanel()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                // Each of the four menu items toggles one bar, so a single click on each hides all
                // four.
                foreach (ToolStripMenuItem item in new[] { form.MmEditTool, form.MmPLCTool, form.MmLadTool, form.MmStatusBar })
                    item.PerformClick();
                Assert.False(form.CommonBar.Visible || form.PLCToolBar.Visible || form.LadToolBar.Visible || form.MainStatusStrip.Visible);
                form.MmLadTool.PerformClick();
                Assert.True(form.LadToolBar.Visible);

                form.MmOutputWin.PerformClick();
                Assert.True(form.pal_OutputMsg.Visible);
                form.tsbtnCloseCompilePanel.PerformClick();
                Assert.False(form.pal_OutputMsg.Visible);

                MdiClient client = form.Controls.OfType<MdiClient>().Single();
                // Tiling with one child window makes it fill the MDI client. Pump lets the layout
                // finish before the sizes are read.
                form.MmVertTile.PerformClick();
                Ui.Pump(100);
                Assert.Equal(client.ClientSize, form.LdForm.Size);
                form.MmCascade.PerformClick();
                Ui.Pump(100);
                Assert.NotEqual(client.ClientSize, form.LdForm.Size);

                int width = form.tabControl1.Width;
                // The pointer is put at a fixed point near the window's right edge before pinning.
                // With pin on, the tab panel moves to the left and WaitFor polls until it is under
                // half its old width. Pinning again puts it back at the bottom and stops timer1.
                Cursor.Position = form.PointToScreen(new Point(form.ClientSize.Width - 5, form.ClientSize.Height / 2));
                form.pin.PerformClick();
                Assert.Equal(TabAlignment.Left, form.tabControl1.Alignment);
                Assert.True(Ui.WaitFor(() => form.tabControl1.Width < width / 2));
                form.pin.PerformClick();
                Assert.Equal(TabAlignment.Bottom, form.tabControl1.Alignment);
                Assert.False(form.timer1.Enabled);
            });
        }

        [Fact]
        public void ProgramTitleAndOptionsDialogsSetTheirValues()
        {
            Ui.Run(form =>
            {
                Ui.NewProject(form);
                // ProgramTitle and the two option values are static, so they are saved here and
                // restored in finally.
                string title = MainData.ProgramTitle;
                bool prompt = MainData.isPromptCommentEdit;
                uint multi = MainData.CheckMultiOutputInst;
                try
                {
                    Ui.Answer<ProjectTitleDialog>(d =>
                    {
                        Ui.Find<TextBox>(d, "tbTitle").Text = "Conveyor line";
                        d.AcceptButton.PerformClick();
                    });
                    form.MmPrgTitle.PerformClick();
                    Assert.Equal("Conveyor line", MainData.ProgramTitle);
                    // Changing the title marks the project as changed.
                    Assert.True(MainData.DataChangeFg);

                    Ui.Answer<OptionDialog>(d =>
                    {
                        Ui.Find<CheckBox>(d, "chkPromptComment").Checked = true;
                        Ui.Find<CheckBox>(d, "chkMultiOutput").Checked = true;
                        // Zoom index 4 gives whorzlen 30 + 15 * 4 = 90.
                        Ui.Find<ComboBox>(d, "cbZoom").SelectedIndex = 4;
                        d.AcceptButton.PerformClick();
                    });
                    form.optionToolStripMenuItem.PerformClick();
                    Assert.True(MainData.isPromptCommentEdit);
                    Assert.Equal(1u, MainData.CheckMultiOutputInst);
                    Assert.Equal(90, form.LDB.whorzlen);

                    // The ladder is painted in the option colours.
                    MainData.ColorList[0] = Color.FromArgb(255, 10, 20, 30);
                    // ColorList[0] is compared with the pixel two points in from the top right
                    // corner of the client area.
                    Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), Render(form).GetPixel(form.LdForm.ClientSize.Width - 2, 2).ToArgb());
                }
                finally
                {
                    MainData.ProgramTitle = title;
                    MainData.isPromptCommentEdit = prompt;
                    MainData.CheckMultiOutputInst = multi;
                    // The colour is restored from the stored setting, not from the value it had
                    // before the test.
                    MainData.ColorList[0] = MLCSettings.Default.LadderBackgroundColor;
                }
            });
        }

        [Fact]
        public void AboutShowsTitleAndVersion()
        {
            Ui.Run(form =>
            {
                string caption = null, version = null;
                Ui.Answer<AboutBox>(d =>
                {
                    caption = d.Text;
                    // The caption and version label are read inside the answer, before Close.
                    version = Ui.Find<Label>(d, "labelVersion").Text;
                    d.Close();
                });
                form.MmAbout.PerformClick();
                Assert.Equal("About MLC Editor", caption);
                Assert.Equal("Version 1.00.0", version);
            });
        }
    }
}
