using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CncSim;
using TelroRo;
using Xunit;

namespace Robotics.Tests.TelroRo
{
    /// <summary>
    /// A TelroRo window with the controller stand-in on 127.0.0.1:6000 serving a temp folder as
    /// its drives, and a temp folder open in the PC view. The saved CNC folder it starts with and
    /// the statics it touches are put back when disposed.
    /// </summary>
    internal sealed class Bench : IDisposable
    {
        public readonly string CncRoot = Ui.NewTempDir();
        public readonly string LocalDir = Ui.NewTempDir();
        public readonly CncController Cnc;
        public readonly App App;
        public int PcPort;
        readonly object m_savedRemoteDir = App.Settings["m_strDefaultRemoteDir"];

        public Bench(string savedRemoteDir = "")
        {
            Cnc = new CncController(CncRoot);
            GlobalVar.m_CNCIPAddress.Clear();
            App.Settings["m_strDefaultRemoteDir"] = savedRemoteDir;
            App = new App();
            Ui.Set(Form, "m_strCurDir", LocalDir + "\\");
            Ui.Call(Form, "UpdateLocalListView", App.Control<ListView>("listView1"), LocalDir + "\\");
        }

        public FormMain Form { get { return App.Form; } }
        public ListView CncView { get { return App.Control<ListView>("listView2"); } }
        public ListView PcView { get { return App.Control<ListView>("listView1"); } }
        public string Lang(string key) { return CLangGlobal.m_dictLanguage[key]; }

        /// <summary>A path below the controller's CF: drive (B:\).</summary>
        public string Cf(string rel)
        {
            return Path.Combine(CncRoot, "B", rel);
        }

        public string Local(string rel)
        {
            return Path.Combine(LocalDir, rel);
        }

        /// <summary>Double-clicks the CNC view item with this text.</summary>
        public void Open(string text)
        {
            Ui.Select(CncView, text);
            Ui.Call(Form, "listView2_MouseDoubleClick", CncView, null);
        }

        /// <summary>Search CNC, then opens the stand-in and its CF: drive.</summary>
        public void OpenCf()
        {
            GlobalVar.m_CNCIPAddress.Add("127.0.0.1");
            Ui.Handler(Form, "buttonSearchCNC_Click");
            Open("\\127.0.0.1");
            Open("CF:\\");
        }

        public void RefreshPcView()
        {
            Ui.Call(Form, "UpdateLocalListView", PcView, LocalDir + "\\");
        }

        /// <summary>
        /// Points the N: server at the loopback adapter and a free port, as the Settings tab does:
        /// choose the adapter, type the port, Reconnect and confirm.
        /// </summary>
        public void ServeOnLoopback()
        {
            List<NET_ADAPTORS> adaptors = Ui.Get<List<NET_ADAPTORS>>(Form, "m_listNetAdaptors");
            App.Control<ComboBox>("comboBoxAdaptors").SelectedIndex = adaptors.FindIndex(a => a.strIP == "127.0.0.1");
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            PcPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            App.Control<TextBox>("textBoxPort").Text = PcPort.ToString();
            using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "OK")))
                Ui.Handler(Form, "buttonReconnect_Click");
            Assert.Equal("127.0.0.1", Ui.Get<string>(Form, "m_thisIP"));
            // The server thread runs a moment before its listener takes the port.
            Assert.True(Ui.WaitFor(() => IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(e => e.Port == PcPort)));
        }

        public void Dispose()
        {
            App.Dispose();
            Cnc.Dispose();
            GlobalVar.m_CNCIPAddress.Clear();
            GlobalVar.m_bRunning = false;
            GlobalVar.StringEncoding = System.Text.Encoding.Default;
            App.Settings["m_strDefaultRemoteDir"] = m_savedRemoteDir;
            App.Settings.Save();
            foreach (string dir in new[] { CncRoot, LocalDir })
            {
                try { Directory.Delete(dir, true); }
                catch (IOException) { }
            }
        }
    }
}
