/*
 * Browses, uploads to, deletes from and downloads from a remote device's storage over a command
 * connection, alongside the local list view. Remote locations are kept as display paths such as
 * "\host\CF:\prog\" in m_strCurRemoteDir. GetRemotePath drops the host to give "CF:\prog\", and
 * GetRealRemotePath maps the drive label to give "B:\prog\", the form passed to CmdList, CmdSTOR,
 * CmdRMD, CmdDELE and CmdRETR. Listing rows are comma-separated as name, size, attribute bits,
 * packed date and packed time. An upload runs UploadFile, then StoreAllLocalSelectedFile, then
 * StoreDirectory, and CProgressGlobal.m_bBreak and m_bStopStoreDirectory cut that walk short.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using Microsoft.Win32;
using System.Management;

namespace TelroRo
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        #region Private Function
        /// <summary>
        /// Rebuilds listView2 for a display path and then records that path as the current remote
        /// folder. For example, "\host\CF:\prog\" splits to "", "host", "CF:" and "prog", so
        /// strCurDir becomes "\host\CF:\prog\" and strCurDir2 becomes "B:\prog\". Any exception is
        /// swallowed by the empty catch, which skips the final assignments and leaves the previous
        /// current folder and text box unchanged.
        /// </summary>
        private void UpdateRemoteListView(string strUpdate)
        {
            try
            {
                // The path has the form "\\host\CF:\dir\...". After the split, index 0 is empty,
                // 1 is the host, 2 and on are the drive and folders. A bare host gives length 2
                // and shows the drive root list.
                String[] strSplit = strUpdate.TrimEnd('\\').Split('\\');
                // Only nonempty segments are joined, each followed by one backslash, so doubled or
                // missing separators in the input come out normalized with a leading and a
                // trailing backslash.
                String strCurDir = "\\";
                String strCurDir2 = "";

                foreach (String s in strSplit)
                {
                    if (s != "")
                    {
                        strCurDir = strCurDir + s + "\\";
                    }
                }

                if (strSplit.Length > 2)
                {
                    // Only the exact label "CF:" maps to B:\; every other drive label, "USB:"
                    // included, maps to D:\.
                    if (strSplit[2] == "CF:")
                    {
                        strCurDir2 = "B:\\";
                    }
                    else
                    {
                        strCurDir2 = "D:\\";
                    }
                    for (int i = 3; i < strSplit.Length; i++)
                    {
                        if (strSplit[i] != "")
                        {
                            strCurDir2 = strCurDir2 + strSplit[i] + "\\";
                        }
                    }
                }

                // At host level the connection is opened only as a check; if it fails, the method
                // returns before any state or view changes.
                if (strSplit.Length == 2)
                {
                    if (!ConnectTo(m_strRemoteIPPort, false))
                    {
                        return;
                    }
                    // The string encoding is refreshed from the connected device each time a host
                    // is entered.
                    GlobalVar.StringEncoding = GetCNCEncoding();
                    // The IP is recorded only when arriving from the host list, where the current
                    // folder is empty. New IPs go to the front and the list is cut to five
                    // entries, while an IP already present keeps its place.
                    if (m_strCurRemoteDir == "")
                    {
                        String ip = GetRemoteIP(strUpdate);
                        if (!GlobalVar.m_CNCIPAddress.Contains(ip))
                        {
                            GlobalVar.m_CNCIPAddress.Insert(0, ip);
                            if (GlobalVar.m_CNCIPAddress.Count > 5)
                            {
                                GlobalVar.m_CNCIPAddress.RemoveRange(5, GlobalVar.m_CNCIPAddress.Count - 5);
                            }
                        }
                    }
                    listView2.Items.Clear();
                    // A host's top level always shows the single "CF:\" entry with image 0,
                    // whatever drives the device has.
                    listView2.Items.Add("CF:\\", 0);
                }
                else if (strCurDir2 != "")
                {
                    List<string> listResult = new List<string>();
                    listView2.Items.Clear();
                    if (strSplit.Length > 2)
                    {
                        // The result of ConnectTo is not checked here; a failed connection shows
                        // up as CmdList returning false and the message branch below.
                        ConnectTo(m_strRemoteIPPort, false);
                    }
                    if (CmdList(strCurDir2 + "*.*", listResult))
                    {
                        // Sorting the whole row text orders entries by name first, before
                        // TrimOFile processes the list.
                        listResult.Sort();
                        TrimOFile(listResult);

                        // Folder rows are added only when the path ends at the drive (split length
                        // 3). Inside a folder, only files are listed, which matches the depth
                        // limit in IntoRemoteDirectory.
                        if (strSplit.Length < 4)
                        {
                            for (int iDir = 0; iDir < listResult.Count; iDir++)
                            {
                                String strFile = listResult[iDir];
                                // Fields are 0 name, 1 size, 2 attribute bits, 3 packed date and 4
                                // packed time. A row with fewer than five fields throws, and the
                                // outer catch then abandons the whole update.
                                String[] strFileSplit = strFile.Split(',');
                                if (!IsVisibleDirectory(strFileSplit[0]))
                                {
                                    continue;
                                }

                                int nDate;
                                int nTime;

                                // An unparseable date or time becomes 0, which the clamps below
                                // turn into 1 January 1980 at 00:00:00.
                                if (!int.TryParse(strFileSplit[3], out nDate))
                                {
                                    nDate = 0;
                                }
                                if (!int.TryParse(strFileSplit[4], out nTime))
                                {
                                    nTime = 0;
                                }

                                // The date uses the FAT packing: years since 1980 in bits 9 and
                                // up, month in bits 5 to 8, and day in bits 0 to 4. For example,
                                // 21103 gives 21103 >> 9 = 41, so 2021; (21103 & 0x1ff) >> 5 = 3;
                                // and 21103 & 0x1f = 15.
                                int iYear = (nDate >> 9) + 1980;
                                if (iYear < 1980)
                                {
                                    iYear = 1980;
                                }

                                int iMonth = (nDate & 0x1ff) >> 5;
                                if (iMonth < 1)
                                {
                                    iMonth = 1;
                                }
                                if (iMonth > 12)
                                {
                                    iMonth = 12;
                                }

                                int iDay = nDate & 0x1f;
                                if (iDay < 1)
                                {
                                    iDay = 1;
                                }
                                if (iDay > 31)
                                {
                                    iDay = 31;
                                }

                                // Time packing puts the hour in bits 11 and up, the minute in bits
                                // 5 to 10, and seconds divided by two in bits 0 to 4. For example,
                                // 27434 gives 13, 25 and 10 * 2 = 20, so 13:25:20. An hour above
                                // 23 resets to 0 instead of clamping.
                                int iHour = nTime >> 11;
                                if (iHour < 0)
                                {
                                    iHour = 0;
                                }
                                if (iHour > 23)
                                {
                                    iHour = 0;
                                }

                                int iMinute = (nTime & 0x7ff) >> 5;
                                if (iMinute < 0)
                                {
                                    iMinute = 0;
                                }
                                if (iMinute > 59)
                                {
                                    iMinute = 59;
                                }

                                // Seconds are stored in two-second steps, so the shift yields even
                                // values up to 62, and the clamp keeps them within 59.
                                int iSecond = ((nTime & 0x1f) << 1);
                                if (iSecond < 0)
                                {
                                    iSecond = 0;
                                }
                                if (iSecond > 59)
                                {
                                    iSecond = 59;
                                }

                                DateTime time = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);
                                // Attribute bit 0x10 marks a folder, shown with image 1 and an
                                // empty size column. The "." and ".." entries are left out so that
                                // navigation relies on the parent button.
                                if ((Convert.ToUInt32(strFileSplit[2]) & 0x10) == 0x10)
                                {
                                    if (strFileSplit[0] != "." && strFileSplit[0] != "..")
                                    {
                                        ListViewItem item = listView2.Items.Add(strFileSplit[0], 1);
                                        item.SubItems.Add("");
                                        item.SubItems.Add(time.ToString());
                                    }
                                }
                            }
                        }

                        // This second pass over the same sorted list adds the files, so all
                        // folders appear above all files in the view.
                        for (int iFile = 0; iFile < listResult.Count; iFile++)
                        {
                            String strFile = listResult[iFile];
                            String[] strFileSplit = strFile.Split(',');
                            if (!IsVisibleFile(strFileSplit[0]))
                            {
                                continue;
                            }

                            int nDate;
                            int nTime;

                            if (!int.TryParse(strFileSplit[3], out nDate))
                            {
                                nDate = 0;
                            }
                            if (!int.TryParse(strFileSplit[4], out nTime))
                            {
                                nTime = 0;
                            }

                            int iYear = (nDate >> 9) + 1980;
                            if (iYear < 1980)
                            {
                                iYear = 1980;
                            }

                            int iMonth = (nDate & 0x1ff) >> 5;
                            if (iMonth < 1)
                            {
                                iMonth = 1;
                            }
                            if (iMonth > 12)
                            {
                                iMonth = 12;
                            }

                            int iDay = nDate & 0x1f;
                            if (iDay < 1)
                            {
                                iDay = 1;
                            }
                            if (iDay > 31)
                            {
                                iDay = 31;
                            }

                            int iHour = nTime >> 11;
                            if (iHour < 0)
                            {
                                iHour = 0;
                            }
                            if (iHour > 23)
                            {
                                iHour = 0;
                            }

                            int iMinute = (nTime & 0x7ff) >> 5;
                            if (iMinute < 0)
                            {
                                iMinute = 0;
                            }
                            if (iMinute > 59)
                            {
                                iMinute = 59;
                            }

                            int iSecond = ((nTime & 0x1f) << 1);
                            if (iSecond < 0)
                            {
                                iSecond = 0;
                            }
                            if (iSecond > 59)
                            {
                                iSecond = 59;
                            }

                            DateTime time = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond);
                            // Only rows with bit 0x20 are shown as files, with image 2 and the
                            // size column. A row with neither 0x10 nor 0x20 never appears.
                            if ((Convert.ToUInt32(strFileSplit[2]) & 0x20) == 0x20)
                            {
                                ListViewItem item = listView2.Items.Add(strFileSplit[0], 2);
                                item.SubItems.Add(strFileSplit[1]);
                                item.SubItems.Add(time.ToString());
                            }
                        }
                    }
                    else
                    {
                        // When the listing fails, the message thread is stopped and the connection
                        // closed before the modal message. CloseConnect runs again right after on
                        // both paths.
                        MsgThreadStop();
                        CloseConnect();
                        MessageBox.Show(CLangGlobal.m_dictLanguage["61"]);
                    }
                    CloseConnect();
                    listView2.Update();
                }

                m_strCurRemoteDir = strCurDir;
                textBoxCNC.Text = m_strCurRemoteDir;
                // The untrimmed argument is kept as the default folder, while m_strCurRemoteDir
                // holds the normalized form.
                m_strDefaultRemoteDir = strUpdate;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the segment after the first backslash, so "\host\CF:\" gives "host". A string
        /// with no backslash gives "".
        /// </summary>
        private String GetRemoteIP(String strIP)
        {
            String[] strSplit = strIP.Split('\\');
            if (strSplit.Length > 1)
            {
                return strSplit[1];
            }
            else
            {
                return "";
            }
        }
        #endregion

        #region Event Function
        /// <summary>
        /// A preview path is written to the text box only at the host list (empty current folder).
        /// Inside a host, the box keeps showing the current folder.
        /// </summary>
        private void listView2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView2.SelectedItems.Count > 0 && m_strCurRemoteDir == "")
            {
                textBoxCNC.Text = m_strCurRemoteDir + listView2.SelectedItems[0].Text + "\\";
            }
        }

        /// <summary>
        /// Opens the selected entry unless it is a file (image 2). The depth check admits host,
        /// drive and one folder: "\host\CF:\prog" splits into 4 parts and is entered, while a
        /// folder inside "prog" would split into 5 and is ignored.
        /// </summary>
        private void IntoRemoteDirectory()
        {
            if (listView2.SelectedItems.Count > 0)
            {
                ListViewItem selectedDirectory = listView2.SelectedItems[0];
                if (selectedDirectory.ImageIndex != 2)
                {
                    String strFullDir = m_strCurRemoteDir + listView2.SelectedItems[0].Text;
                    if (strFullDir.Split('\\').Length < 5)
                    {
                        // The connection target is rebuilt on each navigation from the host
                        // segment of the combined path, with port 6000 appended.
                        m_strRemoteIPPort = GetRemoteIP(m_strCurRemoteDir + listView2.SelectedItems[0].Text) + ":6000";
                        string selectedDir = m_strCurRemoteDir + listView2.SelectedItems[0].Text;
                        UpdateRemoteListView(selectedDir);
                    }
                }
            }
        }

        private void listView2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            IntoRemoteDirectory();
        }

        /// <summary>
        /// Moves one level up. For "\host\CF:\prog\", the split has 4 parts, and dropping the last
        /// rebuilds "\host\CF:\" for UpdateRemoteListView. A bare host path (2 parts) goes back to
        /// the host list and clears the connection target.
        /// </summary>
        private void buttonRemoteParent_Click(object sender, EventArgs e)
        {
            if (m_strCurRemoteDir != "")
            {
                String[] strSplit = m_strCurRemoteDir.TrimEnd('\\').Split('\\');
                String strCurDir = "\\";

                if (strSplit.Length == 2)
                {
                    m_strCurRemoteDir = "";
                    m_strRemoteIPPort = "";
                    textBoxCNC.Text = "";
                    RefreshRemoteHostListView();
                }
                else
                {
                    for (int i = 0; i < strSplit.Length - 1; i++)
                    {
                        if (strSplit[i] != "")
                        {
                            strCurDir = strCurDir + strSplit[i] + "\\";
                        }
                    }
                    UpdateRemoteListView(strCurDir);
                }
            }

            // Whatever folder is now current, including the empty host-list state, is saved as the
            // default in the application settings. If UpdateRemoteListView failed, the previous
            // folder is the one saved.
            this.m_strDefaultRemoteDir = m_strCurRemoteDir;
            CNCNetwork.Properties.Settings.Default.m_strDefaultRemoteDir = m_strDefaultRemoteDir;
            CNCNetwork.Properties.Settings.Default.Save();
        }
        #endregion

        #region Customer Function
        /// <summary>
        /// Drops the leading empty part and the host. For example, "\host\CF:\prog\" gives
        /// "CF:\prog\", while a bare host or an empty path gives "".
        /// </summary>
        private String GetRemotePath(String strPathToParse)
        {
            String[] strSplit = strPathToParse.TrimEnd('\\').Split('\\');
            String strTemp = "";
            if (strSplit.Length > 2)
            {
                for (int i = 2; i < strSplit.Length; i++)
                {
                    strTemp = strTemp + strSplit[i] + "\\";
                }
                return strTemp;
            }
            return "";
        }

        /// <summary>
        /// Maps the drive label to its device drive. "CF:\prog\" gives "B:\prog\", "USB:\a" gives
        /// "D:\a\", and an unknown label is dropped, leaving a relative path such as "a\". An empty
        /// input gives "".
        /// </summary>
        private String GetRealRemotePath(String strRemotePath)
        {
            String[] strSplit = strRemotePath.TrimEnd('\\').Split('\\');
            String strTemp = "";
            if (strSplit.Length >= 1)
            {
                if (strSplit[0] == "CF:")
                {
                    strTemp = "B:\\";
                }
                else if (strSplit[0] == "USB:")
                {
                    strTemp = "D:\\";
                }
                for (int i = 1; i < strSplit.Length; i++)
                {
                    strTemp = strTemp + strSplit[i] + "\\";
                }
                return strTemp;
            }
            return "";
        }

        /// <summary>
        /// Returns the leading segment, so "CF:\prog\" gives "CF:". UploadFile compares it against
        /// the two known labels.
        /// </summary>
        private String GetRemoteDrive(String strPathToParse)
        {
            String[] strSplit = strPathToParse.TrimEnd('\\').Split('\\');
            if (strSplit.Length >= 1)
            {
                return strSplit[0];
            }
            return "";
        }

        /// <summary>
        /// Drops the first segment and rejoins the rest with trailing backslashes. For example,
        /// "C:\a\b" gives "a\b\".
        /// </summary>
        private String GetLocalPath(String strPathToParse)
        {
            String[] strSplit = strPathToParse.TrimEnd('\\').Split('\\');
            String strTemp = "";
            if (strSplit.Length > 1)
            {
                for (int i = 1; i < strSplit.Length; i++)
                {
                    strTemp = strTemp + strSplit[i] + "\\";
                }
                return strTemp;
            }
            return "";
        }

        #region Store Local Files Or Directory
        /// <summary>
        /// Adds the lengths of all non-hidden, non-system files and recurses into every subfolder,
        /// hidden or not. Exceptions from the directory APIs propagate to the caller.
        /// </summary>
        private long GetDirectorySize(String strDir)
        {
            String[] fileArray = Directory.GetFiles(strDir, "*.*");
            long fileSize = 0;
            foreach (String file in fileArray)
            {
                FileInfo fi = new FileInfo(file);
                if (((fi.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                    && ((fi.Attributes & FileAttributes.System) != FileAttributes.System))
                {
                    fileSize = fileSize + fi.Length;
                }
            }
            String[] subDir = Directory.GetDirectories(strDir);
            foreach (String subDirectory in subDir)
            {
                fileSize = fileSize + GetDirectorySize(subDirectory);
            }
            return fileSize;
        }

        /// <summary>
        /// Sums the local selection for the free-space check. Folders are measured recursively,
        /// plain files by length, and hidden or system entries add nothing.
        /// </summary>
        private long GetLocalSelectedFileSize()
        {
            long size = 0;
            for (int i = 0; i < listView1.SelectedItems.Count; i++)
            {
                FileInfo fi = new FileInfo(m_strCurDir + listView1.SelectedItems[i].Text);
                if ((fi.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden && (fi.Attributes & FileAttributes.System) != FileAttributes.System && (fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    size = size + GetDirectorySize(m_strCurDir + listView1.SelectedItems[i].Text);
                }
                else if ((fi.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden
                      && (fi.Attributes & FileAttributes.System) != FileAttributes.System 
                      && (fi.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                {
                    size = size + fi.Length;
                }
            }
            return size;
        }

        /// <summary>
        /// Recursively uploads a local folder. The caller must clear m_bStopStoreDirectory first,
        /// because a set flag makes every call return false at once. A failed upload sets the flag
        /// and returns false up the whole recursion. A user break via m_bBreak only ends the loops,
        /// and the method still returns true.
        /// </summary>
        private bool StoreDirectory(String strSrcDir, String strDstDir)
        {
            String[] fileArray = Directory.GetFiles(strSrcDir, "*.*");
            if(m_bStopStoreDirectory)
            {
                return false;
            }
            // The remote folder is created before its contents are sent, and the result of CmdMKD
            // is not checked.
            CmdMKD(strDstDir);
            foreach (String file in fileArray)
            {
                if(CProgressGlobal.m_bBreak)
                {
                    break;
                }
                FileInfo fi = new FileInfo(file);
                if (((fi.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden) 
                    && ((fi.Attributes & FileAttributes.System) != FileAttributes.System))
                {
                    // Trimming and then appending one backslash makes the destination correct
                    // whether or not strDstDir already ends with a separator.
                    if (!CmdSTOR(file, strDstDir.TrimEnd('\\') + "\\" + fi.Name))
                    {
                        m_bStopStoreDirectory = true;
                        return false;
                    }
                }
            }

            String[] subDir = Directory.GetDirectories(strSrcDir);
            foreach (String subDirectory in subDir)
            {
                if (CProgressGlobal.m_bBreak)
                {
                    break;
                }
                DirectoryInfo di = new DirectoryInfo(subDirectory);
                if (!StoreDirectory(subDirectory, strDstDir.TrimEnd('\\') + '\\' + di.Name + '\\'))
                {
                    m_bStopStoreDirectory = true;
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region Check Remote FTP Permission
        /// <summary>
        /// Returns -1 when the remote listing fails or does not yield exactly one row. It returns 1
        /// when a local folder meets a remote row with bit 0x20, or when a local entry with the
        /// Archive flag meets a remote row with bit 0x10. In every other case it returns 0. The
        /// caller treats 1 as a blocking kind conflict and 0 as a name already present.
        /// </summary>
        private int CheckRemoteAttribute(String strLocalFileName, String strRemoteFileName)
        {
            FileInfo fi = new FileInfo(strLocalFileName);
            List<String> listResult = new List<String>();
            if (CmdList(strRemoteFileName, listResult) && listResult.Count == 1)
            {
                String strFile = listResult[0];
                String[] strFileSplit = strFile.Split(',');
                if (((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory && (Convert.ToByte(strFileSplit[2]) & 0x20) == 0x20)
                  || ((fi.Attributes & FileAttributes.Archive) == FileAttributes.Archive && (Convert.ToByte(strFileSplit[2]) & 0x10) == 0x10))
                {
                    return 1;
                }
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Applies the same comparison as CheckRemoteAttribute, but only when the local path exists
        /// as a file; otherwise it returns -1 without querying the remote side.
        /// </summary>
        private int CheckLocalAttribute(String strLocalFileName, String strRemoteFileName)
        {
            FileInfo fi = new FileInfo(strLocalFileName);
            if (fi.Exists)
            {
                List<String> listResult = new List<String>();
                if (CmdList(strRemoteFileName, listResult) && listResult.Count == 1)
                {
                    String strFile = listResult[0];
                    String[] strFileSplit = strFile.Split(',');
                    if (((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory && (Convert.ToByte(strFileSplit[2]) & 0x20) == 0x20)
                      || ((fi.Attributes & FileAttributes.Archive) == FileAttributes.Archive && (Convert.ToByte(strFileSplit[2]) & 0x10) == 0x10))
                    {
                        return 1;
                    }
                    return 0;
                }
            }
            return -1;   
        }
        #endregion

        #region Check File Char Name
        /// <summary>
        /// Returns -1 for an empty name or one longer than 31 characters, 0 for a name containing a
        /// comma, and 1 otherwise. A comma would break the row split used on listings, so "a,b.nc"
        /// gives 0.
        /// </summary>
        private int CheckFileChar(String strFileName)
        {
            char[] charArrayFileName = strFileName.ToCharArray();
            if(charArrayFileName.Length <= 31 && charArrayFileName.Length > 0)
            {
                if(strFileName.IndexOf(',') != -1)
                {
                    return 0;
                }
            }
            else
            {
                return -1;
            }
            return 1;
        }
        #endregion

        /// <summary>
        /// Uploads each selected local entry into the current remote folder. The batch stops with
        /// false on a kind conflict, on Cancel, or on a bad folder name. A bad file name or a
        /// failed CmdSTOR marks the result false but lets the loop go on. For folders, bRet is
        /// replaced by that folder's StoreDirectory result.
        /// </summary>
        private bool StoreAllLocalSelectedFile()
        {
            bool bRet = true;
            for (int i = 0; i < listView1.SelectedItems.Count; i++)
            {
                if(CProgressGlobal.m_bBreak)
                {
                    break;
                }
                // check remote file name
                int iRet = CheckRemoteAttribute(m_strCurDir + listView1.SelectedItems[i].Text, GetRealRemotePath(GetRemotePath(m_strCurRemoteDir)) + listView1.SelectedItems[i].Text);
                // A conflict between file and folder kinds ends the whole batch, not just this
                // entry.
                if (iRet == 1)
                {
                    ProgressThreadStop();
                    MessageBox.Show(listView1.SelectedItems[i].Text + CLangGlobal.m_dictLanguage["62"] , "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                else if (iRet == 0)
                {
                    // ask for continue
                    DialogResult dr = DialogResult.Yes;
                    ProgressThreadStop();
                    // The prompt text depends on whether the local entry is a file or a folder.
                    if (File.Exists(m_strCurDir + listView1.SelectedItems[i].Text))
                    {
                        dr = MessageBox.Show(listView1.SelectedItems[i].Text + CLangGlobal.m_dictLanguage["79"], "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        dr = MessageBox.Show(listView1.SelectedItems[i].Text + CLangGlobal.m_dictLanguage["80"], "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    }
                    // Yes falls through and overwrites. No restarts the progress display and skips
                    // the entry. Cancel returns with the progress display stopped.
                    if (dr == DialogResult.No)
                    {
                        ProgressThreadStart();
                        continue;
                    }
                    else if (dr == DialogResult.Cancel)
                    {
                        return false;
                    }
                }

                // The progress display is restarted for every entry, so it is running again after
                // any prompt above closed it.
                ProgressThreadStop();
                ProgressThreadStart();

                // Hidden and system entries match neither branch below and are skipped without a
                // message.
                FileInfo fi = new FileInfo(m_strCurDir + listView1.SelectedItems[i].Text);
               
                if (((fi.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden) && ((fi.Attributes & FileAttributes.System) != FileAttributes.System)
                 && ((fi.Attributes & FileAttributes.Directory) != FileAttributes.Directory))
                {
                    iRet = CheckFileChar(listView1.SelectedItems[i].Text);
                    if (iRet < 0)
                    {
                        ProgressThreadStop();
                        MessageBox.Show(CLangGlobal.m_dictLanguage["63"]);
                        bRet = false;
                    }
                    else if (iRet == 0)
                    {
                        ProgressThreadStop();
                        MessageBox.Show(CLangGlobal.m_dictLanguage["64"]);
                        bRet = false;
                    }
                    else if (!CmdSTOR(m_strCurDir + listView1.SelectedItems[i].Text, GetRealRemotePath(GetRemotePath(m_strCurRemoteDir)) + listView1.SelectedItems[i].Text))
                    {
                        bRet = false;
                    }
                }
                else if (((fi.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden) && ((fi.Attributes & FileAttributes.System) != FileAttributes.System) 
                       && ((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory))
                {
                    iRet = CheckFileChar(listView1.SelectedItems[i].Text);
                    if (iRet < 0)
                    {
                        ProgressThreadStop();
                        MessageBox.Show(CLangGlobal.m_dictLanguage["63"]);
                        m_bStopStoreDirectory = true;
                        return false;
                    }
                    else if (iRet == 0)
                    {
                        ProgressThreadStop();
                        MessageBox.Show(CLangGlobal.m_dictLanguage["64"]);
                        m_bStopStoreDirectory = true;
                        return false;
                    }
                    else
                    {
                        // The stop flag is cleared before each folder so that an earlier folder's
                        // failure does not block this one.
                        m_bStopStoreDirectory = false;
                        bRet = StoreDirectory(m_strCurDir + listView1.SelectedItems[i].Text, GetRealRemotePath(GetRemotePath(m_strCurRemoteDir)) + listView1.SelectedItems[i].Text);
                    }
                }
            }
            return bRet;
        }
        #endregion

        #region Delete Local And Remote Customer Function
        /// <summary>
        /// Deletes the selected local plain files. Entries that IsDNCFileOpened reports as open are
        /// skipped with a message, and folders, hidden entries and system entries are left in
        /// place. It returns true in every case.
        /// </summary>
        private bool DeleteSelectedFiles()
        {
            for (int i = 0; i < listView1.SelectedItems.Count; i++)
            {
                if (IsDNCFileOpened(m_strCurDir + listView1.SelectedItems[i].Text))
                {
                    MessageBox.Show(CLangGlobal.m_dictLanguage["72"]);
                    continue;
                }

                try
                {
                    FileInfo fi = new FileInfo(m_strCurDir + listView1.SelectedItems[i].Text);
                    if (((fi.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                        && ((fi.Attributes & FileAttributes.System) != FileAttributes.System)
                        && ((fi.Attributes & FileAttributes.Directory) != FileAttributes.Directory))
                    {
                        File.Delete(m_strCurDir + listView1.SelectedItems[i].Text);
                        listView1.Items.RemoveAt(listView1.SelectedItems[i].Index);
                        // Removing the item also drops it from SelectedItems, so decrementing i
                        // keeps the next selected item at the same index.
                        i--;
                    }
                }
                catch
                {
                    // Any exception from the attribute read or the delete shows a message and
                    // moves on to the next selection.
                    MessageBox.Show("Access File Error");
                    continue;
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes the selected remote entries after a confirmation. Each entry is listed first to
        /// learn its kind: a 0x10 row is removed with CmdRMD and a 0x20 row with CmdDELE. Entries
        /// whose listing fails or returns other than one row are skipped. The first failed removal
        /// returns false at once, and declining the prompt still returns true.
        /// </summary>
        private bool DeleteAllRemoteSelectedFile()
        {
            if (listView2.SelectedItems.Count > 0)
            {
                String[] strSplit = m_strCurRemoteDir.TrimEnd('\\').Split('\\');
                if (strSplit.Length >= 2)
                {
                    MsgThreadStop();
                    if (MessageBox.Show(CLangGlobal.m_dictLanguage["77"], "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        MsgThreadStart(CLangGlobal.m_dictLanguage["57"]);
                        for (int i = 0; i < listView2.SelectedItems.Count; i++)
                        {

                            String remoteDelete = GetRealRemotePath(GetRemotePath(m_strCurRemoteDir)) + listView2.SelectedItems[i].Text;
                            List<String> listResult = new List<String>();
                            if (CmdList(remoteDelete, listResult))
                            {
                                if (listResult.Count == 1)
                                {
                                    String strFile = listResult[0];
                                    String[] strFileSplit = strFile.Split(',');
                                    if ((Convert.ToUInt32(strFileSplit[2]) & 0x10) == 0x10)
                                    {
                                        if (!CmdRMD(GetRealRemotePath(GetRemotePath(m_strCurRemoteDir)) + listView2.SelectedItems[i].Text))
                                        {
                                            return false;
                                        }
                                    }
                                    else if ((Convert.ToUInt32(strFileSplit[2]) & 0x20) == 0x20)
                                    {
                                        if (!CmdDELE(GetRealRemotePath(GetRemotePath(m_strCurRemoteDir)) + listView2.SelectedItems[i].Text))
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                        MsgThreadStop();
                    }
                }
            }
            return true;
        }
        #endregion

        #region Upload Local File To CNC
        /// <summary>
        /// Uploads the local selection into the current remote folder. It requires a remote path
        /// inside a drive and a local folder, connects, reads the free space, and refuses when
        /// GlobalVar.m_bRunning is set or space is short. It then stores the files and refreshes
        /// the remote view.
        /// </summary>
        private void UploadFile()
        {
            String strCNCPath = GetRemotePath(m_strCurRemoteDir);
            String strCNCDrive = "";
            long lFreeSpace = 0;
            MsgThreadStop();
            if (strCNCPath == "")
            {
                MessageBox.Show(CLangGlobal.m_dictLanguage["40"], "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (m_strCurDir == "")
            {
                MessageBox.Show(CLangGlobal.m_dictLanguage["41"], "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The progress display starts before the selection and connection checks. The stop
            // call at the end covers the paths that fall through silently, such as an empty
            // selection or a failed connection.
            ProgressThreadStart();
            if (listView1.SelectedItems.Count > 0)
            {
                strCNCDrive = GetRemoteDrive(strCNCPath);
                if (strCNCDrive != "" && ConnectTo(m_strRemoteIPPort, false))
                {
                    if (strCNCDrive == "USB:")
                    {
                        // USB free space is reported in 1 KiB units, and CF free space in 512-byte
                        // units.
                        lFreeSpace = CmdDISKAVAI("D:") * 1024;
                    }
                    else if (strCNCDrive == "CF:")
                    {
                        lFreeSpace = CmdDISKAVAI("B") * 512;
                    }
                    if (GlobalVar.m_bRunning == true)
                    {
                        ProgressThreadStop();
                        CloseConnect();
                        MessageBox.Show(CLangGlobal.m_dictLanguage["73"], "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (lFreeSpace < (GetLocalSelectedFileSize() + 1024000))
                    {
                        ProgressThreadStop();
                        CloseConnect();
                        MessageBox.Show(CLangGlobal.m_dictLanguage["42"], "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // A failed batch still refreshes the remote view, so files sent before the
                        // failure are shown.
                        if (!StoreAllLocalSelectedFile())
                        {
                            ProgressThreadStop();
                            CloseConnect();
                            MessageBox.Show(CLangGlobal.m_dictLanguage["55"], "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        UpdateRemoteListView(m_strCurRemoteDir);
                        CloseConnect();
                    }
                }
            }
            ProgressThreadStop();
            this.Focus();
        }
        #endregion

        #region Transfer(Download/Upload) CNC File Function
        /// <summary>
        /// The button stays disabled and m_Transfering stays set for the synchronous upload.
        /// Refresh repaints the disabled button before the work blocks the UI thread. The upload
        /// runs only when CheckPerm returns 1.
        /// </summary>
        private void buttonUpload_Click(object sender, EventArgs e)
        {
            buttonUpload.Enabled = false;
            m_Transfering = true;
            Refresh();
            if (listView1.SelectedItems.Count > 0 && CheckPerm() == 1)
            {
                UploadFile();
            }
            m_Transfering = false;
            buttonUpload.Enabled = true;
        }

        /// <summary>
        /// Rejects null, empty, ".", ".." and any name containing an invalid file-name character.
        /// On Windows that set includes both slash characters, so a remote name cannot add folder
        /// levels or reach above the target folder.
        /// </summary>
        private static bool IsPlainFileName(String strName)
        {
            return !String.IsNullOrEmpty(strName) && strName != "." && strName != ".."
                && strName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Downloads a remote folder, given relative to the current remote folder, into the same
        /// relative path under m_strCurDir. For example, with "\host\CF:\prog\" and "sub", it lists
        /// "B:\prog\sub\*.*" and fills the local "sub" folder. It returns false for an invalid name
        /// part or a failed listing, and true otherwise, whatever the individual downloads return.
        /// </summary>
        private bool RetrRemoteFolder(String strFolder)
        {
            foreach (String strPart in strFolder.Split('\\'))
            {
                if (strPart != "" && !IsPlainFileName(strPart))
                {
                    return false;
                }
            }
            List<String> listResult = new List<String>();
            if (CmdList(GetRealRemotePath(GetRemotePath(m_strCurRemoteDir)) + strFolder + "\\*.*", listResult))
            {
                try
                {
                    // An IOException while creating the local folder is ignored, and the downloads
                    // are still attempted.
                    Directory.CreateDirectory(m_strCurDir.TrimEnd('\\') + '\\' + strFolder);
                }
                catch (IOException)
                {
                }

                // The loop checks the user break before each row, and the recursive calls check it
                // too, so one break stops the whole tree.
                for (int i = 0; i < listResult.Count && !CProgressGlobal.m_bBreak; i++)
                {
                    String strFile = listResult[i];
                    String[] strFileSplit = strFile.Split(',');
                    // Names from the listing are checked again, which also skips the "." and ".."
                    // rows that would otherwise make the recursion revisit the same folder.
                    if (IsPlainFileName(strFileSplit[0]))
                    {
                        // A 0x10 row recurses with the longer relative path, and the recursive
                        // result is not checked. Any other row is fetched with CmdRETR to the
                        // matching local path.
                        if ((Convert.ToByte(strFileSplit[2]) & 0x10) == 0x10)
                        {
                            RetrRemoteFolder(strFolder + "\\" + strFileSplit[0]);
                        }
                        else
                        {
                            CmdRETR(GetRealRemotePath(GetRemotePath(m_strCurRemoteDir)) + strFolder + "\\" + strFileSplit[0], m_strCurDir.TrimEnd('\\') + "\\" + strFolder + "\\" + strFileSplit[0]);
                        }
                    }
                }
                return true;
            }
            return false;
        }
        #endregion
    }
}
