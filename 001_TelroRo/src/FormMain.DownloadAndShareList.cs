/*
 * Downloads the selected remote items into the current local directory, and deletes or renames
 * remote items, each over a connection opened and closed per action. Progress and message dialogs
 * run on their own threads, which ProgressThreadStart/Stop and MsgThreadStart/Stop manage through
 * the static flag classes. Every message box is shown only after the dialog threads have been
 * stopped. The share list m_listShare holds comma-separated entries for local files and
 * directories; it is edited under a busy-wait flag, then written to SharedList.lst and shown in
 * listViewRemoteShare. The form also handles closing, network reconfiguration and saving adaptor
 * settings to IPInfos.xml.
 */
using System;
using System.IO;
using System.Xml;
using System.Net.Sockets;
using System.Threading;
using System.ComponentModel;

using System.Windows.Forms;
using System.Drawing;
using System.Net.NetworkInformation;



namespace TelroRo
{
    public partial class FormMain : System.Windows.Forms.Form
    {
    #region RETR file
        /// <summary>
        /// Walks listView2's selection in order, checks each item against the local directory, then
        /// fetches it. A message for result 1 or a Cancel answer ends the whole run with false,
        /// while a No answer skips only that item. The result is true only when the last transfer
        /// succeeded and no earlier one failed.
        /// </summary>
        private bool RetrAllRemoteSelectedFile()
        {
            bool bRet = false;
            bool bFailed = false;
            for (int i = 0; i < listView2.SelectedItems.Count; i++)
            {
                // m_bBreak is cleared by every ProgressThreadStart, so it is set here only when
                // the progress dialog has ended since the last restart.
                if (CProgressGlobal.m_bBreak)
                    break;

                int bExist = 0;
                // The result is used three ways: 1 aborts the run, 0 asks the user, and any other
                // value goes straight to the transfer.
                bExist = CheckLocalAttribute(m_strCurDir + listView2.SelectedItems[i].Text,
                                                GetRealRemotePath(GetRemotePath(m_strCurRemoteDir)) + listView2.SelectedItems[i].Text);
                if (bExist == 1)
                {
                    // The dialog thread is stopped before each message box, and it is not
                    // restarted on this path because the method returns.
                    ProgressThreadStop();
                    System.Windows.Forms.MessageBox.Show(listView2.SelectedItems[i].Text + CLangGlobal.m_dictLanguage["62"], "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return false;
                }

                if (bExist == 0)
                {
                    ProgressThreadStop();
                    DialogResult dret = DialogResult.Yes; ;
                    // Only the prompt text depends on whether the local file exists; Yes falls
                    // through to the transfer.
                    if (File.Exists(m_strCurDir + listView2.SelectedItems[i].Text))
                        dret = System.Windows.Forms.MessageBox.Show(listView2.SelectedItems[i].Text + CLangGlobal.m_dictLanguage["79"], "", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    else
                        dret = System.Windows.Forms.MessageBox.Show(listView2.SelectedItems[i].Text + CLangGlobal.m_dictLanguage["80"], "", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    if (dret == DialogResult.No)
                    {
                        // A skipped item still gets a fresh progress dialog, so the following
                        // items run with m_bBreak cleared.
                        ProgressThreadStart();
                        continue;
                    }
                    else if (dret == DialogResult.Cancel)
                    {
                        // The progress dialog stays stopped, and the caller's ProgressThreadStop
                        // then joins a thread that has already ended, which returns at once.
                        return false;
                    }
                }

                // Stop then Start gives each transfer a new dialog: the old dialog sets m_bBreak
                // as it ends, and Start clears the flag again.
                ProgressThreadStop();
                ProgressThreadStart();
                // ImageIndex 2 items go through CmdRETR and ImageIndex 1 items through
                // RetrRemoteFolder; items with any other index are passed over and leave bRet
                // unchanged.
                if (listView2.SelectedItems[i].ImageIndex == 2)
                {
                    bRet = CmdRETR(GetRealRemotePath(GetRemotePath(m_strCurRemoteDir)) + listView2.SelectedItems[i].Text, m_strCurDir + listView2.SelectedItems[i].Text);
                    bFailed |= !bRet;
                }
                else if (listView2.SelectedItems[i].ImageIndex == 1)
                {
                    bRet = RetrRemoteFolder(listView2.SelectedItems[i].Text);
                    bFailed |= !bRet;
                }
            }

            // A failed item fails the whole download, even when a later item succeeds.
            return bRet && !bFailed;
        }

        /// <summary>
        /// Download handler. It checks permission and the selection, connects, confirms the session
        /// with CmdNOOP and the m_bRunning check, then hands the work to RetrAllRemoteSelectedFile.
        /// </summary>
        private void buttonDownload_Click(object sender, System.EventArgs e)
        {
            // This returns before the button is disabled, so a refused permission leaves the
            // button state and m_Transfering unchanged.
            if (CheckPerm() != 1)
                return;
            buttonDownload.Enabled = false;
            m_Transfering = true;
	        // The work below blocks the UI thread, so the disabled button is painted now.
	        this.Refresh();
	        // Both a remote and a local directory must be set, and at least one item must be
	        // selected.
	        if (( listView2.SelectedItems.Count < 1 ) || (GetRemotePath(m_strCurRemoteDir) == ""))//remote path can't be null
	        {
		        MessageBox.Show(CLangGlobal.m_dictLanguage["40"], "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
	        }
	        else if (m_strCurDir == "")
	        {
		        MessageBox.Show(CLangGlobal.m_dictLanguage["41"], "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
	        }
	        else
	        {
                ProgressThreadStart(); 
                if (ConnectTo(m_strRemoteIPPort, false))
		        {	
                    // When m_bRunning is set after the NOOP, the connection is closed without any
                    // transfer.
                    CmdNOOP(m_TcpClient);
                    if (GlobalVar.m_bRunning)
                    {
                        ProgressThreadStop();
                        CloseConnect();
                        MessageBox.Show(CLangGlobal.m_dictLanguage["73"], "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
			        else if (listView2.SelectedItems.Count	> 0)
			        {
				        // On failure the dialog is stopped before the box is shown, and the local
				        // listing is not refreshed.
				        if (!RetrAllRemoteSelectedFile())
				        {
                            ProgressThreadStop();
					        CloseConnect();
					        MessageBox.Show(CLangGlobal.m_dictLanguage["55"], "", MessageBoxButtons.OK, MessageBoxIcon.Hand); 
                        }
                        else
                        {
                            // After a successful download the local view is re-read, so the new
                            // files appear in it.
                            UpdateLocalListView(listView1, m_strCurDir);
                            CloseConnect();
                        }
                    }
                }
                // This covers the paths where ConnectTo failed or m_bRunning was set; on the other
                // paths the thread has already ended and Join returns at once.
                ProgressThreadStop();
	        }
	        // Every path past the permission check reaches these two lines, so the button is
	        // always re-enabled.
	        m_Transfering = false;
            buttonDownload.Enabled = true;
        }

        /// <summary>
        /// Deletes the selected remote items over a new connection. On success the remote listing
        /// is re-read with the message dialog shown, and on failure an error box appears.
        /// </summary>
        private void buttonDelete_Click(object sender, System.EventArgs e)
	    {
		    if (listView2.SelectedItems.Count > 0)
		    {	
                if (CheckPerm() != 1)
                    return;
                
                MsgThreadStart(CLangGlobal.m_dictLanguage["57"]);
			    if (ConnectTo(m_strRemoteIPPort, false))
			    {
				    if(!DeleteAllRemoteSelectedFile())
				    {
                        MsgThreadStop();
					    MessageBox.Show(CLangGlobal.m_dictLanguage["78"],  "", MessageBoxButtons.OK, MessageBoxIcon.Hand);	
					    CloseConnect();
				    }
				    else
				    {
                        // The message dialog is started again for the remote listing refresh that
                        // follows the delete.
                        MsgThreadStart(CLangGlobal.m_dictLanguage["57"]);

					    UpdateRemoteListView(m_strCurRemoteDir);		
					    CloseConnect();
                        MsgThreadStop();
				    }
			    }
                // This stops the dialog when ConnectTo fails; on the other paths the thread has
                // already ended.
                MsgThreadStop();
		    }		
	    }

        /// <summary>
        /// Renames the one selected remote item to the name typed in FormRename. Nothing happens
        /// when none or several items are selected.
        /// </summary>
        private void buttonRename_Click(object sender, EventArgs e)
        {
            if (CheckPerm() != 1)
                return;
            
            if (listView2.SelectedItems.Count == 1)
            {
                FormRename form;   

                // The directory must have at least two backslash-separated parts after trailing
                // backslashes are trimmed. For example, "N:\" trims to "N:", which has 1 part, so
                // no rename; "N:\Prog\" gives "N:" and "Prog", which is 2 parts, so the rename
                // goes ahead.
                if (m_strCurRemoteDir.TrimEnd(new char[] { '\\' }).Split(new char[] { '\\' }).Length >= 2)
                {
                    form = new FormRename();
                    form.SetFileName(listView2.SelectedItems[0].Text);

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        // The rename goes ahead only when both IsVisibleFile and
                        // IsVisibleDirectory return true for the new name.
                        if (!IsVisibleFile(form.GetFileName()) || !IsVisibleDirectory(form.GetFileName()))
                        {
                            MessageBox.Show(CLangGlobal.m_dictLanguage["87"]);                    
                        }
                        else
                        {
                            if (ConnectTo(m_strRemoteIPPort, false))
                            {
                                if (!CmdRENAME(GetRealRemotePath(GetRemotePath(m_strCurRemoteDir)) + listView2.SelectedItems[0].Text,
                                                GetRealRemotePath(GetRemotePath(m_strCurRemoteDir)) + form.GetFileName()))
                                {
                                    MessageBox.Show(CLangGlobal.m_dictLanguage["69"], "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                                // The remote listing is re-read whether or not CmdRENAME
                                // succeeded.
                                UpdateRemoteListView(m_strCurRemoteDir);
                                CloseConnect();
                            }
                        }
                    }
                }
            }
        }

        // The threads of the progress and message dialogs, which the Stop methods wait for. Each
        // runs its dialog's message loop with Application.Run: ShowDialog, under Mono, disables
        // and repaints every open window, those of the main thread too, from the dialog's thread.
        static private Thread m_threadProgress;
        static private Thread m_threadMsg;

        /// <summary>
        /// Application.Run blocks this thread until the progress form closes. The form is then
        /// disposed, before the break flag is raised.
        /// </summary>
        static private void ProgressThread()
        {
            FormProgress form = new FormProgress();
            Application.Run(form);
            form.Dispose();
            form = null;
            System.GC.Collect();
            // The dialog thread sets m_bBreak when it ends, as a user cancel does; the transfer
            // loops check it.
            CProgressGlobal.m_bBreak = true;
        }

        /// <summary>
        /// Both flags are cleared before the new thread exists, so the close request from the
        /// previous Stop cannot end the new dialog. Each call creates a new thread and overwrites
        /// m_threadProgress.
        /// </summary>
        private void ProgressThreadStart()
        {
            CProgressGlobal.m_bClose = false;
            CProgressGlobal.m_bBreak = false;
            m_threadProgress = new Thread(new ThreadStart(ProgressThread));
            m_threadProgress.Start();
        }

        static private void ProgressThreadStop()
        {
            // Waits until the dialog thread has ended: one ending later would raise m_bBreak in
            // the next transfer, and draw beside the next dialog or message box.
            CProgressGlobal.m_bClose = true;
            // The field is null only before the first Start. Joining a thread that has already
            // ended returns at once, so calling Stop twice in a row is harmless.
            if (m_threadProgress != null)
            {
                m_threadProgress.Join();
            }
        }

        /// <summary>
        /// Works the same as ProgressThread, using the CMsgGlobal flags.
        /// </summary>
        static private void MsgThread()
        {
            FormMsg form = new FormMsg();
            Application.Run(form);
            form.Dispose();
            form = null;
            System.GC.Collect();
            CMsgGlobal.m_bBreak = true;
        }

        private void MsgThreadStart(string strMsg)
        {
            CMsgGlobal.m_bClose = false;
            CMsgGlobal.m_bBreak = false;
            // The text is stored before the thread starts, so it is already in place when the
            // dialog is created.
            CMsgGlobal.m_strMsg = strMsg;
            m_threadMsg = new Thread(new ThreadStart(MsgThread));
            m_threadMsg.Start();
        }

        /// <summary>
        /// Raises the close flag, then waits for the message dialog thread to end.
        /// </summary>
        static private void MsgThreadStop()
        {
            CMsgGlobal.m_bClose = true;
            if (m_threadMsg != null)
            {
                m_threadMsg.Join();
            }
        }

#endregion 

        #region ShareList

        /// <summary>
        /// Shows the full path of the first selected item, built from the current share directory
        /// and its text.
        /// </summary>
        private void listViewLocalShare_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (listViewLocalShare.SelectedItems.Count > 0)
            {
                textBoxLocalShare.Text = m_strCurLocalShareDir + listViewLocalShare.SelectedItems[0].Text;
            }
        }

        /// <summary>
        /// Opens the selected entry of the local share view when it is a directory, and makes it
        /// the current share directory.
        /// </summary>
        private void IntoLocalShareDirectory()
        {
            if (listViewLocalShare.SelectedItems.Count > 0)
            {
                string strNewDir = m_strCurLocalShareDir + listViewLocalShare.SelectedItems[0].Text;
                // Empty segments are dropped so that doubled or trailing backslashes collapse, and
                // the result ends with a single backslash; a root keeps its own ("/" under Mono).
                string[] temp = strNewDir.Split(new char[] { '\\' });
                // For example, "C:\Data\" plus "Sub" splits into "C:", "Data" and "Sub", which
                // gives "C:\Data\Sub\".
                string strDir = "";
                foreach (string item in temp)
                {
                    if (item != "")
                        strDir = strDir + item + (item.EndsWith("/") ? "" : "\\");
                }

                DirectoryInfo dirInfo = new DirectoryInfo(strDir);
                // Only a directory becomes current; when the selected entry is a file, the current
                // directory and the view stay unchanged.
                if ((dirInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    m_strCurLocalShareDir = strDir;
                    UpdateLocalListView(listViewLocalShare, m_strCurLocalShareDir);
                }
            }
            GC.Collect();
        }

        /// <summary>
        /// A double click opens the selected directory through IntoLocalShareDirectory.
        /// </summary>
        private void listViewLocalShare_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            IntoLocalShareDirectory();
        }

        /// <summary>
        /// Moves the share view one directory up. From a root, it goes back to the initial view and
        /// clears the current directory.
        /// </summary>
        private void buttonLocalShareParent_Click(object sender, EventArgs e)
        {
            if (m_strCurLocalShareDir != "")
            {
                DirectoryInfo parent = new DirectoryInfo(m_strCurLocalShareDir);
                if (parent.Parent != null)
                {
                    // The path is normalised to end with exactly one backslash, because child
                    // names are appended to it directly; a root keeps its own ("/" under Mono).
                    string strParent = parent.Parent.FullName;
                    // For example, "C:\Data\Sub\" has the parent "C:\Data", which becomes
                    // "C:\Data\"; the parent "C:\" trims to "C:" and becomes "C:\" again.
                    m_strCurLocalShareDir = strParent.EndsWith("/") ? strParent : strParent.TrimEnd(new char[] { '\\' }) + "\\";
                    UpdateLocalListView(listViewLocalShare, m_strCurLocalShareDir);
                }
                else
                {
                    // An empty m_strCurLocalShareDir means no directory is current, and
                    // AddLocalToShareList then adds nothing.
                    InitialLocalListView(listViewLocalShare);
                    m_strCurLocalShareDir = "";
                }
            }
            else
            {
                InitialLocalListView(listViewLocalShare);
            }
            textBoxLocalShare.Text = m_strCurLocalShareDir;
        }

        /// <summary>
        /// Rebuilds listViewRemoteShare and SharedList.lst from m_listShare in two passes:
        /// directories first, then files. The view is cleared first, so after an exception it keeps
        /// only the entries added before it.
        /// </summary>
        private void UpdateRemoteShareListView()
        {
            ListViewClear(listViewRemoteShare);
            // The sort is in place and ordinal on the whole entry text. Because the name comes
            // first, entries within each pass appear in name order, and the order of m_listShare
            // changes for every later user.
            m_listShare.Sort();
            string strSharedListFilePath = Application.StartupPath;

            try
            {
                // The file in the startup directory is rewritten from scratch on each call.
                StreamWriter sw = new StreamWriter(strSharedListFilePath + "\\SharedList.lst");

                // Attention: Don't Change the rule of directory and file
                // First Directory and then File
                for (int i = 0; i < m_listShare.Count; i++)
                {
                    string sel = m_listShare[i];
                    string[] strFields = sel.Split(new char[] { ',' });
                    UInt16 uDate = Convert.ToUInt16(strFields[3]);
                    UInt16 uTime = Convert.ToUInt16(strFields[4]);
                    // Each entry is comma-separated as name,size,attribute,date,time,full path;
                    // strFields[3] and strFields[4] are packed 16-bit FAT date and time. The date holds the year
                    // offset from 1980 in bits 9-15, the month in bits 5-8 and the day in bits
                    // 0-4. The time holds the hour in bits 11-15, the minute in bits 5-10 and
                    // seconds/2 in bits 0-4. For example, date 22821 gives (22821>>9)+1980 = 2024,
                    // month 3, day 5, and time 25088 gives 12:16:00. A zero month or day makes the
                    // DateTime constructor throw, and the catch below then reports a file error.
                    DateTime FileTime = new DateTime(((uDate >> 9) + 1980), ((uDate & 0x01E0) >> 5), (uDate & 0x001F), (uTime >> 11), ((uTime & 0x07E0) >> 5), ((uTime & 0x001F) << 1));

                    // Bit 0x10 marks a directory. AddLocalToShareList writes attribute 16 for
                    // directories and 32 for files, matching the 0x10 and 0x20 tests.
                    if ((Convert.ToByte(strFields[2]) & 0x10) == 0x10)
                    {
                        // The "." and ".." entries are shown neither in the view nor in the file.
                        if (strFields[0] != "." && strFields[0] != "..")
                        {
                            ListViewAdd4(strFields[0], "", FileTime.ToString(), strFields[5], 1, listViewRemoteShare);
                            sw.WriteLine(sel);
                        }
                    }
                }


                // Second pass for files. An entry with neither bit appears in neither pass, and
                // one with both bits appears in both.
                for (int i = 0; i < m_listShare.Count; i++)
                {
                    string sel = m_listShare[i];
                    string[] strFields = sel.Split(new char[] { ',' });
                    UInt16 uDate = Convert.ToUInt16(strFields[3]);
                    UInt16 uTime = Convert.ToUInt16(strFields[4]);
                    DateTime FileTime = new DateTime(((uDate >> 9) + 1980), ((uDate & 0x01E0) >> 5), (uDate & 0x001F), (uTime >> 11), ((uTime & 0x07E0) >> 5), ((uTime & 0x001F) << 1));

                    if ((Convert.ToByte(strFields[2]) & 0x20) == 0x20)
                    {
                        // Files get image index 2 and show their size, while directories get index
                        // 1 and an empty size.
                        ListViewAdd4(strFields[0], strFields[1], FileTime.ToString(), strFields[5], 2, listViewRemoteShare);
                        sw.WriteLine(sel);
                    }
                }
                sw.Close();
            }
            catch
            {
                // Any exception here ends up in this box: a failed file open, a number that does
                // not parse, or an invalid date.
                MessageBox.Show("Access File Error : " + strSharedListFilePath + "\\SharedList.lst");
            }
        }

        /// <summary>
        /// The name comparison ignores case, but the attribute string must match exactly. The full
        /// path is not compared, so an item with the same name from another directory counts as
        /// already shared.
        /// </summary>
        private bool IsAlreadyInShareList(string strToCheck, string strDirOrFile)
        {
            for (int i = 0; i < m_listShare.Count; i++)
            {
                string sel = m_listShare[i];
                string[] strFields = sel.Split(new char[] { ',' });
                if (strFields.Length > 0 && strFields[0].ToUpper() == strToCheck.ToUpper() && strDirOrFile == strFields[2])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the selected local items to m_listShare as name,size,attribute,date,time,full path
        /// entries. It stops at the first name that CheckFileChar rejects, keeping the items added
        /// before it.
        /// </summary>
        private void AddLocalToShareList()
        {
            // m_bShareListLock is a busy-wait flag; the lock makes its check and its set one
            // step, and the loop spins the CPU while it waits.
            lock (m_objShareListSync)
            {
                while (m_bShareListLock) ;
                m_bShareListLock = true;
            }
            for (int i = 0; i < listViewLocalShare.SelectedItems.Count; i++)
            {
                int bValid = 0;
                // A negative result and a zero result each stop the loop with their own message;
                // only a positive result lets the item be added.
                bValid = CheckFileChar(listViewLocalShare.SelectedItems[i].Text);
                if (bValid < 0)
                {
                    MsgThreadStop();
                    MessageBox.Show(CLangGlobal.m_dictLanguage["63"], "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;
                }
                else if (bValid == 0)
                {
                    MsgThreadStop();
                    MessageBox.Show(CLangGlobal.m_dictLanguage["64"], "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    break;
                }
                else
                {
                    // With no current directory, valid selections are passed over without a
                    // message.
                    if (m_strCurLocalShareDir != "")
                    {
                        FileInfo fileinfo = new FileInfo(m_strCurLocalShareDir + listViewLocalShare.SelectedItems[i].Text);
                        int nDate;
                        int nTime;

                        if ((fileinfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            if (!IsAlreadyInShareList(listViewLocalShare.SelectedItems[i].Text, "16"))
                            {
                                // Packs the date the same way the FAT date is read back. For
                                // example, 5 March 2024 gives (44<<9)|(3<<5)|5 = 22629, and
                                // 12:16:59 gives (12<<11)|(16<<5)|29 = 25117, which reads back as
                                // 12:16:58.
                                nDate = (((fileinfo.LastWriteTime.Year - 1980) << 9) |
                                            ((fileinfo.LastWriteTime.Month) << 5) |
                                            (fileinfo.LastWriteTime.Day));

                                nTime = (((fileinfo.LastWriteTime.Hour) << 11) |
                                            ((fileinfo.LastWriteTime.Minute) << 5) |
                                            ((fileinfo.LastWriteTime.Second) / 2));

                                // Directory entries always record a size of 0.
                                m_listShare.Add(listViewLocalShare.SelectedItems[i].Text + ",0,16," +
                                    Convert.ToString(nDate) + "," + Convert.ToString(nTime) + "," +
                                    m_strCurLocalShareDir + listViewLocalShare.SelectedItems[i].Text);
                            }
                        }
                        else
                        {
                            if (!IsAlreadyInShareList(listViewLocalShare.SelectedItems[i].Text, "32"))
                            {
                                nDate = (((fileinfo.LastWriteTime.Year - 1980) << 9) |
                                            ((fileinfo.LastWriteTime.Month) << 5) |
                                            (fileinfo.LastWriteTime.Day));

                                nTime = (((fileinfo.LastWriteTime.Hour) << 11) |
                                            ((fileinfo.LastWriteTime.Minute) << 5) |
                                            ((fileinfo.LastWriteTime.Second) / 2));

                                m_listShare.Add(listViewLocalShare.SelectedItems[i].Text + "," + Convert.ToString(fileinfo.Length) +
                                    ",32," + Convert.ToString(nDate) + "," + Convert.ToString(nTime) + "," +
                                    m_strCurLocalShareDir + listViewLocalShare.SelectedItems[i].Text);
                            }
                        }
                    }
                }
            }
            // The view and SharedList.lst are rebuilt before the flag is released, so no other
            // list edit runs in the middle.
            UpdateRemoteShareListView();
            m_bShareListLock = false;
        }

        /// <summary>
        /// Removes the first entry with exactly 6 fields whose name matches exactly,
        /// case-sensitively, and whose attribute string matches. Other duplicates stay in the list.
        /// </summary>
        private void RemoveFromShareList(string strFileName, string strDirOrFile)
        {
            lock (m_objShareListSync)
            {
                while (m_bShareListLock) ;
                m_bShareListLock = true;
            }

            for (int i = 0; i < m_listShare.Count; i++)
            {
                string sel = m_listShare[i];
                string[] strFields = sel.Split(new char[] { ',' });
                if (strFields.Length == 6 && strFields[0] == strFileName && strFields[2] == strDirOrFile)
                {
                    m_listShare.RemoveAt(i);
                    break;
                }
            }
            m_bShareListLock = false;
        }

        /// <summary>
        /// Returns false for an empty name without calling Path.GetFullPath.
        /// </summary>
        private bool IsDNCFileOpened(string strName)
        {
            // Paths are compared in their full form, so the same file is found whatever form its
            // path was built in.
            if (strName != "" && m_listDNCFiles.ConvertAll(Path.GetFullPath).IndexOf(Path.GetFullPath(strName)) != -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the selected entries of listViewRemoteShare from m_listShare. Items that exist
        /// and are open as DNC files need a confirmation first, while entries whose path no longer
        /// exists are removed directly. The view and SharedList.lst are rebuilt once at the end.
        /// </summary>
        private void RemoveFromShareListView()
        {
            for (int i = 0; i < listViewRemoteShare.SelectedItems.Count; i++)
            {
                if (listViewRemoteShare.SelectedItems[i].ImageIndex == 1)
                {
                    bool flag = false;

                    DirectoryInfo fInfo = new DirectoryInfo(GetShareFileFullName(listViewRemoteShare.SelectedItems[i].Text, m_listShare));
                    if (fInfo.Exists)
                    {
                        // Every file under the directory is checked, subdirectories included.
                        string[] files = System.IO.Directory.GetFiles(GetShareFileFullName(listViewRemoteShare.SelectedItems[i].Text, m_listShare), "*.*", SearchOption.AllDirectories);
                        foreach (string filename in files)
                        {
                            if (IsDNCFileOpened(filename))
                            {
                                // Both dialog threads end before the box appears. Button2 is the
                                // default, so pressing Enter chooses Cancel.
                                ProgressThreadStop();
                                MsgThreadStop();
                                if (System.Windows.Forms.MessageBox.Show(CLangGlobal.m_dictLanguage["46"], "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                                {
                                    // OK moves on to the next file.
                                    continue;
                                }
                                else
                                {
                                    // Cancel stops the scan and keeps the directory entry shared.
                                    flag = true;
                                    break;
                                }
                            }
                            RemoveFromShareList(listViewRemoteShare.SelectedItems[i].Text, "32");
                        }
                        if (!flag)
                        {
                            RemoveFromShareList(listViewRemoteShare.SelectedItems[i].Text, "16");
                        }
                    }
                    else
                    {
                        // A shared directory that no longer exists on disk is removed without any
                        // check.
                        RemoveFromShareList(listViewRemoteShare.SelectedItems[i].Text, "16");
                    }
                }
                else if (listViewRemoteShare.SelectedItems[i].ImageIndex == 2) // file image
                {
                    FileInfo fInfo = new FileInfo(GetShareFileFullName(listViewRemoteShare.SelectedItems[i].Text, m_listShare));
                    if (fInfo.Exists)
                    {
                        // An open file is removed only after OK, while a closed one is removed
                        // directly.
                        if (IsDNCFileOpened(GetShareFileFullName(listViewRemoteShare.SelectedItems[i].Text, m_listShare)))
                        {
                            ProgressThreadStop();
                            MsgThreadStop();
                            if (System.Windows.Forms.MessageBox.Show(CLangGlobal.m_dictLanguage["46"], "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.OK)
                            {
                                RemoveFromShareList(listViewRemoteShare.SelectedItems[i].Text,"32");
                            }
                        }
                        else
                        {
                            RemoveFromShareList(listViewRemoteShare.SelectedItems[i].Text, "32");
                        }
                    }
                    else
                    {
                        // A shared file that no longer exists on disk is removed without any
                        // check.
                        RemoveFromShareList(listViewRemoteShare.SelectedItems[i].Text, "32");
                    }
                }
            }
            UpdateRemoteShareListView();
        }

        /// <summary>
        /// Shares the selected local items and broadcasts the update while the message dialog is
        /// shown. With nothing selected, the dialog only opens and closes.
        /// </summary>
        private void buttonShare_Click(object sender, System.EventArgs e)
        {
            MsgThreadStart(CLangGlobal.m_dictLanguage["57"]);
            if (listViewLocalShare.SelectedItems.Count > 0)
            {
                AddLocalToShareList();
                BroadcastUpdateList("UpdateList", "N:\\");
            }
            // AddLocalToShareList may already have stopped the dialog before its error box, and
            // Join then returns at once.
            MsgThreadStop();
            GC.Collect();
        }

        /// <summary>
        /// The update is broadcast even when nothing was removed.
        /// </summary>
        private void buttonUnshare_Click(object sender, System.EventArgs e)
        {
            MsgThreadStart(CLangGlobal.m_dictLanguage["57"]);
            RemoveFromShareListView();
            BroadcastUpdateList("UpdateList", "N:\\");
            MsgThreadStop();
            GC.Collect();
        }
        #endregion

        /// <summary>
        /// After the user confirms, this stops the worker threads, persists the settings and
        /// releases the mutex. The confirmation is asked only when m_bInitialOK is set.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_bInitialOK)
            {
                if (System.Windows.Forms.MessageBox.Show(CLangGlobal.m_dictLanguage["47"], "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
                else
                {
                    // These flags ask the status worker and the share-file thread to stop. The
                    // loops below poll once a second until both report that they have finished.
                    m_bbackgroundWorkerStatusThread = false;
                    m_bShareFileThreadStop = true;

                    while (m_bThreadRunning)
                    {
                        Thread.Sleep(1000);
                    }
                    while (!m_bbackgroundWorkerStatusStop)
                    {
                        Thread.Sleep(1000);
                    }

                    // This saves the value that backgroundWorker1_RunWorkerCompleted may have
                    // cleared after a failed connection.
                    CNCNetwork.Properties.Settings.Default.m_strDefaultRemoteDir = m_strDefaultRemoteDir;
                    CNCNetwork.Properties.Settings.Default.Save();

                    SaveNetInfo();

                    LogToFile("Stop");

                    // The mutex is released only on the confirmed path.
                    gMutex.m_Mutex.ReleaseMutex();
                }
            }
                
            // Any exception is ignored, for example when the key does not exist. If DeleteSubKey
            // throws, DeleteValue and Close are skipped.
            try
            {
                // Delete Register Information
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser;
                key.DeleteSubKey("CNCNetwork");
                key.DeleteValue("CNCNetworkHandle");
                key.Close();
            }
            catch
            {
            }            
        }

        /// <summary>
        /// The chosen share root is stored in the field and in the settings, and the settings are
        /// saved at once.
        /// </summary>
        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxSharedRoot.Text = folderBrowserDialog1.SelectedPath;
                m_strSharedRoot = textBoxSharedRoot.Text;
                CNCNetwork.Properties.Settings.Default.m_strDefaultShareRoot = textBoxSharedRoot.Text;
                CNCNetwork.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Records the selected host and clears the DNC list and file labels.
        /// </summary>
        private void comboBoxDNCHosts_SelectedIndexChanged(object sender, System.EventArgs e)
	    {
		    m_SelectedHost = comboBoxDNCHosts.Text ;
		    listBoxDNC.Items.Clear();
		    labelFileName.Text		= "";
		    labelTotalLines.Text	= "";
		    labelLineNum.Text	    = "";
            GC.Collect();
	    }

        private void tabPage3_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After confirmation, this stops the share-file listener, applies DHCP or the static IP,
        /// mask and gateway to the selected adaptor, re-reads its configuration and starts a new
        /// listener. Any exception ends in a message box.
        /// </summary>
        private void buttonReconnect_Click(object sender, EventArgs e)
        {
            
            try
            {
                if(System.Windows.Forms.MessageBox.Show(CLangGlobal.m_dictLanguage["48"], "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Cancel)
                {
                    MsgThreadStart(CLangGlobal.m_dictLanguage["57"]);
                    m_bShareFileThreadStop = true;

                    // The stop flag is polled every 100 ms until the listener reports that it is
                    // no longer running.
                    while (m_bThreadRunning)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    
                    if (checkBoxDHCP.Checked == true)
                    {
                        if (comboBoxAdaptors.SelectedIndex >= 0)
                        {
                            StartDHCP(Convert.ToUInt32(m_listNetAdaptorsIndex[comboBoxAdaptors.SelectedIndex]).ToString());// dhcp
                        }
                    }
                    else
                    {
                        if (comboBoxAdaptors.SelectedIndex >= 0)
                        {
                            SetNetConfig(textBoxIP.Text, textBoxMask.Text, textBoxGateway.Text, "", "", m_listNetAdaptorsIndex[comboBoxAdaptors.SelectedIndex].ToString());
                        }
                        
                    }

                    // With no adaptor selected, the index -1 throws here and the catch shows the
                    // exception message.
                    m_listNetAdaptors[comboBoxAdaptors.SelectedIndex] = GetNetConfig(Convert.ToUInt32(m_listNetAdaptorsIndex[comboBoxAdaptors.SelectedIndex]).ToString());
 
                    // The handler is called directly to refill the text boxes and the DHCP box
                    // from the re-read configuration; it does not read its arguments.
                    comboBoxAdaptors_SelectedIndexChanged(this, null);
                    

                    if (comboBoxAdaptors.SelectedIndex >= 0)
                    {
                        m_thisIP = textBoxIP.Text;
                        m_thisPort = textBoxPort.Text;
                        // The new listener uses the IP and port from the text boxes. Its stop flag
                        // is cleared before Start, so it does not exit as soon as it starts.
                        Thread m_ShareFileThread = new Thread(new ThreadStart(ShareFileListenThread));
                        m_bShareFileThreadStop = false;
                        m_ShareFileThread.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                // On this path the dialog is stopped twice; the second Join returns at once.
                MsgThreadStop();
                MessageBox.Show(ex.Message);
            }
            MsgThreadStop();
            
        }

        private void listViewRemoteShare_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void FormMain_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when backgroundWorker1 finishes. It shows the default local directory, broadcasts
        /// the share list and tries the saved remote directory on port 6000.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Update();
            UpdateLocalListView(listView1, m_strDefaultLocalDir);
            BroadcastUpdateList("UpdateList", "N:\\");

            m_strRemoteIPPort = GetRemoteIP(m_strDefaultRemoteDir) + ":6000";

            // Only a saved path whose host part is an IP address is tried on port 6000.
            if (m_strRemoteIPPort.Length > 0 && System.Net.IPAddress.TryParse(GetRemoteIP(m_strDefaultRemoteDir), out System.Net.IPAddress ipDefault))
            {
                RefreshRemoteHostListView();
                UpdateRemoteShareListView();
                MsgThreadStart(CLangGlobal.m_dictLanguage["56"] + " " + GetRemoteIP(m_strDefaultRemoteDir));
                if (ConnectTo(m_strRemoteIPPort, false))
                {
                    UpdateRemoteListView(m_strDefaultRemoteDir);
                    CloseConnect();
                }
                else
                {
                    // After a failed connection the saved remote directory is cleared, and
                    // FormClosing later saves it empty.
                    m_strDefaultRemoteDir = "";
                }
                MsgThreadStop();
            }
        }

        /// <summary>
        /// Opens the text editor as a modal dialog on the first selected local file, or with no
        /// file set when nothing is selected. The local listing is then re-read, since the editor
        /// may have changed files.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            frmEditor = new HugeTextEditor.FormMain();
            frmEditor.SetGlobalFont((Font)GlobalParam.font);
            if (listView1.SelectedItems.Count > 0)
            {
                frmEditor.m_strCurFilePath = m_strCurDir + listView1.SelectedItems[0].Text;
                // The editor is told whether the file is one of the open DNC files.
                frmEditor.m_bDNCFile = IsDNCFileOpened(frmEditor.m_strCurFilePath);
            }

            frmEditor.ShowDialog();
            frmEditor.Dispose();
            frmEditor = null;
            GC.Collect();
            UpdateLocalListView(listView1, m_strCurDir);
        }

        /// <summary>
        /// Copies the cached settings of the selected adaptor into the text boxes and the DHCP box.
        /// </summary>
        private void comboBoxAdaptors_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (comboBoxAdaptors.SelectedIndex >= 0)
            {
                textBoxIP.Text = m_listNetAdaptors[comboBoxAdaptors.SelectedIndex].strIP;
                textBoxGateway.Text = m_listNetAdaptors[comboBoxAdaptors.SelectedIndex].strGateway;
                textBoxMask.Text = m_listNetAdaptors[comboBoxAdaptors.SelectedIndex].strMask;
                tbMAC.Text = m_listNetAdaptors[comboBoxAdaptors.SelectedIndex].strMAC;
                // The index is only stored in the settings here; it is written to disk when
                // Settings.Save runs.
                CNCNetwork.Properties.Settings.Default.m_nSelectedNetAdaptorIndex = comboBoxAdaptors.SelectedIndex;
                // Changing Checked raises checkBoxDHCP_CheckedChanged, which enables or disables
                // the address boxes to match.
                if (m_listNetAdaptors[comboBoxAdaptors.SelectedIndex].bDHCPEnabled == true)
                {
                    checkBoxDHCP.Checked = true;
                }
                else
                {
                    checkBoxDHCP.Checked = false;
                }
            }
        }

        /// <summary>
        /// With DHCP on, the IP, mask and gateway boxes are disabled because those values come from
        /// DHCP.
        /// </summary>
        private void checkBoxDHCP_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDHCP.Checked == true)
            {
                textBoxIP.Enabled = false;
                textBoxMask.Enabled = false;
                textBoxGateway.Enabled = false;
            }
            else
            {
                textBoxIP.Enabled = true;
                textBoxMask.Enabled = true;
                textBoxGateway.Enabled = true;
            }
        }

        /// <summary>
        /// Writes IPInfos.xml in the startup directory, overwriting it, under m_lockSettings. The
        /// file holds a Settings root with one Info1..InfoN element per adaptor, followed by an
        /// InputIPAddress element. For example, two adaptors and one entered address give Info1,
        /// Info2 and InputIPAddress/Info1.
        /// </summary>
        private void SaveNetInfo()
        {
            lock (m_lockSettings)
            {
                string strSettingsPath = Application.StartupPath;
                // With a null encoding, XmlTextWriter writes UTF-8.
                XmlTextWriter w = new XmlTextWriter(strSettingsPath + "\\IPInfos.xml", null);
                w.Formatting = Formatting.Indented;
                w.WriteStartElement("Settings");

                for (int i = 0; i < m_listNetInfo.Count; i++)
                {
                    w.WriteStartElement("Info" + (i + 1).ToString());

                    // Null strings are written as empty elements.
                    w.WriteStartElement("MAC"); w.WriteString(m_listNetInfo[i].strMAC ?? ""); w.WriteEndElement();
                    w.WriteStartElement("IP"); w.WriteString(m_listNetInfo[i].strIP ?? ""); w.WriteEndElement();
                    w.WriteStartElement("Mask"); w.WriteString(m_listNetInfo[i].strMask ?? ""); w.WriteEndElement();
                    w.WriteStartElement("Gateway"); w.WriteString(m_listNetInfo[i].strGateway ?? ""); w.WriteEndElement();
                    w.WriteStartElement("DN1"); w.WriteString(m_listNetInfo[i].strDN1 ?? ""); w.WriteEndElement();
                    w.WriteStartElement("DN2"); w.WriteString(m_listNetInfo[i].strDN2 ?? ""); w.WriteEndElement();
                    // Every adaptor element gets the same port, the one in textBoxPort.
                    w.WriteStartElement("PORT"); w.WriteString(this.textBoxPort.Text ?? ""); w.WriteEndElement();
                    w.WriteStartElement("DHCP"); if(m_listNetInfo[i].bDHCPEnabled){w.WriteString("1");}else{w.WriteString("0"); } w.WriteEndElement();
                    w.WriteEndElement();
                }
                // Save list of input IP address
                w.WriteStartElement("InputIPAddress");
                // Numbering starts again at Info1 inside InputIPAddress.
                for (int i = 0; i < GlobalVar.m_CNCIPAddress.Count; i++)
                {
                    w.WriteStartElement("Info" + (i + 1).ToString());
                    w.WriteStartElement("IP"); w.WriteString(GlobalVar.m_CNCIPAddress[i] ?? ""); w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteEndElement();

                w.WriteEndElement();
                // Close flushes the writer, so the file is complete only after this line.
                w.Close();
            }
        }
    }
}
