/*
 * Tests the settings tab of a running window: IP profiles backed up to IPInfos.xml, the adapter
 * choice with Reconnect, and the font and language Apply. Profile fills the four address fields
 * and presses the backup button, and Profiles reads the saved profiles back from the form's
 * m_listNetInfo as IP strings. Tests close and restart the window to check what was written is
 * read back. App.Dispose restores the settings and startup files afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Robotics.Tests.TelroRo
{
    /// <summary>The settings tab: IP profiles, the adapter, language and font.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// The mask and gateway are always the same, so the profiles differ only in the IP and the
        /// DHCP flag.
        /// </summary>
        static void Profile(App app, string ip, bool dhcp = false)
        {
            app.Control<CheckBox>("checkBoxDHCP").Checked = dhcp;
            app.Control<TextBox>("textBoxIP").Text = ip;
            app.Control<TextBox>("textBoxMask").Text = "255.255.255.0";
            app.Control<TextBox>("textBoxGateway").Text = "10.0.0.1";
            Ui.Handler(app.Form, "buttonBackupIP_Click");
        }

        static List<string> Profiles(App app)
        {
            List<string> ips = new List<string>();
            foreach (global::TelroRo.NET_ADAPTORS item in Ui.Get<List<global::TelroRo.NET_ADAPTORS>>(app.Form, "m_listNetInfo"))
                ips.Add(item.strIP);
            return ips;
        }

        [Fact]
        public void BackUpSwitchAndDeleteIPProfilesKeptInIPInfos()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    Button switchButton = app.Control<Button>("buttonSwitchConfig");
                    // With no saved profile there is nothing to switch to, and the button starts
                    // disabled.
                    Assert.False(switchButton.Enabled);
                    Profile(app, "10.0.0.5");
                    Profile(app, "10.0.0.6");
                    Profile(app, "10.0.0.6");
                    Assert.Equal(new[] { "10.0.0.6", "10.0.0.5" }, Profiles(app));
                    // The button text gives the shown profile's position and the number of
                    // profiles.
                    Assert.Equal("Switch(1/2)", switchButton.Text);
                    Assert.Contains("<IP>10.0.0.5</IP>", File.ReadAllText(Path.Combine(App.StartupPath, "IPInfos.xml")));

                    // Switch moves to the next profile and loads its IP into textBoxIP, here going
                    // from 1/2 to 2/2 with 10.0.0.5.
                    Ui.Handler(app.Form, "buttonSwitchConfig_Click");
                    Assert.Equal("10.0.0.5", app.Control<TextBox>("textBoxIP").Text);
                    Assert.Equal("Switch(2/2)", switchButton.Text);

                    Ui.Handler(app.Form, "buttonDeleteLocalIP_Click");
                    Assert.Equal(new[] { "10.0.0.6" }, Profiles(app));
                    Assert.Equal("10.0.0.6", app.Control<TextBox>("textBoxIP").Text);

                    // A DHCP profile stores no address of its own.
                    Profile(app, "10.0.0.7", true);
                    Assert.Equal(new[] { "0.0.0.0", "10.0.0.6" }, Profiles(app));

                    app.Close();
                    app.Start();
                    Assert.Equal(new[] { "0.0.0.0", "10.0.0.6" }, Profiles(app));
                    // The DHCP flag itself is read back from IPInfos.xml after the restart.
                    Assert.True(Ui.Get<List<global::TelroRo.NET_ADAPTORS>>(app.Form, "m_listNetInfo")[0].bDHCPEnabled);
                    Assert.Equal("Switch(1/2)", app.Control<Button>("buttonSwitchConfig").Text);

                    // At most ten profiles, the newest first.
                    for (int i = 10; i < 20; i++)
                        Profile(app, "10.0.1." + i);
                    Assert.Equal(10, Profiles(app).Count);
                    Assert.Equal("10.0.1.19", Profiles(app)[0]);
                    Assert.DoesNotContain("10.0.0.6", Profiles(app));
                }
            });
        }

        [Fact]
        public void AdapterFieldsFollowTheChoiceAndApplyOnlyReachesTheStandIn()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    ComboBox adaptors = app.Control<ComboBox>("comboBoxAdaptors");
                    List<global::TelroRo.NET_ADAPTORS> list = Ui.Get<List<global::TelroRo.NET_ADAPTORS>>(app.Form, "m_listNetAdaptors");
                    List<uint> index = Ui.Get<List<uint>>(app.Form, "m_listNetAdaptorsIndex");
                    // The combo's index is taken to match the index in m_listNetAdaptors. Choosing
                    // the loopback fills its IP and mask and saves the index in the settings.
                    int lo = list.FindIndex(a => a.strIP == "127.0.0.1");
                    adaptors.SelectedIndex = lo;
                    Assert.Equal("127.0.0.1", app.Control<TextBox>("textBoxIP").Text);
                    Assert.Equal("255.0.0.0", app.Control<TextBox>("textBoxMask").Text);
                    Assert.Equal(lo, (int)App.Settings["m_nSelectedNetAdaptorIndex"]);

                    // FormMain's static m_listNetConfigRequests records the network changes the
                    // form asks for. It is cleared so only this test's requests are compared.
                    List<string> requests = Ui.Get<List<string>>(typeof(global::TelroRo.FormMain), "m_listNetConfigRequests");
                    requests.Clear();
                    app.Control<TextBox>("textBoxIP").Text = "10.9.9.9";
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "OK")))
                        Ui.Handler(app.Form, "buttonReconnect_Click");
                    app.Control<CheckBox>("checkBoxDHCP").Checked = true;
                    // Checking DHCP disables the IP field, so the second Reconnect sends no
                    // address.
                    Assert.False(app.Control<TextBox>("textBoxIP").Enabled);
                    using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "OK")))
                        Ui.Handler(app.Form, "buttonReconnect_Click");

                    // Each request names the adapter by its value in m_listNetAdaptorsIndex, not
                    // by the combo index. The first carries the typed IP and the loopback mask;
                    // the second, with DHCP checked, only starts DHCP.
                    Assert.Equal(new[] { "SetNetConfig " + index[lo] + " 10.9.9.9 255.0.0.0   ", "StartDHCP " + index[lo] }, requests);
                    // The machine keeps its address: the fields and the restarted server show it.
                    Assert.Equal("127.0.0.1", app.Control<TextBox>("textBoxIP").Text);
                    Assert.Equal("127.0.0.1", Ui.Get<string>(app.Form, "m_thisIP"));
                    // The server is restarted on its own thread, so its running flag is waited
                    // for.
                    Assert.True(Ui.WaitFor(() => Ui.Get<bool>(app.Form, "m_bThreadRunning")));
                }
            });
        }

        [Fact]
        public void FontPreviewApplyAndKeepInSettings()
        {
            Ui.Run(() =>
            {
                using (App app = new App())
                {
                    ComboBox names = app.Control<ComboBox>("comboBoxFontName");
                    ComboBox sizes = app.Control<ComboBox>("comboBoxFontSize");
                    names.SelectedIndex = names.Items.IndexOf("DejaVu Serif");
                    sizes.SelectedIndex = sizes.Items.IndexOf("12");
                    // The preview label takes the chosen font and size before anything is applied.
                    Font preview = app.Control<Label>("labelPreviewFont").Font;
                    Assert.Equal("DejaVu Serif", preview.Name);
                    Assert.Equal(12f, preview.Size);

                    // Apply stores the font name and an integer size in the settings. In this run
                    // buttonEdit takes size 12 and textBoxCNCMsg ends at 16.
                    Ui.Handler(app.Form, "buttonLangApply_Click");
                    Assert.Equal("DejaVu Serif", App.Settings["FontName"]);
                    Assert.Equal(12, App.Settings["FontSize"]);
                    Assert.Equal(12f, app.Control<Button>("buttonEdit").Font.Size);
                    Assert.Equal(16f, app.Control<TextBox>("textBoxCNCMsg").Font.Size);
                    // Apply also sets the texts of the chosen language, so tab 1 reads "Share" in
                    // English.
                    Assert.Equal("Share", app.Control<TabControl>("tabControl1").TabPages[1].Text);
                    // The index is rewritten in both language lists, which keep their entries.
                    foreach (string list in new[] { "Language", "TextEditLanguage" })
                        Assert.Equal(new[] { "0", "English=English.xml" }, File.ReadAllLines(Path.Combine(App.StartupPath, list, "Languages.txt")));

                    app.Close();
                    app.Start();
                    Assert.Equal("DejaVu Serif", app.Control<ComboBox>("comboBoxFontName").Text);
                    // After a restart the saved font is applied at start, and English is shown as
                    // the language.
                    Assert.Equal(12f, app.Control<Button>("buttonEdit").Font.Size);
                    Assert.Equal("English", app.Control<ComboBox>("comboBoxLanguage").Text);
                }
            });
        }
    }
}
