/*
 * Lets the user choose a local network address, find CNC controllers by broadcast, and then send
 * the open MLC file to the chosen CNC or fetch one from it into the main form. On load, the last
 * addresses used are read from an XML file beside the executable and preselected. After any
 * transfer that returns 0 or -1, the current choices are written back to that file. Search, upload
 * and download each show a message dialog on a second thread through MsgThreadStart and dismiss it
 * with MsgThreadStop, and the two threads coordinate through the static flags in CMsgGlobal. The
 * dialog closes itself only after a transfer that returns 0.
 */
using System;  
using System.Text;
using System.Threading;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections;

namespace MLCEditor
{
    public class FormNetwork : Form
    {
        private enum UploadType
        {
            Full = 0xFF,
            Compensation = 0x100,
            CompensationAdv = 0x101
        }

        private System.ComponentModel.IContainer components = null;
        private Label lblLocalIP;
        private Label lblCNCIP;
        private ComboBox cbLocalIP;
        private ComboBox cbCNCIP;
        private Button btnSearchCNC;
        private Button btnUpload;
        private Button btnDownload;
        private Button btnCancel;
        private CheckBox chkComment;

        /// <summary>
        /// Settings file kept next to the executable; ReadNetworkInfo and WriteNetworkInfo both use
        /// it.
        /// </summary>
        private String strNetworkInfoFile = Path.Combine(Application.StartupPath, "NetworkInfo.xml");
        private String strLocalAddress = "";
        private String strCNCAddress = "";
        /// <summary>
        /// Passed as the timeout argument of SetConnectInfo before every upload or download
        /// connection.
        /// </summary>
        private int iTimeout = 3000;

        /// <summary>
        /// 生成器
        /// </summary>
        public FormNetwork()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 生成器
        /// </summary>
        /// <param name="Parentform"></param>
        public FormNetwork(MainForm Parentform)
        {
            InitializeComponent();
            this.Tag = Parentform;
        }

