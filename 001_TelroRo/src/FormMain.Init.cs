/*
 * Builds the main window's starting state: it restores saved settings, fonts and the network
 * adapter choice, loads the shared-file list from SharedList.lst and fills the local and share
 * views. It then stores the window handle in the registry and starts the share listener thread and
 * two background workers. m_strCurDir drives the local view: IntoLocalDirectory computes the next
 * folder, and UpdateLocalListView or InitialLocalListView lists it. Code on other threads reaches
 * controls only through the RunOnUI helpers, which post the change to the UI thread. GetNetConfig
 * turns a system adapter into a NET_ADAPTORS record for the adapter list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Properties = CNCNetwork.Properties;

namespace TelroRo
{
    public partial class FormMain : Form
    {
        private const int MAX_SOCKET_CONNECTIONS = 10;

        /// <summary>
        /// Shared-file entries kept as raw lines; LoadShareList admits only lines with exactly six
        /// comma-separated fields.
        /// </summary>
        private List<string> m_listShare = new List<string>();
        private List<string> m_listDNCFiles = new List<string>();
        private List<string> m_LangDesc = new List<string>();
        /// <summary>
        /// m_listNetAdaptors and m_listNetAdaptorsIndex are filled in step with comboBoxAdaptors,
        /// so one position means the same adapter in all three.
        /// </summary>
        private List<NET_ADAPTORS> m_listNetInfo = new List<NET_ADAPTORS>();
        private List<NET_ADAPTORS> m_listNetAdaptors = new List<NET_ADAPTORS>();
        private List<uint> m_listNetAdaptorsIndex = new List<uint>();

        private int m_nCurNetInfo = 0;
        private int m_nCurrDNCConnections = 0;
        private int m_nCurrSocketConnections = 0;
        /// <summary>
        /// Number of whole rows listBoxDNC shows, set once in the constructor.
        /// </summary>
        private int m_nlistBoxDNCItems = 0;
        private int m_CurTabPage = 0;

        // Local folder of listView1 and of the share browser, both ending in '\' ("" is the drive
        // list); the CNC folder as "\host\CF:\dir\" ("" is the host list).
        private string m_strCurDir = "";
        private string m_strCurRemoteDir = "";
        private string m_strCurLocalShareDir = "";
        private string m_strDefaultRemoteDir = "";
        private string m_strDefaultLocalDir = "";
        private string m_strRemoteIPPort = "";
        private string m_strSharedRoot = "";
        private string m_thisIP = "";
        private string m_thisPort = "";
        private string m_SelectedHost = "";

        /// <summary>
        /// These flags are read and written across the UI, listener and worker threads; volatile
        /// makes each read see the latest write.
        /// </summary>
        private volatile bool m_bShareListLock = false;
        private volatile bool m_bStopStoreDirectory = false;
        private volatile bool m_bShareFileThreadStop = false;
        private volatile bool m_bThreadRunning = false;
        private volatile bool m_bAccepted = false;
        private volatile bool m_bbackgroundWorkerStatusThread = false;
        private volatile bool m_bbackgroundWorkerStatusStop = true;
        private volatile bool m_Transfering = false;
        private volatile bool m_bInitialOK = false;

        private HugeTextEditor.FormMain frmEditor = null;
        private Socket m_Socket = null;
        /// <summary>
        /// Separate lock objects, so that writing the log never waits on settings access.
        /// </summary>
        private object m_lockSettings = new object();
        private object m_lockLog = new object();
        private ContextMenu m_popupMenu = new ContextMenu();

        public FormMain()
        {
            InitializeComponent();
            LogToFile("Start");

            // The saved profiles come first, because GetLang labels the switch button with their
            // count.
            LoadNetInfo();
            GetLang();

            foreach (FontFamily family in new InstalledFontCollection().Families)
            {
                comboBoxFontName.Items.Add(family.Name);
            }
            foreach (int nSize in new int[] { 8, 9, 10, 11, 12 })
            {
                comboBoxFontSize.Items.Add(nSize.ToString());
            }
            comboBoxFontName.Text = Properties.Settings.Default.FontName;
            comboBoxFontSize.Text = Properties.Settings.Default.FontSize.ToString();
            GlobalParam.font = new Font(Properties.Settings.Default.FontName, Properties.Settings.Default.FontSize);
            SetControlFont(this, GlobalParam.font);
            textBoxCNCMsg.Font = new Font(GlobalParam.font.Name, 16, FontStyle.Bold);

            // Every adapter with an IPv4 address, in the system's order. Selecting one fills the
            // address fields through comboBoxAdaptors_SelectedIndexChanged.
            foreach (NetworkInterface adaptor in NetworkInterface.GetAllNetworkInterfaces())
            {
                NET_ADAPTORS item = GetNetConfig(adaptor);
                if (item.strIP != "")
                {
                    comboBoxAdaptors.Items.Add(item.strName);
                    m_listNetAdaptors.Add(item);
                    m_listNetAdaptorsIndex.Add((uint)adaptor.GetIPProperties().GetIPv4Properties().Index);
                }
            }
            // A saved index past the current adapter count falls back to the first adapter; with
            // no IPv4 adapter at all nothing is selected.
            if (Properties.Settings.Default.m_nSelectedNetAdaptorIndex < comboBoxAdaptors.Items.Count)
            {
                comboBoxAdaptors.SelectedIndex = Properties.Settings.Default.m_nSelectedNetAdaptorIndex;
            }
            else if (comboBoxAdaptors.Items.Count > 0)
            {
                comboBoxAdaptors.SelectedIndex = 0;
            }

            // An empty saved share root means the program's own folder.
            m_strSharedRoot = Properties.Settings.Default.m_strDefaultShareRoot;
            if (m_strSharedRoot == "")
            {
                m_strSharedRoot = Application.StartupPath;
            }
            textBoxSharedRoot.Text = m_strSharedRoot;
            m_strDefaultRemoteDir = Properties.Settings.Default.m_strDefaultRemoteDir;
            // The Documents folder with exactly one trailing backslash, the form every local path
            // in m_strCurDir keeps.
            m_strDefaultLocalDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal).TrimEnd('\\') + "\\";
            m_strCurDir = m_strDefaultLocalDir;

            LoadShareList();
            UpdateRemoteShareListView();
            // Normalised the same way, so "D:\share" and "D:\share\" both become "D:\share\".
            m_strCurLocalShareDir = m_strSharedRoot.TrimEnd('\\') + "\\";
            textBoxLocalShare.Text = m_strCurLocalShareDir;
            UpdateLocalListView(listViewLocalShare, m_strCurLocalShareDir);

            // The guard keeps a zero item height from dividing by zero; for example, a height of
            // 200 and an item height of 16 give 12 rows, with the remainder dropped.
            if (listBoxDNC.ItemHeight > 0)
            {
                m_nlistBoxDNCItems = listBoxDNC.Height / listBoxDNC.ItemHeight;
            }

            // The window handle, for the wake-up message 0x8001 that WndProc answers;
            // FormMain_FormClosing deletes these entries.
            RegistryKey key = Registry.CurrentUser;
            key.CreateSubKey("CNCNetwork");
            key.SetValue("CNCNetworkHandle", Handle.ToString());

            // The address and port are copied from the text boxes after the adapter selection
            // above has run.
            m_thisIP = textBoxIP.Text;
            m_thisPort = textBoxPort.Text;
            Thread shareFileThread = new Thread(new ThreadStart(ShareFileListenThread));
            // The stop flag is cleared before Start, so the new thread does not see a stop request
            // left over from earlier.
            m_bShareFileThreadStop = false;
            shareFileThread.Start();

            m_bbackgroundWorkerStatusThread = true;
            backgroundWorkerStatus.RunWorkerAsync();
            // It has no work of its own; its completion restores the local and CNC views once
            // the window runs.
            backgroundWorker1.RunWorkerAsync();

            // Set as the constructor's last step, after every view, thread and worker has been
            // started.
            m_bInitialOK = true;
        }

        /// <summary>
        /// Reads SharedList.lst, which UpdateRemoteShareListView writes, back into m_listShare.
        /// </summary>
        private void LoadShareList()
        {
            string strPath = Application.StartupPath + "\\SharedList.lst";
            // A missing list is not an error; m_listShare simply stays empty.
            if (!File.Exists(strPath))
            {
                return;
            }
            try
            {
                // ReadAllLines reads the whole file before the loop starts, so a read failure adds
                // no lines at all rather than only some of them.
                foreach (string strLine in File.ReadAllLines(strPath))
                {
                    if (strLine.Split(',').Length == 6)
                    {
                        m_listShare.Add(strLine);
                    }
                }
            }
            catch (Exception ex)
            {
                LogToFile(ex.Message);
            }
        }

        private void LogToFile(string strMsg)
        {
            // Called from the listener and connection threads too, so writes are serialised.
            lock (m_lockLog)
            {
                try
                {
                    // Each line is prefixed with a "yyyy-MM-dd HH:mm:ss" timestamp. A failed write
                    // is swallowed so logging never throws into its caller.
                    File.AppendAllText(Application.StartupPath + "\\TelroRo.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strMsg + Environment.NewLine);
                }
                catch
                {
                }
            }
        }

        #region Invoke-safe control access
        // These run on the UI thread. From a worker thread they are queued without waiting, so a
        // worker never blocks on a UI thread that is itself waiting for the worker to stop.
        private void RunOnUI(MethodInvoker method)
        {
            // Queued calls run later on the UI thread in the order they were posted, so a worker's
            // Clear, Add and EndUpdate sequence keeps its order. The helper returns before the
            // control changes.
            if (InvokeRequired)
            {
                BeginInvoke(method);
            }
            else
            {
                method();
            }
        }

        private void SetLabelText(string strText, Label label)
        {
            RunOnUI(delegate { label.Text = strText; });
        }

        private void ListBoxBeginUpdate(ListBox listBox)
        {
            RunOnUI(delegate { listBox.BeginUpdate(); });
        }

        private void ListBoxEndUpdate(ListBox listBox)
        {
            RunOnUI(delegate { listBox.EndUpdate(); });
        }

        private void ListBoxClear(ListBox listBox)
        {
            RunOnUI(delegate { listBox.Items.Clear(); });
        }

        private void ListBoxAdd(string strItem, ListBox listBox)
        {
            RunOnUI(delegate { listBox.Items.Add(strItem); });
        }

        private void ListBoxSelect(int nIndex, ListBox listBox)
        {
            RunOnUI(delegate
            {
                // The bound is checked when the queued call runs, not when it was posted, so an
                // index past the items present at that moment is ignored.
                if (nIndex < listBox.Items.Count)
                {
                    listBox.SelectedIndex = nIndex;
                }
            });
        }

        private void ListViewClear(ListView listView)
        {
            RunOnUI(delegate { listView.Items.Clear(); });
        }

        /// <summary>
        /// Fills four columns, one more than UpdateLocalListView writes; the fourth holds a path.
        /// </summary>
        private void ListViewAdd4(string strName, string strSize, string strDate, string strPath, int nImage, ListView listView)
        {
            RunOnUI(delegate
            {
                ListViewItem item = listView.Items.Add(strName, nImage);
                item.SubItems.Add(strSize);
                item.SubItems.Add(strDate);
                item.SubItems.Add(strPath);
            });
        }

        private void CNCMsgText(string strMsg)
        {
            RunOnUI(delegate { textBoxCNCMsg.Text = strMsg; });
        }

        private void CNCMsgShow()
        {
            RunOnUI(delegate { textBoxCNCMsg.Visible = true; });
        }

        private void CNCMsgHide()
        {
            RunOnUI(delegate { textBoxCNCMsg.Visible = false; });
        }
        #endregion

        #region Local folders
        /// <summary>
        /// Lists a local folder: ".." first, then folders (image 1) and files (image 2), each sorted
        /// by name, with size and date. Hidden and system entries are left out. An empty path
        /// shows the drive list.
        /// </summary>
        private void UpdateLocalListView(ListView listView, string strDir)
        {
            // "" is the top level above every drive, as IntoLocalDirectory sets it when leaving a
            // drive root.
            if (strDir == "")
            {
                InitialLocalListView(listView);
                return;
            }
            DirectoryInfo[] dirs;
            FileInfo[] files;
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(strDir);
                dirs = dirInfo.GetDirectories();
                files = dirInfo.GetFiles();
            }
            catch (Exception ex)
            {
                // On an unreadable or vanished folder the view keeps its previous contents.
                LogToFile(ex.Message);
                return;
            }
            // Both arrays are sorted by name ignoring case, so folders come out as "a", "B", "c"
            // rather than "B", "a", "c".
            Array.Sort(dirs, delegate(DirectoryInfo a, DirectoryInfo b) { return String.Compare(a.Name, b.Name, true); });
            Array.Sort(files, delegate(FileInfo a, FileInfo b) { return String.Compare(a.Name, b.Name, true); });

            listView.BeginUpdate();
            listView.Items.Clear();
            // ".." is added even at a drive root; IntoLocalDirectory turns it into the drive list
            // there.
            listView.Items.Add("..", 1);
            foreach (DirectoryInfo dir in dirs)
            {
                if ((dir.Attributes & (FileAttributes.Hidden | FileAttributes.System)) == 0)
                {
                    ListViewItem item = listView.Items.Add(dir.Name, 1);
                    item.SubItems.Add("");
                    item.SubItems.Add(dir.LastWriteTime.ToString());
                }
            }
            foreach (FileInfo file in files)
            {
                if ((file.Attributes & (FileAttributes.Hidden | FileAttributes.System)) == 0)
                {
                    ListViewItem item = listView.Items.Add(file.Name, 2);
                    item.SubItems.Add(file.Length.ToString());
                    item.SubItems.Add(file.LastWriteTime.ToString());
                }
            }
            listView.EndUpdate();
        }

        private void InitialLocalListView(ListView listView)
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Drives that are not ready, such as an empty card reader, are left out because
                // reading them would fail.
                if (drive.IsReady)
                {
                    // Image 0 marks a drive; IntoLocalDirectory enters every entry except image 2,
                    // the files.
                    ListViewItem item = listView.Items.Add(drive.Name, 0);
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                }
            }
            listView.EndUpdate();
        }

        /// <summary>
        /// Opens the folder selected in listView1; ".." goes to the parent, and above a drive root
        /// to the drive list.
        /// </summary>
        private void IntoLocalDirectory()
        {
            // Only folders (image 1), ".." and drives (image 0) can be entered; a selected file
            // does nothing.
            if (listView1.SelectedItems.Count > 0 && listView1.SelectedItems[0].ImageIndex != 2)
            {
                string strDir;
                if (listView1.SelectedItems[0].Text == "..")
                {
                    // The parent is the path less its last folder, so it has the form entering builds.
                    DirectoryInfo parent = new DirectoryInfo(m_strCurDir).Parent;
                    // Worked example: "C:\data\nc\" trims to "C:\data\nc"; its last separator is
                    // at index 7, so the parent is "C:\data\". From "C:\data\" the same steps give
                    // "C:\", and at "C:\" Parent is null, so the result is "", the drive list.
                    string strCur = m_strCurDir.TrimEnd('\\', '/');
                    strDir = (parent == null) ? "" : strCur.Substring(0, strCur.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                }
                else
                {
                    // A drive entry's text is already "C:\", so with m_strCurDir "" this gives the
                    // drive root directly.
                    strDir = m_strCurDir + listView1.SelectedItems[0].Text;
                }
                // A drive root keeps its own separator ("C:\", or "/" under Mono).
                if (strDir != "" && !strDir.EndsWith("\\") && !strDir.EndsWith("/"))
                {
                    strDir = strDir + "\\";
                }
                // A folder removed since the listing was drawn leaves m_strCurDir and the view
                // unchanged.
                if (strDir == "" || Directory.Exists(strDir))
                {
                    m_strCurDir = strDir;
                    UpdateLocalListView(listView1, m_strCurDir);
                }
            }
        }

        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            IntoLocalDirectory();
        }

        /// <summary>
        /// A name is usable when it is not empty and has none of the characters Windows forbids
        /// in names. A full path is judged by its last part.
        /// </summary>
        private bool IsVisibleFile(string strName)
        {
            // LastIndexOf returns -1 when there is no backslash, so +1 gives 0 and the whole name
            // is checked. For example, "C:\nc\O1000.nc" is judged as "O1000.nc".
            string strLast = strName.Substring(strName.LastIndexOf('\\') + 1);
            // A name that is blank or only spaces is refused, as is one holding '/', ':', '*',
            // '?', '"', '<', '>', '|' or any other character the platform reports as invalid in a
            // file name.
            return strLast.Trim() != "" && strLast.IndexOfAny(new char[] { '/', ':', '*', '?', '"', '<', '>', '|' }) < 0
                && strLast.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        private bool IsVisibleDirectory(string strName)
        {
            return IsVisibleFile(strName);
        }

        private void SetControlFont(Control control, Font font)
        {
            // Recurses into containers such as panels and tab pages so nested controls get the
            // font too; the control passed in keeps its own font.
            foreach (Control item in control.Controls)
            {
                item.Font = font;
                if (item.HasChildren)
                {
                    SetControlFont(item, font);
                }
            }
        }
        #endregion

        #region Network adapters
        private NET_ADAPTORS GetNetConfig(string strIndex)
        {
            foreach (NetworkInterface adaptor in NetworkInterface.GetAllNetworkInterfaces())
            {
                IPInterfaceProperties props = adaptor.GetIPProperties();
                // The adapter is matched by its IPv4 interface index compared as text, the same
                // index the constructor stores in m_listNetAdaptorsIndex. When no adapter matches,
                // a fresh NET_ADAPTORS is returned.
                if (adaptor.Supports(NetworkInterfaceComponent.IPv4) && props.GetIPv4Properties().Index.ToString() == strIndex)
                {
                    return GetNetConfig(adaptor);
                }
            }
            return new NET_ADAPTORS();
        }

        /// <summary>
        /// Name, MAC, first IPv4 address with its mask, gateway, two DNS servers and the DHCP flag
        /// of one adapter. strIP stays "" for an adapter without IPv4.
        /// </summary>
        private NET_ADAPTORS GetNetConfig(NetworkInterface adaptor)
        {
            NET_ADAPTORS item = new NET_ADAPTORS();
            if (!adaptor.Supports(NetworkInterfaceComponent.IPv4))
            {
                return item;
            }
            IPInterfaceProperties props = adaptor.GetIPProperties();
            item.strName = adaptor.Description;
            item.strMAC = adaptor.GetPhysicalAddress().ToString();
            item.bDHCPEnabled = props.GetIPv4Properties().IsDhcpEnabled;
            // Only the first IPv4 unicast address and its mask are taken; IPv6 addresses are
            // skipped, and so are any further IPv4 addresses.
            foreach (UnicastIPAddressInformation address in props.UnicastAddresses)
            {
                if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    item.strIP = address.Address.ToString();
                    item.strMask = address.IPv4Mask.ToString();
                    break;
                }
            }
            foreach (GatewayIPAddressInformation gateway in props.GatewayAddresses)
            {
                if (gateway.Address.AddressFamily == AddressFamily.InterNetwork)
                {
                    item.strGateway = gateway.Address.ToString();
                    break;
                }
            }
            List<string> listDNS = new List<string>();
            foreach (IPAddress dns in props.DnsAddresses)
            {
                if (dns.AddressFamily == AddressFamily.InterNetwork && !listDNS.Contains(dns.ToString()))
                {
                    listDNS.Add(dns.ToString());
                }
            }
            item.strDN1 = listDNS.Count > 0 ? listDNS[0] : "";
            item.strDN2 = listDNS.Count > 1 ? listDNS[1] : "";
            return item;
        }
        #endregion

        #region Handlers the window labels
        private void buttonRemoteRefresh_Click(object sender, EventArgs e)
        {
            RefreshRemote(sender, e);
        }

        /// <summary>
        /// Adds a typed controller address to the recent list, newest first and at most 5, as the
        /// CNC view does when a host is opened, then refreshes the host list.
        /// </summary>
        private void btnEnterIPAddress_Click(object sender, EventArgs e)
        {
            FormRename form = new FormRename();
            form.Text = CLangGlobal.m_dictLanguage["97"];
            form.SetFileName("");
            if (form.ShowDialog() == DialogResult.OK)
            {
                IPAddress address;
                string ip = form.GetFileName().Trim();
                // Anything that does not parse, or parses as an IPv6 address, is refused with a
                // message, and the host list stays as it was.
                if (!IPAddress.TryParse(ip, out address) || address.AddressFamily != AddressFamily.InterNetwork)
                {
                    MessageBox.Show(CLangGlobal.m_dictLanguage["39"]);
                }
                else
                {
                    // An address already in the list keeps its place rather than moving to the
                    // front. A new one goes first; for example, with five addresses a to e, adding
                    // f gives f,a,b,c,d, and e is dropped.
                    if (!GlobalVar.m_CNCIPAddress.Contains(ip))
                    {
                        GlobalVar.m_CNCIPAddress.Insert(0, ip);
                        if (GlobalVar.m_CNCIPAddress.Count > 5)
                        {
                            GlobalVar.m_CNCIPAddress.RemoveRange(5, GlobalVar.m_CNCIPAddress.Count - 5);
                        }
                    }
                    RefreshRemoteHostListView();
                }
            }
            // The dialog is disposed however it was closed, since ShowDialog does not dispose it.
            form.Dispose();
        }
        #endregion
    }
}
