/*
 * Load fills the local list with the addresses CNCNetLib reports, plus the saved local address,
 * and shows the saved controller address. Search asks CNCNetLib for the broadcast address of the
 * selected local interface and fills the controller list from the broadcast replies. OK checks
 * both fields before writing them to MainData, so nothing is stored unless that check passes.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Chooses the local address and the controller address that online mode, the monitors and
    /// the program transfer connect with (MainData.DefaultLocalIP / DefaultCNCIP). The controller
    /// can be typed or found by a broadcast search, as in FormNetwork.
    /// </summary>
    public partial class CommunicationSettingForm : Form
    {
        public CommunicationSettingForm()
        {
            InitializeComponent();
        }

        private void CommunicationSettingForm_Load(object sender, EventArgs e)
        {
            CNCNetLib.CNCNetClass pNetInfo = new CNCNetLib.CNCNetClass();
            ArrayList liAddr = pNetInfo.GetCurrentIPAddress();
            foreach (string strAddr in liAddr)
            {
                cbLocalIP.Items.Add(strAddr);
            }
            // A saved address that is no longer among the machine's interfaces is still offered,
            // so reopening the form keeps the current setting.
            if (!string.IsNullOrEmpty(MainData.DefaultLocalIP) && !cbLocalIP.Items.Contains(MainData.DefaultLocalIP))
            {
                cbLocalIP.Items.Add(MainData.DefaultLocalIP);
            }
            if (cbLocalIP.Items.Count > 0)
            {
                // FindStringExact gives -1 when nothing matches, including when no address was
                // saved; Math.Max then picks the first entry.
                cbLocalIP.SelectedIndex = Math.Max(0, cbLocalIP.FindStringExact(MainData.DefaultLocalIP ?? ""));
            }
            // The controller box is editable, so the saved text is shown as it is, even when the
            // list is empty.
            cbCNCIP.Text = MainData.DefaultCNCIP ?? "";
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Without a chosen local interface there is no network to search.
            if (cbLocalIP.SelectedItem == null)
            {
                return;
            }
            CNCNetLib.CNCNetClass pNetInfo = new CNCNetLib.CNCNetClass();
            String strMask, strBroad, strGateway;
            Boolean bDhcp;
            // A nonzero result counts as failure. Of the outputs, only the broadcast address is
            // used.
            if (pNetInfo.GetNetConfig(cbLocalIP.SelectedItem.ToString(), out strMask, out strBroad, out strGateway, out bDhcp) != 0)
            {
                MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The broadcast search runs on the UI thread, so the wait cursor shows while it
            // blocks.
            Cursor = Cursors.WaitCursor;
            ArrayList liCNC = pNetInfo.BroadcastGetCNC(cbLocalIP.SelectedItem.ToString(), strBroad);
            Cursor = Cursors.Default;
            cbCNCIP.Items.Clear();
            // Entries are "name\ip"; the list shows the address only.
            foreach (string strCNC in liCNC)
            {
                string[] strData = strCNC.Split('\\');
                // Only the part after the last backslash is kept; an entry without a backslash is
                // added whole.
                cbCNCIP.Items.Add(strData[strData.Length - 1]);
            }
            if (cbCNCIP.Items.Count > 0)
            {
                cbCNCIP.SelectedIndex = 0;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            System.Net.IPAddress ip;
            string strCNC = cbCNCIP.Text.Trim();
            // The controller entry must parse as an IP address, so a host name is refused.
            if (cbLocalIP.SelectedItem == null || !System.Net.IPAddress.TryParse(strCNC, out ip))
            {
                MessageBox.Show(MainData.rmLang.GetString("Input Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MainData.DefaultLocalIP = cbLocalIP.SelectedItem.ToString();
            MainData.DefaultCNCIP = strCNC;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
