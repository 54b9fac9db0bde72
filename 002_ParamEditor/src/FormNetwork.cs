/*
 * Lets the user choose a local network address and a CNC found by broadcast, then either send the
 * parameter file behind the main window's active editor to that CNC or pull the CNC's parameters
 * into a temporary file and open it in the main window. Load fills the address lists and restores
 * the last pair from an XML file beside the executable. A transfer that succeeds, or ends with -1,
 * rewrites that file. Each transfer connects, reads the CNC status, refuses edit modes 0 and 2,
 * and shows a busy window on a second thread around the long network call. Upload and download
 * read the parent window from Tag, so only the constructor taking MDIMain prepares the form for
 * them.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using CNCNetLib;

namespace ParamEditor
{
    public partial class FormNetwork : Form
    {
        /// <summary>
        /// Values passed as the axis id to UPLOAD_cnc_full_param and cast to UInt16; the largest,
        /// 65535, is the UInt16 maximum, so every cast keeps its value. Full is used for whole
        /// parameter files, and Compensation or CompensationAdv for compensation data, depending on
        /// the answer in FormUploadComp.
        /// </summary>
        private enum UploadType: int
        {
            Full                = 255,
            Compensation        = 256,
            CompensationAdv     = 257,
            FullWithServo       = 65534,
            FullWithoutServo    = 65535
        }
        
		#region Network information file
		/// <summary>
		/// Read once in Load and rewritten after transfers; it holds a Settings element with
		/// LOCALADDR and CNCNETINFO children.
		/// </summary>
		private string strNetworkInfoFile = 
            Path.Combine(Application.StartupPath, "NetworkInfo.xml");
        /// <summary>
        /// Both stay empty if the settings file is missing or cannot be parsed; a non-empty
        /// strCNCAddress enables the transfer buttons at load.
        /// </summary>
        private string strLocalAddress = "";
		private string strCNCAddress = "";
		/// <summary>
		/// Passed unchanged to SetConnectInfo on every upload and download.
		/// </summary>
		private int	iTimeout = 10000;
		#endregion  Network information file

		#region Constructs
		public FormNetwork()
		{
			InitializeComponent();
		}

        /// <summary>
        /// The handlers cast Tag back to MDIMain to reach the open editor windows, OpenNCP and the
        /// MDI children.
        /// </summary>
        public FormNetwork(MDIMain Parentform)
        {
            InitializeComponent();
			
            this.Tag = Parentform;
        }
		#endregion Constructs

		#region Event Handlers
        /// <summary>
        /// Applies the localized texts and the global font to each control, restores the saved
        /// addresses, and lists the local addresses. The transfer buttons stay disabled unless a
        /// saved CNC entry exists.
        /// </summary>
        private void FormNetwork_Load(object sender, EventArgs e)
        {
			this.Text = CLangGlobal.m_dictLanguage["118"];
			this.btnSearchCNC.Text = CLangGlobal.m_dictLanguage["119"];
			this.btnUpload.Text = CLangGlobal.m_dictLanguage["120"];
			this.btnDownload.Text = CLangGlobal.m_dictLanguage["121"];
			this.btnCancel.Text = CLangGlobal.m_dictLanguage["122"];
			this.Font = GlobalParam.font;
			foreach(Control control in this.Controls)
			control.Font =this.Font;
			      
            ReadNetworkInfo(strNetworkInfoFile);

            CNCNetClass cncNet = new CNCNetClass();
            {
                string[] strLocalAddrArray = cncNet.GetCurrentIPAddress();
                foreach (string LocalAddr in strLocalAddrArray)
                {
                    cbLocalIP.Items.Add(LocalAddr);
                };

                btnUpload.Enabled = false;
                btnDownload.Enabled = false;
                if (cbLocalIP.Items.Count > 0)
                {
                    cbLocalIP.SelectedIndex = cbLocalIP.FindStringExact(strLocalAddress);
                    if(cbLocalIP.SelectedIndex < 0)
                    {
                        cbLocalIP.SelectedIndex = 0;
                    };  
                    // The saved entry is the full combo text written by WriteNetworkInfo,
                    // including the part before the backslash that transfers split off. It is
                    // restored without contacting the CNC.
                    if (strCNCAddress != "")
                    {
                        cbCNCIP.Items.Add(strCNCAddress);
                        cbCNCIP.SelectedIndex = 0;
                        btnUpload.Enabled = true;
                        btnDownload.Enabled = true;
                    };
                };// end of if (cbLocalIP.Items.count > 0)...
            };
        }

        /// <summary>
        /// Rebuilds the CNC list from a broadcast on the selected local address. GetNetConfig
        /// supplies the broadcast address, and only a zero return lets the search run.
        /// </summary>
        private void btnSearchCNC_Click(object sender, EventArgs e)
        {
            cbCNCIP.SelectedIndex = -1;
            cbCNCIP.Items.Clear();
            if (cbLocalIP.Items.Count > 0)
            {
                CNCNetClass cncNet = new CNCNetClass();
                string strIP = "";
                string strMask = "";
                string strBcastAddr = "";
                bool   bDHCP = false;

                if (cncNet.GetNetConfig(cbLocalIP.SelectedItem.ToString(), 
                    ref strIP, ref strMask, ref strBcastAddr, ref bDHCP) == 0)
                {
                    btnSearchCNC.Enabled = false;
                    MsgThreadStart("Search CNC");
                    // The broadcast blocks the UI thread, which is why the busy window runs on its
                    // own thread between MsgThreadStart and MsgThreadStop.
                    string[] CNCIPArray = cncNet.BroadcastGetCNC(cbLocalIP.SelectedItem.ToString(), strBcastAddr);
                    foreach (string strCNCIP in CNCIPArray)
                    {
                        cbCNCIP.Items.Add(strCNCIP);
                    };
                    MsgThreadStop();
                    btnSearchCNC.Enabled = true;
                    // The first CNC found is preselected so the transfer buttons can use
                    // SelectedItem right away; an empty result disables them again.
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
                }; 
            }; // end of if (cbLocalIP.Items.Count > 0)...
        }

        // The thread of the message window, which MsgThreadStop waits for.
        private static Thread m_threadMsg;

        /// <summary>
        /// Shows the busy message on its own thread, so the UI thread can keep doing the network
        /// call meanwhile. Application.Run gives it its own message loop: ShowDialog, under Mono,
        /// disables and repaints every open window from this thread.
        /// </summary>
        private static void MsgThread()
        {
            FormMsg form = new FormMsg();
            Application.Run(form);
            form.Dispose();
            GC.Collect();
            CMsgGlobal.m_bBreak = true;
        }

        /// <summary>
        /// Each call must be matched by MsgThreadStop before the next one, because m_threadMsg
        /// holds only the newest thread and Stop joins only that one.
        /// </summary>
        private void MsgThreadStart(string strMsg)
        {
            // Flags are reset before the thread starts.
            CMsgGlobal.m_bClose = false;
            CMsgGlobal.m_bBreak = false;
            CMsgGlobal.m_strMsg = strMsg;
            // A new Thread is a foreground thread by default, so a busy window that is never
            // stopped keeps the process alive.
            m_threadMsg = new Thread(new ThreadStart(MsgThread));
            m_threadMsg.Start();
        }

        private static void MsgThreadStop()
        {
            // Waits until the message window's thread has ended: one ending later would still draw
            // beside the message box that follows, and the next start would keep it open.
            CMsgGlobal.m_bClose = true;
            // The null check covers a stop before any start. Join on a thread that has already
            // ended returns at once, which lets the transfer handlers call Stop on paths where
            // this click never started the window.
            if (m_threadMsg != null)
            {
                m_threadMsg.Join();
            }
        }

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes a form shown with ShowDialog.
			DialogResult = DialogResult.Cancel;
		}

        /// <summary>
        /// Picks the parameter source from the first live window in this order: the single file
        /// editor, the compare window, then the compensation window. It checks the CNC's mode and
        /// axes, asks for permission, and uploads. If none of these windows is open, strFileName
        /// stays empty and nothing is sent.
        /// </summary>
        private void btnUpload_Click(object sender, System.EventArgs e)
        {//when UPLOAD data is clicked
            List<string> listPortInfo = new List<string>();
            int iRet = 0;
            string strMsg = "";
            // 0xff is 255, the same value as UploadType.Full; each source branch below sets it
            // again anyway.
            UInt16 unAxisId = 0xff;
            string strFileName = "";
            bool bAllAxis = true;
            
            if (((MDIMain)this.Tag).m_frmOrg != null && !((MDIMain)this.Tag).m_frmOrg.IsDisposed)
            {//take the file name and port info from the open file
                unAxisId = (UInt16)(UploadType.Full);
                // The upload sends the file on disk, so unsaved edits must be saved first.
                // Answering No abandons the upload rather than sending the older file.
                if (((MDIMain)this.Tag).m_frmOrg.m_bChanged)
                {
                    strMsg = CLangGlobal.m_dictLanguage["80"];
                    DialogResult Confirm =
                        MessageBox.Show(strMsg, "Save File",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (Confirm == DialogResult.Yes)
                    {
                        strFileName = ((MDIMain)this.Tag).m_frmOrg.Text;
                        ((MDIMain)this.Tag).m_frmOrg.SaveToNCP(strFileName);
                    }
                    else
                    {
                        return;
                    };
                }
                else
                {
                    strFileName = ((MDIMain)this.Tag).m_frmOrg.Text;
                }
                // The editor's port list drives the axis comparison below; the compensation branch
                // leaves this list empty and checks a single AxisID instead.
                listPortInfo = ((MDIMain)this.Tag).m_frmOrg.m_listPortInfo;
            }
            else if (((MDIMain)this.Tag).m_frmCompare != null && !((MDIMain)this.Tag).m_frmCompare.IsDisposed)
            {
				// The compare window uploads its first file, m_frmOrg1, both for the file name and
				// for the port list.
				if (((MDIMain)this.Tag).m_frmCompare.FormChanged())
				{
					strMsg = CLangGlobal.m_dictLanguage["80"];
					unAxisId = (UInt16)(UploadType.Full);
					DialogResult Confirm =
						MessageBox.Show(strMsg, "Save File",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if (Confirm == DialogResult.Yes)
					{
						strFileName = ((MDIMain)this.Tag).m_frmCompare.m_frmOrg1.Text;
						((MDIMain)this.Tag).m_frmCompare.SaveToNCP();
					}
					else
					{
						return;
					};
				}
				else
				{	
					strFileName = ((MDIMain)this.Tag).m_frmCompare.m_frmOrg1.Text;	
				};
                listPortInfo = ((MDIMain)this.Tag).m_frmCompare.m_frmOrg1.m_listPortInfo;
            }
            else if (((MDIMain)this.Tag).m_frmDataComp != null && !((MDIMain)this.Tag).m_frmDataComp.IsDisposed)
            {
                // Compensation data is validated, written to a new temporary file, and then
                // FormUploadComp picks the type. Yes selects Compensation (256), No selects
                // CompensationAdv (257), and any other result abandons the upload.
                if (!((MDIMain)this.Tag).m_frmDataComp.CheckInputData())
                {
                    MessageBox.Show(CLangGlobal.m_dictLanguage["81"]);
                    return;
                };

                FormUploadComp frmUploadComp = new FormUploadComp();
                strFileName = Path.GetTempFileName();
                ((MDIMain)this.Tag).m_frmDataComp.SaveToNCP(strFileName);
                DialogResult result = frmUploadComp.ShowDialog();
                if (result == DialogResult.Yes)
                {
                    unAxisId = (UInt16)(UploadType.Compensation);
                }
                else if (result == DialogResult.No)
                {
                    unAxisId = (UInt16)(UploadType.CompensationAdv);
                }
                else 
                { 
                    return; 
                };

            };
            // An empty name means no source window was open, so no connection is attempted.
            if (strFileName != "")
            {
				CNCInfoClass InfoClass = new CNCInfoClass();
                try
                {
                    // The CNC entry is split at the backslash and element 1 is taken as the
                    // address; an entry "A\B" connects to "B". An entry without a backslash
                    // throws, and the catch turns that into -1.
                    string[] strIPArray = cbCNCIP.SelectedItem.ToString().Split(new char[]{'\\'});

                    InfoClass.SetConnectInfo(cbLocalIP.SelectedItem.ToString(), strIPArray[1], iTimeout);
                    {
                        iRet = InfoClass.Connect();
                        if (iRet == 0)
                        {
                            UInt16 sPathID = 0;
                            string strCNCType = null,
                                   strSeries = null,
                                   strVersion = null;
                            int iCNCAxes = 0, ALMNumber = 0, EditMode = 0, EmergencyStatus = 0;
                            bool bChannelBusy = false, bReady = false;
                            byte byPathNum = 0;
                            // The value 0 in EditMode ends the upload here with message 152, and
                            // so does the value 2. The early return still runs finally, which
                            // disconnects without an error message because iRet is 0. The busy
                            // window has not been started at this point.
                            iRet = InfoClass.READ_status(sPathID, ref strCNCType, ref strSeries, ref strVersion,
                                                ref iCNCAxes, ref ALMNumber, ref EditMode, ref EmergencyStatus,
                                                ref bChannelBusy, ref bReady, ref byPathNum);
                            switch (EditMode)
                            {
                                case 0: //READ OFF
                                case 2: //WTIE PROGRAM
                                    strMsg = CLangGlobal.m_dictLanguage["152"];
                                    MessageBox.Show(strMsg);
                                    return;
                                default:
                                    break;
                            };
                        };
                        if (iRet == 0)
                        {
                            UInt32 ulMaskData = 0;
                            UInt16[] unControlPathArray = null;
                            UInt16[] unPathMapCnt = null;
                            UInt16[] unPathOfPortCnt = null;
                            string[,] strPathMapName = null;
                            UInt16[] unAxisOfPathCnt = null;
                            // strPathMapName[0, i] holds path 0's name for axis i, and an empty
                            // string means the CNC has no such axis; the loops below rely on at
                            // least 9 axis columns.
                            iRet = InfoClass.READ_Channel_information(ref ulMaskData, ref unControlPathArray,
                                                                ref unPathMapCnt, ref unPathOfPortCnt, ref strPathMapName,
                                                                ref unAxisOfPathCnt);
                            if (iRet == 0)
                            {//check axis type
                                // For each axis 0 to 8, bError is true when some port entry with
                                // at least 5 comma fields has field 2 equal to the axis. XOR-ing
                                // that with "the CNC names this axis" flags a mismatch either way.
                                // For example, a file entry with field 2 "3" and an empty
                                // strPathMapName[0, 3] gives true ^ false, so the loop stops and
                                // the user is asked.
                                if (unAxisId == (UInt16)(UploadType.Full))
                                {
                                    bool bAxisDiffer = false;
                                    for (int i = 0; (i < 9) && (!bAxisDiffer); i++)
                                    {
                                        bool bError = false;
                                        for (int iIndex = 0; iIndex < listPortInfo.Count; iIndex++)
                                        {
                                            if (bError)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                string[] strPortInfoArray = listPortInfo[iIndex].Split(new char[] { ',' });
                                                if (strPortInfoArray.Length >= 5)
                                                {
                                                    if (Convert.ToInt32(strPortInfoArray[2]) == i)
                                                    {
                                                        bError = true;
                                                    }
                                                }
                                            };
                                        }
                                        bAxisDiffer = bError ^ (strPathMapName[0, i] != "");
                                    };

                                    if (bAxisDiffer)
                                    {
                                        strMsg = CLangGlobal.m_dictLanguage["123"];
                                        DialogResult Confirm =
                                            MessageBox.Show(strMsg, "Import File",
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                                        // Yes uploads all axes despite the mismatch; No returns,
                                        // and finally still disconnects.
                                        if (Confirm == DialogResult.Yes)
                                        {
                                            bAllAxis = true;
                                        }
                                        else
                                        {
                                            return;
                                        };
                                    };
                                }//end of if(unAxisId == (UInt16)(UploadType.Full))...
                                else
                                {
                                    // For compensation uploads, the compensation window's AxisID
                                    // must name an existing axis on path 0, otherwise message 144
                                    // ends the upload.
                                    int iAxisId = ((MDIMain)this.Tag).m_frmDataComp.AxisID;
                                    if (strPathMapName[0, iAxisId] == "")
                                    {
                                        strMsg = CLangGlobal.m_dictLanguage["144"];
                                        DialogResult Confirm =
                                            MessageBox.Show(strMsg);
                                        return;
                                    }
                                };
                            };//end of if (iRet == 0)...
                            // The upload runs only after CheckPerm returns 0. The busy window
                            // starts immediately before the long UPLOAD call so it covers only the
                            // transfer.
                            if ((iRet == 0) && (CheckPerm(InfoClass) == 0))
                            {
                                InfoClass.UnLockPermission(16, GlobalParam.m_strUserPWD);
                                MsgThreadStart("Importing...");
                                iRet = InfoClass.UPLOAD_cnc_full_param(strFileName, unAxisId, bAllAxis);
                            }
                        }// end of if(iRet == 0)...
                        MsgThreadStop();
                        // -1 is treated as a lost connection. The CNC list is cleared, the
                        // settings file then stores an empty CNC entry, and both buttons are
                        // disabled until a new search. Any other nonzero code is shown as a raw
                        // number.
                        if (iRet == -1)
                        {
                            cbCNCIP.Items.Clear();
                            WriteNetworkInfo(strNetworkInfoFile);
                            btnUpload.Enabled = false;
                            btnDownload.Enabled = false;
                        }
                        else if (iRet == 0)
                        {//upload succeeded
                            WriteNetworkInfo(strNetworkInfoFile);
                        }
                        else
                        {
                            MessageBox.Show(iRet.ToString());
                        };
                    }
                }
                catch
                {
                    // An exception keeps an already nonzero code and turns 0 into -1, so finally
                    // always reports the failure.
                    if (iRet == 0) iRet = -1;

                }
                finally
                {
                    // Runs on every path, including the early returns. Code -1 gets message 124,
                    // any other nonzero code gets message 125 with the number in parentheses. The
                    // connection is released after both success and failure.
                    if (iRet != 0)
                    {
                        strMsg = "";
                        if (iRet == -1)
                        {
                            strMsg = CLangGlobal.m_dictLanguage["124"];
                        }
                        else
                        {
                            strMsg = CLangGlobal.m_dictLanguage["125"] + "(" + iRet.ToString() + ")";
                        };
                        MessageBox.Show(strMsg);
                    };
                    InfoClass.Disconnect();
                    InfoClass.Dispose();
                };
                // Only success closes the form; after a failure it stays open so the user can
                // search and retry.
                if (iRet == 0)
                {
                    Close();
                };
            };
        }

        /// <summary>
        /// Closes all MDI children, reads the CNC's full parameters into a new temporary file, and
        /// opens that file in the main window. Errors are reported like those of btnUpload_Click.
        /// </summary>
        private void btnDownload_Click(object sender, System.EventArgs e)
        {//when DOWNLOAD data is clicked
            string strMsg = "";
            string strFileName = Path.GetTempFileName();
            int iRet = 0;
            CNCInfoClass InfoClass = new CNCInfoClass();

			// Every MDI child is closed before connecting, so the open documents are gone even if
			// the download later fails. Mono disables the windows behind this modal one and ignores
			// closing a disabled window: they are enabled for their close, the main window is put
			// back as it was.
			bool bEnabled = ((MDIMain)this.Tag).Enabled;
			((MDIMain)this.Tag).Enabled = true;
			foreach (Form childrenForm in  ((MDIMain)this.Tag).MdiChildren)
			{
				childrenForm.Enabled = true;
				childrenForm.Close();
			};
			((MDIMain)this.Tag).Enabled = bEnabled;
			((MDIMain)this.Tag).Refresh();

            try
            {
                string[] strIPArray = cbCNCIP.SelectedItem.ToString().Split(new char[] { '\\' });
                
                iRet = InfoClass.SetConnectInfo(cbLocalIP.SelectedItem.ToString(), strIPArray[1], iTimeout);
                iRet = InfoClass.Connect();
                if (iRet == 0)
                {
                    UInt16 sPathID = 0;
                    string strCNCType = null, 
                           strSeries = null, 
                           strVersion = null;
                    int iCNCAxes = 0, ALMNumber = 0, EditMode = 0, EmergencyStatus = 0;
                    bool bChannelBusy = false, bReady = false;
                    byte byPathNum = 0;

                    iRet = InfoClass.READ_status(sPathID, ref strCNCType, ref strSeries, ref strVersion, 
                                         ref iCNCAxes, ref ALMNumber, ref EditMode, ref EmergencyStatus,
		                                 ref bChannelBusy, ref bReady, ref byPathNum);
                    // The edit mode is checked only when READ_status succeeded; modes 0 and 2 stop
                    // the download with message 152 before the busy window starts.
                    if (iRet == 0)
                    {
                        switch (EditMode)
                        {
                            case 0: //READ OFF
                            case 2: //WTIE PROGRAM
                                strMsg = CLangGlobal.m_dictLanguage["152"];
                                MessageBox.Show(strMsg);
                                return;
                            default:
                                break;
                        };
                    };
                };

                // Started even when iRet is already nonzero, so the MsgThreadStop below is always
                // paired with it when no exception occurs.
                MsgThreadStart("Exporting...");
                if (iRet == 0)
                {
                    //try to download the parameters from the CNC
                    if (cbWithServo.Checked)
                    {
                        iRet = InfoClass.DOWNLOAD_cnc_full_param_with_servo(strFileName);
                    }
                    else
                    {
                        iRet = InfoClass.DOWNLOAD_cnc_full_param(strFileName);
                    }

                    // OpenNCP receives the file only on success, so a failed download leaves the
                    // main window with no documents after the children were closed.
                    if (iRet == 0)
                    {
                        ((MDIMain)this.Tag).OpenNCP(strFileName);
                    }
                }
 
                MsgThreadStop();
                if (iRet == -1)
                {
                    cbCNCIP.Items.Clear();
                    WriteNetworkInfo(strNetworkInfoFile);
                    btnUpload.Enabled = false;
                    btnDownload.Enabled = false;
                }
                else if (iRet == 0)
                {//download succeeded
                    WriteNetworkInfo(strNetworkInfoFile);
                }
            }
            catch
            {
                // An exception keeps a nonzero code and turns 0 into -1; finally then shows
                // message 124 for -1 or message 126 with the code.
                if (iRet == 0) iRet = -1;

            }
            finally
            {
                if (iRet != 0)
                {
                    if (iRet == -1)
                    {
                        strMsg = CLangGlobal.m_dictLanguage["124"];
                    }
                    else
                    {
                        strMsg = CLangGlobal.m_dictLanguage["126"] + "(" + iRet.ToString() + ")";
                    };
                    MessageBox.Show(strMsg);
                };
                InfoClass.Disconnect();
                InfoClass.Dispose();
            };
            if (iRet == 0)
            {
                Close();
            };
        }
		#endregion


		#region Private functions
        /// <summary>
        /// Reads LOCALADDR and then CNCNETINFO inside Settings, in that fixed order. Any exception,
        /// such as a missing file or a different layout, is swallowed, and the fields keep whatever
        /// was read before it. An empty CNCNETINFO element is not a Text node, so strCNCAddress
        /// stays empty.
        /// </summary>
        private void ReadNetworkInfo(string strFile)
        {
            XmlTextReader reader = null; 
            try
            {
                reader = new XmlTextReader(strFile);
                // With no resolver, the reader does not fetch external resources named in the
                // file.
                reader.XmlResolver = null;
                reader.Read();
                // Parse the file and read the stored addresses.
                reader.ReadStartElement("Settings");
                {
                    reader.ReadStartElement("LOCALADDR");
                    if (reader.NodeType == XmlNodeType.Text)
                    {
                        strLocalAddress = reader.ReadString();
                        reader.ReadEndElement();
                    };

                    reader.ReadStartElement("CNCNETINFO");
                    if (reader.NodeType == XmlNodeType.Text)
                    {
                        strCNCAddress = reader.ReadString();
                        reader.ReadEndElement();
                    };
                };
                reader.ReadEndElement();
            }
            catch(Exception)
            {
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Overwrites the settings file with the current selections, so each successful transfer
        /// makes this pair the default at the next load. A cleared CNC list writes an empty
        /// CNCNETINFO, so a later Load starts with the buttons disabled.
        /// </summary>
        private void WriteNetworkInfo(string strFile)
        {
            XmlTextWriter writer = null; 
            try
            {
                writer = new XmlTextWriter(strFile, null);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement("Settings");
                {
                    writer.WriteStartElement("LOCALADDR");
                    if (cbLocalIP.Items.Count > 0)
                    {
                        writer.WriteString(cbLocalIP.SelectedItem.ToString());
                    }
                    else
                    {
                        writer.WriteString("0.0.0.0");
                    };
                    writer.WriteEndElement();
                    writer.WriteStartElement("CNCNETINFO");
                    if (cbCNCIP.Items.Count > 0)
                    {
                        writer.WriteString(cbCNCIP.SelectedItem.ToString());
                    }
                    else
                    {
                        writer.WriteString("");
                    };
                    writer.WriteEndElement();
                };
                writer.WriteEndElement();
            }
            catch
            {

            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }
        /// <summary>
        /// Returns 0 when permission for operation mode 16 is already granted or can be unlocked,
        /// and -1 otherwise. GlobalParam.m_bPassPerm records that a password was accepted, so later
        /// calls skip FormCheckPWD and unlock with the stored GlobalParam.m_strUserPWD. A failed
        /// unlock clears the flag so the next call asks again.
        /// </summary>
        public int CheckPerm(CNCInfoClass InfoClass)
        {
            int iRet = 0;
            UInt16 unOpMode = 16;
            try
            {
                if (iRet == 0)
                {
                    if (InfoClass.Check_current_permission(unOpMode) != 0)
                    {
                        if (!GlobalParam.m_bPassPerm)
                        {
                            FormCheckPWD frmCheckPWD = new FormCheckPWD();
                            // Cancelling the password dialog returns -1 without trying to unlock;
                            // after OK, the unlock uses GlobalParam.m_strUserPWD.
                            if (frmCheckPWD.ShowDialog() != DialogResult.OK)
                            {
                                iRet = -1;
                            }
                            else if (InfoClass.UnLockPermission(unOpMode, GlobalParam.m_strUserPWD) != 0)
                            {
                                MessageBox.Show(CLangGlobal.m_dictLanguage["132"]);
                                iRet = -1;
                                GlobalParam.m_bPassPerm = false;
                            }
                            else
                            {
                                GlobalParam.m_bPassPerm = true;
                            };
                        }
                        else if (InfoClass.UnLockPermission(unOpMode, GlobalParam.m_strUserPWD) != 0)
                        {
                            MessageBox.Show(CLangGlobal.m_dictLanguage["132"]);
                            iRet = -1;
                            GlobalParam.m_bPassPerm = false;
                        }
                        else
                        {
                            GlobalParam.m_bPassPerm = true;
                        };
                    };
                };
            }
            catch
            {
                // An exception from the CNC calls or the dialog counts as denied permission, so
                // btnUpload_Click skips the upload.
                iRet = -1;
            };
            return iRet;
        }
		#endregion
    }
}