        /// <summary>
        /// 表单载入时
        /// </summary>
        private void FormNetwork_Load(object sender, EventArgs e)
        {
            // Must run before the combo boxes are filled, because the selection below depends on
            // strLocalAddress and strCNCAddress.
            ReadNetworkInfo(strNetworkInfoFile);

            //本机IP
            CNCNetLib.CNCNetClass pNetInfo = new CNCNetLib.CNCNetClass();
            ArrayList liAddr = pNetInfo.GetCurrentIPAddress();
            foreach (string strAddr in liAddr)
            {
                cbLocalIP.Items.Add(strAddr);
            }

            //按钮提起
            btnUpload.Enabled = false;
            btnDownload.Enabled = false;

            //选择上一次使用IP
            if (cbLocalIP.Items.Count > 0)
            {
                // FindStringExact returns -1 when the saved text is not among the listed local
                // addresses.
                cbLocalIP.SelectedIndex = cbLocalIP.FindStringExact(strLocalAddress);
                // A saved address that is no longer present falls back to the first one.
                if (cbLocalIP.SelectedIndex < 0)
                {
                    cbLocalIP.SelectedIndex = 0;
                }
                // The saved CNC entry is the full combo text written by WriteNetworkInfo, so the
                // later split on '\\' works on it just as on a searched entry. The transfer
                // buttons are enabled here only if local addresses exist and a CNC entry was
                // saved.
                if (strCNCAddress != "")
                {
                    cbCNCIP.Items.Add(strCNCAddress);
                    cbCNCIP.SelectedIndex = 0;
                    btnUpload.Enabled = true;
                    btnDownload.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 广播搜寻CNC
        /// </summary>
        private void btnSearchCNC_Click(object sender, EventArgs e)
        {
            //CNC IP
            cbCNCIP.SelectedIndex = -1;
            // The previous results are dropped before searching. If GetNetConfig then fails, the
            // list stays empty while the transfer buttons keep their old state.
            cbCNCIP.Items.Clear();

            //获取Local IP
            if (cbLocalIP.Items.Count > 0)
            {
                CNCNetLib.CNCNetClass pNetInfo = new CNCNetLib.CNCNetClass();
                String strLocalMask = "";
                String strLocalBroad = "";
                String strLocalGateway = "";
                Boolean bDhcp = false;
                // GetNetConfig supplies the broadcast address for the selected local address; any
                // nonzero result ends the search silently.
                if (pNetInfo.GetNetConfig(cbLocalIP.SelectedItem.ToString(), out strLocalMask,
                       out strLocalBroad, out strLocalGateway, out bDhcp) != 0) 
                {
                    //获取本机IP失败
                    return;
                }

                //广播搜寻CNC
                MsgThreadStart("Search CNC");
                // The broadcast runs on the UI thread while the message dialog shows on its own
                // thread, so MsgThreadStop must follow even when nothing is found.
                ArrayList liAddr = pNetInfo.BroadcastGetCNC(cbLocalIP.SelectedItem.ToString(), strLocalBroad);
                foreach (string strAddr in liAddr)
                {
                    cbCNCIP.Items.Add(strAddr);
                }
                MsgThreadStop();

                // After a search, the buttons track whether at least one CNC was found, and the
                // first one is preselected.
                if (cbCNCIP.Items.Count > 0)
                {
                    cbCNCIP.SelectedIndex = 0;
                    btnUpload.Enabled = true;
                    btnDownload.Enabled = true;
                }
                else
                {
                    btnUpload.Enabled = false;
                    btnDownload.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Runs on the thread started by MsgThreadStart. ShowDialog blocks until the dialog
        /// returns, and only after that does this method set m_bBreak, which is what MsgThreadStop
        /// waits for.
        /// </summary>
        private static void MsgThread()
        {
            FormMsg dlgMsg = new FormMsg();

            dlgMsg.ShowDialog();

            dlgMsg.Dispose();
            GC.Collect();
            CMsgGlobal.m_bBreak = true;

        }

        /// <summary>
        /// The flags are reset before the thread starts. Otherwise m_bBreak from an earlier run
        /// would make the next MsgThreadStop return at once.
        /// </summary>
        private void MsgThreadStart(String strMsg)
        {
            CMsgGlobal.m_bClose = false;
            CMsgGlobal.m_bBreak = false;
            CMsgGlobal.m_strMsg = strMsg;

            Thread pThreadMsg = new Thread(new ThreadStart(MsgThread));
            pThreadMsg.Start();
        }

        /// <summary>
        /// Raises m_bClose and polls m_bBreak every 100 ms, at most 10 times. It therefore returns
        /// as soon as MsgThread has finished, or after about one second. If m_bBreak is already
        /// true, it returns without waiting.
        /// </summary>
        private static void MsgThreadStop()
        {
            int MaxTime = 10;

            while (CMsgGlobal.m_bBreak != true && MaxTime-- > 0)
            {
                CMsgGlobal.m_bClose = true;
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            String strTempFile = null;
            String strMLCFile = null;
            String strLADFile = null;
            String strLCMFile = null;
            int iErr = 0;
            CNCNetLib.CNCInfoClass pCNCinfo = new CNCNetLib.CNCInfoClass();
            StringBuilder strMessageBuilder = new StringBuilder();

            // Yes saves first and stops if saving fails, No uploads the last saved file without
            // saving, and Cancel stops.
            if (MainData.DataChangeFg)
            {
                //传送之前,是否保存？
                strMessageBuilder.Append(MainData.rmLang.GetString("want to save") +  " " + MainData.GmcName + " ?");
                DialogResult result = MessageBox.Show(strMessageBuilder.ToString(), MainData.rmLang.GetString("Confirm"),
                                                      MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    if (((MainForm)this.Tag).SaveFile() == false)
                        return;
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            //获取CNC IP
            String[] strData = cbCNCIP.SelectedItem.ToString().Split('\\');

            // Get the MLC file name
            strTempFile = MainData.OpenFilePath;
            // The companion files share the open file's path up to its last dot; for example,
            // C:\p\a.GMC gives C:\p\a.LAD and C:\p\a.LCM.
            strTempFile = strTempFile.Substring(0, strTempFile.LastIndexOf('.'));
            strMLCFile = MainData.OpenFilePath;
            strLADFile = strTempFile + ".LAD";
            strLCMFile = strTempFile + ".LCM";

            MsgThreadStart("Uploading...");

            //设置CNC链接参数
            pCNCinfo.SetConnectInfo(cbLocalIP.SelectedItem.ToString(), strData[1], iTimeout);

            //链接CNC
            iErr = pCNCinfo.Connect();
            if (iErr == 0)
            {
                //如果认为必要,则传送MLC图形文件
                if (chkComment.Checked)
                {
                    if (File.Exists(strLADFile) && File.Exists(strLCMFile))
                    {
                        iErr = pCNCinfo.UPLOAD_MLC(strMLCFile, strLADFile, strLCMFile);
                    }
                    else
                    {
                        iErr = pCNCinfo.UPLOAD_MLC(strMLCFile, string.Empty, string.Empty);
                    }
                }
                else
                {
                    iErr = pCNCinfo.UPLOAD_MLC(strMLCFile, string.Empty, string.Empty);
                }
            }
            // Disconnect and Dispose run whether or not Connect succeeded.
            pCNCinfo.Disconnect();
            pCNCinfo.Dispose();

            MsgThreadStop();

            //显示
            if (-1 == iErr)
            {
                cbCNCIP.Items.Clear();
                WriteNetworkInfo(strNetworkInfoFile);
                btnUpload.Enabled = false;
                btnDownload.Enabled = false;
            }
            else if (0 == iErr)
            {
                WriteNetworkInfo(strNetworkInfoFile);
            }
            else
            {
                MessageBox.Show(iErr.ToString());
            }

            //关闭对话框
            if (iErr == 0)
            {
                Close();
            }
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            String strFilePath = null;
            String strGMCFile = null;
            String strLADFile = null;
            String strLCMFile = null;
            int iErr = 0;
            CNCNetLib.CNCInfoClass pCNCinfo = new CNCNetLib.CNCInfoClass();

            StringBuilder strMessageBuilder = new StringBuilder();

            //下载之间,进行保存?
            if (MainData.DataChangeFg)
            {
                strMessageBuilder.Append(MainData.rmLang.GetString("want to save") + " " + MainData.GmcName + " ?");
                DialogResult result = MessageBox.Show(strMessageBuilder.ToString(), MainData.rmLang.GetString("Confirm"),
                                                      MessageBoxButtons.YesNoCancel,
                                                      MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    if (((MainForm)Tag).SaveFile() == false)
                    {
                        return;
                    }
                }
                else if (result == DialogResult.Cancel)
                {
                    return;
                }
            }

            //关闭项目
            ((MainForm)Tag).CloseProject();
            Text = MainData.rmLang.GetString("MLC Editor");
            ((MainForm)Tag).UpdateState();
            ((MainForm)Tag).Refresh();

            try
            {
                //获取临时文件
                strFilePath = Path.GetTempFileName();
                // GetTempFileName creates a unique .tmp file. Its extension is cut off, and the
                // same base name is reused for the .GMC file and, when the box is checked, the
                // .LAD and .LCM files.
                strFilePath = strFilePath.Substring(0, strFilePath.LastIndexOf('.'));
                strGMCFile = strFilePath + ".GMC";
                if (chkComment.Checked)
                {
                    strLADFile = strFilePath + ".LAD";
                    strLCMFile = strFilePath + ".LCM";
                }

                //获取CNC IP
                String[] strData = cbCNCIP.SelectedItem.ToString().Split('\\');

                MsgThreadStart("Downloading...");

                //设置CNC链接参数
                iErr = pCNCinfo.SetConnectInfo(cbLocalIP.SelectedItem.ToString(), 
                                               strData[1],
                                               iTimeout);

                //链接CNC
                iErr = pCNCinfo.Connect();
                if (iErr == 0)
                {
                    // CNC write permission attestation.
                    if (0 != pCNCinfo.Check_current_permission((ushort)16))
                    {
                        formPassword frmPassword = new formPassword(pCNCinfo);
                        frmPassword.ShowDialog();
                    }

                    //CNC MLC文件

                    if (chkComment.Checked)
                    {
                        iErr = pCNCinfo.DOWNLOAD_MLC(strGMCFile, strLADFile, strLCMFile);
                    }
                    else
                    {
                        iErr = pCNCinfo.DOWNLOAD_MLC(strGMCFile, string.Empty, "");
                    }

                    //CNC MLC显示
                    if (iErr == 0)
                    {
                        //读取MLC数据
                        ((MainForm)Tag).MLCFileRead(strGMCFile);
                        ((MainForm)Tag).SetFileName(strGMCFile);
                        MainData.isSaveProject = true;

                    }
                }

                MsgThreadStop();

                //根据返回值显示错误信息
                if (-1 == iErr)
                {
                    cbCNCIP.Items.Clear();
                    WriteNetworkInfo(strNetworkInfoFile);
                    btnUpload.Enabled = false;
                    btnDownload.Enabled = false;
                }
                else if (0 == iErr)
                {
                    WriteNetworkInfo(strNetworkInfoFile);
                    // The project is shown once the message box's thread has ended: under Mono that
                    // thread can take the X events the project tree waits for while it redraws.
                    ((MainForm)Tag).ResettingPorject();
                }
                else
                {
                    MessageBox.Show(iErr.ToString());
                }
            }
            catch (Exception ex)
            {
                // MsgThreadStop is called again here because the exception may come before the
                // earlier call. Forcing a zero iErr to -1 keeps the dialog open after any
                // exception.
                MsgThreadStop();
                if (iErr == 0) iErr = -1;
                MessageBox.Show(ex.Message);
            }
            finally //关闭链接
            {
                // Runs on every path, including exceptions, so the connection object is always
                // disposed.
                pCNCinfo.Disconnect();
                pCNCinfo.Dispose();
            }

            // The dialog closes only on a fully successful download.
            if (iErr == 0)
            {
                Close();
            }
        }

        /// <summary>
        /// 读取网络信息文件
        /// </summary>
        private void ReadNetworkInfo(string strFile)
        {
            // Reads the layout written by WriteNetworkInfo: Settings, containing LOCALADDR and
            // then CNCNETINFO. A field is taken only when its element holds text.
            XmlTextReader xmlRead = null;

            try
            {
                xmlRead = new XmlTextReader(strFile);

                xmlRead.Read();
                xmlRead.ReadStartElement("Settings");

                //Local address
                xmlRead.ReadStartElement("LOCALADDR");
                if (xmlRead.NodeType == XmlNodeType.Text)
                {
                    strLocalAddress = xmlRead.ReadString();
                    xmlRead.ReadEndElement();
                }

                //CNC address
                xmlRead.ReadStartElement("CNCNETINFO");
                if (xmlRead.NodeType == XmlNodeType.Text)
                {
                    strCNCAddress = xmlRead.ReadString();
                    xmlRead.ReadEndElement();
                }

                xmlRead.ReadEndElement();
            }
            catch
            {
            }
            finally //关闭文件
            {
                xmlRead.Close();
            }
        }

        /// <summary>
        /// 写入网络信息文件
        /// </summary>
        private void WriteNetworkInfo(string strFile)
        {
            XmlTextWriter writer = null;

            try
            {
                writer = new XmlTextWriter(strFile, null);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement("Settings");
                
                //Local address
                writer.WriteStartElement("LOCALADDR");
                if (cbLocalIP.Items.Count > 0)
                {
                    writer.WriteString(cbLocalIP.SelectedItem.ToString());
                }
                else
                {
                    writer.WriteString("0.0.0.0");
                }
                writer.WriteEndElement();
                //CNC address
                writer.WriteStartElement("CNCNETINFO");
                // An empty CNC list (after a search with no results or a -1 transfer result)
                // stores no CNC text, so the next load leaves the transfer buttons disabled.
                if (cbCNCIP.Items.Count > 0)
                {
                    writer.WriteString(cbCNCIP.SelectedItem.ToString());
                }
                else
                {
                    writer.WriteString("");
                }
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
            catch
            {
            }
            finally //关闭文件
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, positions and sizes come from the form's resources through ApplyResources. Only
        /// the four buttons and Load get handlers; chkComment is read only when a transfer starts.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNetwork));
            this.lblLocalIP = new Label();
            this.lblCNCIP = new Label();
            this.cbLocalIP = new ComboBox();
            this.cbCNCIP = new ComboBox();
            this.btnSearchCNC = new Button();
            this.btnUpload = new Button();
            this.btnDownload = new Button();
            this.btnCancel = new Button();
            this.chkComment = new CheckBox();
            this.SuspendLayout();
            // 
            // lblLocalIP
            // 
            resources.ApplyResources(this.lblLocalIP, "lblLocalIP");
            this.lblLocalIP.Name = "lblLocalIP";
            // 
            // lblCNCIP
            // 
            resources.ApplyResources(this.lblCNCIP, "lblCNCIP");
            this.lblCNCIP.Name = "lblCNCIP";
            // 
            // cbLocalIP
            // 
            this.cbLocalIP.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbLocalIP, "cbLocalIP");
            this.cbLocalIP.FormattingEnabled = true;
            this.cbLocalIP.Name = "cbLocalIP";
            // 
            // cbCNCIP
            // 
            this.cbCNCIP.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbCNCIP, "cbCNCIP");
            this.cbCNCIP.FormattingEnabled = true;
            this.cbCNCIP.Name = "cbCNCIP";
            // 
            // btnSearchCNC
            // 
            resources.ApplyResources(this.btnSearchCNC, "btnSearchCNC");
            this.btnSearchCNC.Name = "btnSearchCNC";
            this.btnSearchCNC.UseVisualStyleBackColor = true;
            this.btnSearchCNC.Click += new EventHandler(this.btnSearchCNC_Click);
            // 
            // btnUpload
            // 
            resources.ApplyResources(this.btnUpload, "btnUpload");
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new EventHandler(this.btnUpload_Click);
            // 
            // btnDownload
            // 
            resources.ApplyResources(this.btnDownload, "btnDownload");
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new EventHandler(this.btnDownload_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // chkComment
            // 
            resources.ApplyResources(this.chkComment, "chkComment");
            this.chkComment.Name = "chkComment";
            this.chkComment.UseVisualStyleBackColor = true;
            // 
            // FormNetwork
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chkComment);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.btnSearchCNC);
            this.Controls.Add(this.cbCNCIP);
            this.Controls.Add(this.cbLocalIP);
            this.Controls.Add(this.lblCNCIP);
            this.Controls.Add(this.lblLocalIP);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNetwork";
            this.Load += new EventHandler(this.FormNetwork_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Static state shared between the UI thread and the message-dialog thread. m_bClose is the
    /// stop request and m_bBreak reports that MsgThread has returned from the dialog.
    /// </summary>
    public static class CMsgGlobal
    {
        public static String m_strMsg = "";
        public static String m_strTitle = "";
        public static Boolean m_bClose = false;
        public static Boolean m_bBreak = false;
        public static int m_iProgressPercent = 0;
    }
}
