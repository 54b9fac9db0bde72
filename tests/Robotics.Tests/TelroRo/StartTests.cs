/*
 * Checks how the main window starts and closes. After the start the first tab lists the current
 * folder, and a CNCNetworkHandle registry value exists while the program runs. Cancelling the
 * close question keeps the window and its server. Confirming it through App.Close stops the server
 * thread and the worker, writes IPInfos.xml with the first address in GlobalVar.m_CNCIPAddress,
 * and removes the registry value. Choosing tab 4 shows the About box and returns to tab 0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Robotics.Tests.TelroRo
{
    public class StartTests
    {
        [Fact]
        public void StartListsTheLocalFolderAndClosingAsksThenSavesAndStops()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    TabControl tabs = app.Control<TabControl>("tabControl1");
                    Assert.Equal(0, tabs.SelectedIndex);
                    Assert.Equal("PC - CNC", tabs.TabPages[0].Text);
                    string dir = Ui.Get<string>(app.Form, "m_strCurDir");
                    Assert.True(Directory.Exists(dir));
                    Assert.True(Ui.WaitFor(() => app.Control<ListView>("listView1").Items.Count > 0));
                    List<string> shown = Ui.Texts(app.Control<ListView>("listView1"));
                    Assert.Equal("..", shown[0]);
                    // Only folders without the Hidden attribute are required to appear in the
                    // list.
                    foreach (string sub in Directory.GetDirectories(dir))
                        if ((new DirectoryInfo(sub).Attributes & FileAttributes.Hidden) == 0)
                            Assert.Contains(Path.GetFileName(sub), shown);
                    Assert.NotNull(Registry.CurrentUser.GetValue("CNCNetworkHandle"));

                    // Cancel keeps the window and the server running.
                    List<string> asked = new List<string>();
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "Cancel"), asked))
                        app.Form.Close();
                    // Exactly one question is asked, and Cancel answers it.
                    Assert.Single(asked);
                    Assert.False(app.Form.IsDisposed);
                    Assert.True(Ui.Get<bool>(app.Form, "m_bThreadRunning"));

                    string ipInfos = Path.Combine(App.StartupPath, "IPInfos.xml");
                    // IPInfos.xml is deleted so its contents after the close can only come from
                    // this close.
                    File.Delete(ipInfos);
                    // The loopback address is put first in the static list before closing, and
                    // cleared right after so later tests start with an empty list.
                    Ui.Get<List<string>>(typeof(global::TelroRo.GlobalVar), "m_CNCIPAddress").Insert(0, "127.0.0.1");
                    app.Close();
                    Ui.Get<List<string>>(typeof(global::TelroRo.GlobalVar), "m_CNCIPAddress").Clear();

                    Assert.False(Ui.Get<bool>(app.Form, "m_bThreadRunning"));
                    // The background worker's stop flag is set by the close as well as the server
                    // flag being cleared.
                    Assert.True(Ui.Get<bool>(app.Form, "m_bbackgroundWorkerStatusStop"));
                    Assert.Contains("<IP>127.0.0.1</IP>", File.ReadAllText(ipInfos));
                    Assert.Null(Registry.CurrentUser.GetValue("CNCNetworkHandle"));
                }
            });
        }

        [Fact]
        public void AboutTabShowsTheAboutBoxAndReturnsToTheFirstTab()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    List<string> shown = new List<string>();
                    using (Ui.Answer("FormAbout", about => about.Close(), shown))
                        app.Control<TabControl>("tabControl1").SelectedIndex = 4;
                    Assert.Equal(new[] { "About" }, shown);
                    Assert.Equal(0, app.Control<TabControl>("tabControl1").SelectedIndex);
                }
            });
        }
    }
}
