/*
 * Drives the PC-side folder list and the share tab of a running TelroRo window against a throwaway
 * folder that MakeFolder builds and each test deletes after Ui.Run returns. Each test opens an App
 * on its own UI thread, points a current-folder field of the form at the temp folder, and calls
 * the form's private handlers by reflection as the controls would. Any dialog a handler raises is
 * answered by a Ui.Answer timer, which has to be started before that handler is called. Assertions
 * read item texts, the form's fields and the files on disk. The share and root tests also close
 * and restart the window to see what was kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Robotics.Tests.TelroRo
{
    /// <summary>Local folders and the share list (tab 0 left side, tab 1).</summary>
    public class LocalTests
    {
        /// <summary>
        /// Builds a fresh temp folder holding sub\a.nc and b.nc. b.nc is written as "G00
        /// X0\r\nM30\r\n", which is 6 + 2 + 3 + 2 = 13 characters, the size the share test expects
        /// in its row.
        /// </summary>
        static string MakeFolder()
        {
            string dir = Ui.NewTempDir();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "sub", "a.nc"), "G01 X1\r\n");
            File.WriteAllText(Path.Combine(dir, "b.nc"), "G00 X0\r\nM30\r\n");
            return dir;
        }

        /// <summary>
        /// The trailing backslash matters because the assertions compare m_strCurDir with it.
        /// RefreshLocal is called with a null sender, as a refresh would be, so the view lists the
        /// folder just set.
        /// </summary>
        static void Open(App app, string dir)
        {
            Ui.Set(app.Form, "m_strCurDir", dir + "\\");
            Ui.Call(app.Form, "RefreshLocal", null, EventArgs.Empty);
        }

        [Fact]
        public void BrowseLocalFoldersWithEnterDoubleClickAndParent()
        {
            string dir = MakeFolder();
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    ListView list = app.Control<ListView>("listView1");
                    Open(app, dir);
                    // The expected order puts ".." first, then the folder, then the file.
                    Assert.Equal(new[] { "..", "sub", "b.nc" }, Ui.Texts(list));

                    Ui.Select(list, "sub");
                    // Enter on a selected folder goes into it, so m_strCurDir gains "sub\" and the
                    // list shows only ".." and a.nc.
                    Ui.Call(app.Form, "listView1_KeyDown", list, new KeyEventArgs(Keys.Return));
                    Assert.Equal(dir + "\\sub\\", Ui.Get<string>(app.Form, "m_strCurDir"));
                    Assert.Equal(new[] { "..", "a.nc" }, Ui.Texts(list));

                    Ui.Select(list, "..");
                    // A double-click on ".." goes back up, removing the last folder from
                    // m_strCurDir and relisting the top folder.
                    Ui.Call(app.Form, "listView1_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    Assert.Equal(dir + "\\", Ui.Get<string>(app.Form, "m_strCurDir"));
                    Assert.Equal(new[] { "..", "sub", "b.nc" }, Ui.Texts(list));

                    // A file is not a folder to go into.
                    Ui.Select(list, "b.nc");
                    Ui.Call(app.Form, "listView1_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    Assert.Equal(dir + "\\", Ui.Get<string>(app.Form, "m_strCurDir"));
                }
            });
            // Cleanup runs only when Ui.Run returned without throwing, after the App has been
            // disposed.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void RenameAndDeleteLocalFilesAndFoldersWithTheirRefusals()
        {
            string dir = MakeFolder();
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    ListView list = app.Control<ListView>("listView1");
                    Open(app, dir);
                    List<string> messages = new List<string>();
                    // Selects one item, then starts two answer timers before the handler runs. One
                    // types the new name into FormRename's textBoxName and clicks OK. The other
                    // clicks OK on any message box and records its text in messages, so refusals
                    // can be counted later.
                    Action<string, string> rename = (from, to) =>
                    {
                        Ui.Select(list, from);
                        using (Ui.Answer("FormRename", f => { Ui.Get<TextBox>(f, "textBoxName").Text = to; Ui.Click(f, "OK"); }))
                        using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "OK"), messages))
                            Ui.Handler(app.Form, "buttonRenameLocal_Click");
                    };

                    // A file and a folder are both renamed in place. An empty messages list
                    // afterwards means neither rename raised a message box.
                    rename("b.nc", "c.nc");
                    rename("sub", "sub2");
                    Assert.True(File.Exists(Path.Combine(dir, "c.nc")));
                    Assert.True(File.Exists(Path.Combine(dir, "sub2", "a.nc")));
                    Assert.Equal(new[] { "..", "sub2", "c.nc" }, Ui.Texts(list));
                    Assert.Empty(messages);

                    // Names already taken, by a folder or a file, are refused.
                    rename("c.nc", "sub2");
                    rename("sub2", "c.nc");
                    // The messages arrive in call order: renaming the file to the folder's name
                    // gives the folder message, and renaming the folder to the file's name gives
                    // the file message.
                    Assert.Equal(new[] { "A folder with this name already exists.", "A file with this name already exists." }, messages);
                    // The refused rename leaves c.nc under its own name.
                    Assert.True(File.Exists(Path.Combine(dir, "c.nc")));

                    // A file being fed to a machine is not deleted; others are, after a yes.
                    File.WriteAllText(Path.Combine(dir, "d.nc"), "M30\r\n");
                    // d.nc is created after the last listing, so the view is refreshed before it
                    // can be selected.
                    Ui.Call(app.Form, "RefreshLocal", null, EventArgs.Empty);
                    // Adding d.nc's full path to the form's m_listDNCFiles marks it as being fed
                    // to a machine, which the delete handler checks per file.
                    Ui.Get<List<string>>(app.Form, "m_listDNCFiles").Add(dir + "\\d.nc");
                    // Both files go through one delete, so one confirmation covers a deletable
                    // file and a refused one.
                    Ui.Select(list, "c.nc", "d.nc");
                    messages.Clear();
                    // Click tries "Yes" first and falls back to "OK". That lets one timer answer
                    // both the confirmation and the refusal box, and messages keeps their texts in
                    // the order they appeared.
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "Yes", "OK"), messages))
                        Ui.Handler(app.Form, "buttonDeleteLocal_Click");
                    Assert.Equal(new[] { "Delete the selected items?", "This file is being fed to a machine (DNC) and cannot be deleted." }, messages);
                    Assert.False(File.Exists(Path.Combine(dir, "c.nc")));
                    Assert.True(File.Exists(Path.Combine(dir, "d.nc")));
                    // Only the deleted file leaves the list; the refused one stays next to sub2.
                    Assert.Equal(new[] { "..", "sub2", "d.nc" }, Ui.Texts(list));
                }
            });
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ShareBrowseUnshareAndTheListSurvivesARestart()
        {
            string dir = MakeFolder();
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    // Tab 1 holds two lists: listViewLocalShare browses local folders, and
                    // listViewRemoteShare shows what has been shared.
                    ListView local = app.Control<ListView>("listViewLocalShare");
                    ListView shared = app.Control<ListView>("listViewRemoteShare");
                    app.Control<TabControl>("tabControl1").SelectedIndex = 1;
                    // The share browser keeps its own current folder in m_strCurLocalShareDir,
                    // separate from m_strCurDir on tab 0.
                    Ui.Set(app.Form, "m_strCurLocalShareDir", dir + "\\");
                    Ui.Call(app.Form, "UpdateLocalListView", local, dir + "\\");

                    Ui.Select(local, "sub");
                    Ui.Call(app.Form, "listViewLocalShare_MouseDoubleClick", local, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    Assert.Equal(new[] { "..", "a.nc" }, Ui.Texts(local));
                    // The parent button leaves sub, and textBoxLocalShare then shows the top
                    // folder with its trailing backslash.
                    Ui.Handler(app.Form, "buttonLocalShareParent_Click");
                    Assert.Equal(dir + "\\", app.Control<TextBox>("textBoxLocalShare").Text);

                    Ui.Select(local, "sub", "b.nc");
                    Ui.Handler(app.Form, "buttonShare_Click");
                    Assert.Equal(new[] { "sub", "b.nc" }, Ui.Texts(shared));
                    // In a shared row the fourth column holds the full path and the second holds
                    // the size. For b.nc that is 13, the length MakeFolder wrote.
                    Assert.Equal(dir + "\\b.nc", shared.Items[1].SubItems[3].Text);
                    Assert.Equal("13", shared.Items[1].SubItems[1].Text);

                    // Sharing the same names again adds nothing.
                    Ui.Select(local, "sub", "b.nc");
                    Ui.Handler(app.Form, "buttonShare_Click");
                    // SharedList.lst still has two lines after sharing the same two names again,
                    // one per shared item.
                    Assert.Equal(2, File.ReadAllLines(Path.Combine(App.StartupPath, "SharedList.lst")).Length);

                    // Close and Start build a new FormMain, so control references are fetched
                    // again and the shared list is what was read back from SharedList.lst.
                    app.Close();
                    app.Start();
                    shared = app.Control<ListView>("listViewRemoteShare");
                    app.Control<TabControl>("tabControl1").SelectedIndex = 1;
                    Assert.Equal(new[] { "sub", "b.nc" }, Ui.Texts(shared));

                    Ui.Select(shared, "b.nc");
                    Ui.Handler(app.Form, "buttonUnshare_Click");
                    Assert.Equal(new[] { "sub" }, Ui.Texts(shared));
                    // Unsharing rewrites the file as well, leaving one line.
                    Assert.Single(File.ReadAllLines(Path.Combine(App.StartupPath, "SharedList.lst")));

                    // Up from a top folder reaches the root ("/" under Mono), and a folder is entered from there.
                    string root = Path.GetPathRoot(dir), top = dir.Substring(root.Length).Split('/', '\\')[0];
                    Ui.Set(app.Form, "m_strCurLocalShareDir", root + top + "\\");
                    Ui.Handler(app.Form, "buttonLocalShareParent_Click");
                    // From one level below the root, the parent button lands on the root itself,
                    // shown with no separator added.
                    Assert.Equal(root, app.Control<TextBox>("textBoxLocalShare").Text);
                    local = app.Control<ListView>("listViewLocalShare");
                    // Up from the root lists the drives, and the root's drive is entered again.
                    Ui.Handler(app.Form, "buttonLocalShareParent_Click");
                    // In the drive list the root's own text is an item, and double-clicking it
                    // sets the share folder back to that root.
                    Ui.Select(local, root);
                    Ui.Call(app.Form, "listViewLocalShare_MouseDoubleClick", local, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    Assert.Equal(root, Ui.Get<string>(app.Form, "m_strCurLocalShareDir"));
                    Ui.Select(local, top);
                    Ui.Call(app.Form, "listViewLocalShare_MouseDoubleClick", local, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                    // Entering a folder from the root adds the folder name and one backslash to
                    // the root.
                    Assert.Equal(root + top + "\\", Ui.Get<string>(app.Form, "m_strCurLocalShareDir"));
                }
            });
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ChooseTheSharedRootKeepsItInSettings()
        {
            string dir = Ui.NewTempDir();
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    // SelectedPath is set before the click, and the "DialogForm" answer clicks OK,
                    // so the browse handler reads the path as if the user had picked it.
                    Ui.Get<FolderBrowserDialog>(app.Form, "folderBrowserDialog1").SelectedPath = dir;
                    using (Ui.Answer("DialogForm", f => Ui.Click(f, "OK")))
                        Ui.Handler(app.Form, "buttonBrowse_Click");
                    Assert.Equal(dir, app.Control<TextBox>("textBoxSharedRoot").Text);
                    Assert.Equal(dir, Ui.Get<string>(app.Form, "m_strSharedRoot"));

                    app.Close();
                    app.Start();
                    // After a restart the root comes back from the settings. The share browser
                    // also starts there, with a trailing backslash added.
                    Assert.Equal(dir, app.Control<TextBox>("textBoxSharedRoot").Text);
                    Assert.Equal(dir + "\\", app.Control<TextBox>("textBoxLocalShare").Text);
                }
            });
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EditOpensTheSelectedFileInTheTextEditor()
        {
            string dir = MakeFolder();
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    Open(app, dir);
                    Ui.Select(app.Control<ListView>("listView1"), "b.nc");
                    string path = null, text = null;
                    // The full type name picks the editor's FormMain rather than TelroRo's
                    // FormMain. untilClosed answers it on every tick until it has closed, and the
                    // path and text are captured before the close.
                    using (Ui.Answer("HugeTextEditor.FormMain", editor =>
                    {
                        path = Ui.Get<string>(editor, "m_strCurFilePath");
                        text = Ui.Get<RichTextBox>(editor, "richTextBoxEditor").Text;
                        editor.Close();
                    }, null, true))
                        Ui.Handler(app.Form, "buttonEdit_Click");
                    Assert.Equal(dir + "\\b.nc", path);
                    Assert.StartsWith("G00 X0", text);
                    // Once the editor has closed, the form's frmEditor reference is empty again.
                    Assert.Null(Ui.Get<object>(app.Form, "frmEditor"));
                }
            });
            Directory.Delete(dir, true);
        }
    }
}
