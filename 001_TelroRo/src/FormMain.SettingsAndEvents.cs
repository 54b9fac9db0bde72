/*
 * Persists and edits saved network configurations, loads language tables, and handles the form's
 * settings and context-menu events. LoadNetInfo reads IPInfos.xml into m_listNetInfo and
 * GlobalVar.m_CNCIPAddress. The backup, switch and delete buttons then edit that list around the
 * shared cursor m_nCurNetInfo, and each change to the list is written back through SaveNetInfo.
 * GetLang fills CLangGlobal.m_dictLanguage from the Language folder and relabels the controls from
 * it; buttonLangApply_Click saves the language and font choice and then calls GetLang again. A
 * background loop polls the selected remote host once a second and shows or hides the status
 * message depending on the result.
 */
namespace TelroRo
{
    using System;
    using System.Drawing;
    using System.Drawing.Text;
    using System.IO;
    using System.Management;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using Properties = CNCNetwork.Properties;

    public partial class FormMain : Form
    {
        
        /// <summary>
        /// Reads IPInfos.xml from the startup folder in strict element order. It fills
        /// m_listNetInfo with up to ten saved adaptor configurations and GlobalVar.m_CNCIPAddress
        /// with up to five addresses, and it also sets textBoxPort from any PORT element it reads.
        /// </summary>
        private void LoadNetInfo()
        {
            // m_lockSettings guards the settings so that this read cannot interleave with other
            // code that takes the same lock.
            lock (m_lockSettings)
            {
                string path = System.Windows.Forms.Application.StartupPath;
                XmlTextReader reader = new XmlTextReader(path + "\\IPInfos.xml");
                // With no resolver, the reader fetches no external entity or DTD that the file
                // refers to.
                reader.XmlResolver = null;
                try
                {
                    // The first Read lands on the first node, such as the XML declaration.
                    // ReadStartElement then moves past non-content nodes to the Settings root.
                    reader.Read();
                    reader.ReadStartElement("Settings");
                    // Slots Info1 to Info10 are probed in order, and an absent slot does not stop
                    // the loop, because IsStartElement does not consume anything. For example,
                    // with Info1, Info2 and Info4 present, i=2 finds Info4 instead of Info3 and
                    // skips it, and i=3 then matches Info4.
                    for (int i = 0; i < 10; i++)
                    {
                        NET_ADAPTORS item = new NET_ADAPTORS();
                        if (reader.IsStartElement("Info" + (i+1).ToString()))
                        {
                            reader.ReadStartElement("Info" + (i+1).ToString());

                            // The MAC, IP, Mask, Gateway, DN1, DN2 and PORT children must all
                            // appear in this order. A missing or misplaced one makes
                            // ReadStartElement throw, which ends the whole load in the catch
                            // below. An element with text sets its field; a self-closing element
                            // leaves the field unset.
                            reader.ReadStartElement("MAC");
                            if (reader.NodeType == XmlNodeType.Text)
                            {
                                item.strMAC = reader.ReadString();
                                reader.ReadEndElement();
                            }
                            reader.ReadStartElement("IP");
                            if (reader.NodeType == XmlNodeType.Text)
                            {
                                item.strIP = reader.ReadString();
                                reader.ReadEndElement();
                            }
                            reader.ReadStartElement("Mask");
                            if (reader.NodeType == XmlNodeType.Text)
                            {
                                item.strMask = reader.ReadString();
                                reader.ReadEndElement();
                            }
                            reader.ReadStartElement("Gateway");
                            if (reader.NodeType == XmlNodeType.Text)
                            {
                                item.strGateway = reader.ReadString();
                                reader.ReadEndElement();
                            }
                            reader.ReadStartElement("DN1");
                            if (reader.NodeType == XmlNodeType.Text)
                            {
                                item.strDN1 = reader.ReadString();
                                reader.ReadEndElement();
                            }
                            reader.ReadStartElement("DN2");
                            if (reader.NodeType == XmlNodeType.Text)
                            {
                                item.strDN2 = reader.ReadString();
                                reader.ReadEndElement();
                            }
                            reader.ReadStartElement("PORT");
                            if (reader.NodeType == XmlNodeType.Text)
                            {
                                // PORT goes straight into textBoxPort rather than into the entry,
                                // so the last Info block read decides the port shown.
                                textBoxPort.Text = reader.ReadString();
                                reader.ReadEndElement();
                            }
                            // DHCP is optional. It is read only when another element follows PORT
                            // inside the block. The text "1" means enabled and any other text
                            // means disabled.
                            if (reader.IsStartElement())
                            {
                                reader.ReadStartElement("DHCP");
                                if (reader.NodeType == XmlNodeType.Text)
                                {
                                    String sdhcp = reader.ReadString();
                                    if (sdhcp == "1")
                                        item.bDHCPEnabled = true;
                                    else
                                        item.bDHCPEnabled = false;
                                    reader.ReadEndElement();
                                }
                            }
                            // This closes the InfoN element, leaving the reader on the next
                            // sibling for the following probe.
                            reader.ReadEndElement();

                            // An entry whose IP text is empty is parsed but not kept.
                            if (item.strIP != "")
                                m_listNetInfo.Add(item);
                        }
                    }

                    // This optional block holds up to five Info1 to Info5 entries, each with a
                    // single IP element. Non-empty addresses are appended to the global list
                    // without any duplicate check.
                    if (reader.IsStartElement("InputIPAddress"))
                    {
                        reader.ReadStartElement("InputIPAddress");
                        for (int i = 0; i < 5; i++)
                        {
                            string strIP = "";
                            if (reader.IsStartElement("Info" + (i + 1).ToString()))
                            {
                                reader.ReadStartElement("Info" + (i + 1).ToString());
                                reader.ReadStartElement("IP");
                                if (reader.NodeType == XmlNodeType.Text)
                                {
                                    strIP= reader.ReadString();
                                    reader.ReadEndElement();
                                }
                                reader.ReadEndElement();
                                if (strIP != "")
                                    GlobalVar.m_CNCIPAddress.Add(strIP);
                            }
                        }
                        reader.ReadEndElement();
                    }

                    // This closes the Settings root. Any element left after InputIPAddress would
                    // make this call throw.
                    reader.ReadEndElement();
                }
                catch (Exception e)
                {
                    // Any failure, from a missing file to an unexpected element, is only logged.
                    // Entries added before the failure stay in the lists.
                    LogToFile(e.Message);
                }
                finally
                {
                    // The file is closed on every path, including after a parse failure.
                    reader.Close();
                }
            }
        }
        /// <summary>
        /// Saves the current IP fields as a new configuration at the front of m_listNetInfo, keeps
        /// at most ten entries to match the ten slots LoadNetInfo reads, persists the list, and
        /// points the cursor at the new entry.
        /// </summary>
        private void buttonBackupIP_Click(object sender, EventArgs e)
        {
            // Both the IP and mask boxes must hold text, even when DHCP is checked and their
            // values are replaced below.
            if (textBoxIP.Text != "" && textBoxMask.Text != "")
            {
                NET_ADAPTORS item = new NET_ADAPTORS();
                item.bDHCPEnabled = checkBoxDHCP.Checked;
                item.strIP = checkBoxDHCP.Checked ? "0.0.0.0" : textBoxIP.Text;
                item.strMask = checkBoxDHCP.Checked ? "0.0.0.0" : textBoxMask.Text;
                item.strName = checkBoxDHCP.Checked ? "0.0.0.0" : comboBoxAdaptors.Text;
                item.strGateway = checkBoxDHCP.Checked ? "0.0.0.0" : textBoxGateway.Text;
                item.strMAC = tbMAC.Text;
                // DNS servers are copied only when an adaptor is selected. The combo index is used
                // directly on m_listNetAdaptors, so the two lists are expected to share their
                // order.
                if (comboBoxAdaptors.SelectedIndex >= 0)
                {
                    item.strDN1 = checkBoxDHCP.Checked ? "0.0.0.0" : m_listNetAdaptors[comboBoxAdaptors.SelectedIndex].strDN1;
                    item.strDN2 = checkBoxDHCP.Checked ? "0.0.0.0" : m_listNetAdaptors[comboBoxAdaptors.SelectedIndex].strDN2;
                }
                // An entry that matches on IP, mask, gateway and DHCP flag is not added again. The
                // early return also skips the button refresh below.
                for (int i = 0; i < m_listNetInfo.Count; i++)
                {
                    if (m_listNetInfo[i].strIP == item.strIP &&
                        m_listNetInfo[i].strMask == item.strMask &&
                        m_listNetInfo[i].strGateway == item.strGateway &&
                        m_listNetInfo[i].bDHCPEnabled == item.bDHCPEnabled)
                        return;
                }
                m_listNetInfo.Insert(0, item);
                // The overflow is trimmed from the tail, which drops the oldest entries. For
                // example, 10 entries plus the new one make 11, and RemoveRange(10, 1) removes the
                // last.
                if (m_listNetInfo.Count > 10)
                {
                    m_listNetInfo.RemoveRange(10, m_listNetInfo.Count - 10);
                }
                SaveNetInfo();
                // The cursor points at the entry just inserted at index 0, so the label below
                // reads "(1/N)".
                m_nCurNetInfo = 0;
            }
            else
                MessageBox.Show(CLangGlobal.m_dictLanguage["49"]);

            // Switching and deleting need at least one saved entry. The same enable rule is
            // repeated wherever the list changes.
            if (m_listNetInfo.Count == 0)
            {
                buttonSwitchConfig.Enabled = false;
                buttonDeleteLocalIP.Enabled = false;
            }
            else
            {
                buttonSwitchConfig.Enabled = true;
                buttonDeleteLocalIP.Enabled = true;
            }
            // The label shows a 1-based position over the count. For example, cursor 0 with three
            // entries gives key 34's text followed by "(1/3)".
            buttonSwitchConfig.Text = CLangGlobal.m_dictLanguage["34"] + "(" + (m_nCurNetInfo + 1).ToString() + "/" + m_listNetInfo.Count.ToString() + ")";
        }

        /// <summary>
        /// Moves the cursor to the next saved configuration, wrapping to the start, and loads that
        /// entry into the IP, mask, gateway, adaptor and DHCP controls.
        /// </summary>
        private void buttonSwitchConfig_Click(object sender, EventArgs e)
        {
            NET_ADAPTORS item = new NET_ADAPTORS();
            if (m_listNetInfo.Count > 0)
            {
                m_nCurNetInfo++;
                // Wrap-around example: with 3 entries and the cursor at 2, the increment gives 3,
                // which resets to 0.
                if (m_nCurNetInfo >= m_listNetInfo.Count)
                {
                    m_nCurNetInfo = 0;
                }
                textBoxIP.Text = m_listNetInfo[m_nCurNetInfo].strIP;
                textBoxMask.Text = m_listNetInfo[m_nCurNetInfo].strMask;
                textBoxGateway.Text = m_listNetInfo[m_nCurNetInfo].strGateway;
                item.strIP = m_listNetInfo[m_nCurNetInfo].strIP;
                item.strMask = m_listNetInfo[m_nCurNetInfo].strMask;
                item.strGateway = m_listNetInfo[m_nCurNetInfo].strGateway;
                // This selects the adaptor whose MAC matches the entry, using i on both the combo
                // items and m_listNetAdaptors, which assumes they line up. When no MAC matches,
                // the current selection stays.
                for(int i=0; i< comboBoxAdaptors.Items.Count; i++)
                {
                    if(String.Compare(m_listNetAdaptors[i].strMAC,m_listNetInfo[m_nCurNetInfo].strMAC)==0)
                    {
                        comboBoxAdaptors.SelectedIndex=i;
                        break;
                    } 
                }
                // The DHCP checkbox is set to the saved entry's flag.
                if (m_listNetInfo[m_nCurNetInfo].bDHCPEnabled)
                {
                    checkBoxDHCP.Checked = true;
                }
                else
                {
                    checkBoxDHCP.Checked = false;
                }                
            }

            if (m_listNetInfo.Count == 0)
            {
                buttonSwitchConfig.Enabled = false;
                buttonDeleteLocalIP.Enabled = false;
            }
            else
            {
                buttonSwitchConfig.Enabled = true;
                buttonDeleteLocalIP.Enabled = true;
            }

            buttonSwitchConfig.Text = CLangGlobal.m_dictLanguage["34"] + "(" + (m_nCurNetInfo + 1).ToString() + "/" + m_listNetInfo.Count.ToString() + ")";
           
        }

        /// <summary>
        /// After the host list is refreshed, the remote address is cleared. An empty
        /// m_strRemoteIPPort makes the background status loop stop connecting and hide its message.
        /// </summary>
        private void buttonSearchCNC_Click(object sender, EventArgs e)
        {
            RefreshRemoteHostListView();
            m_strRemoteIPPort = "";
        }

        private void richTextBoxAbout_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key press is swallowed, so typing cannot change the text. The same pattern is
            // used for the combo boxes below, which leaves the mouse as the only way to change
            // them.
            e.SuppressKeyPress = true;
        }
        /// <summary>
        /// Loads the language list and the current language's strings, then relabels the controls.
        /// Phase one reads Language\Languages.txt. Its first line is the selected index, and each
        /// later line has the form "Name=file", for example "English=English.xml", which adds
        /// "English" to the combo and "English.xml" to m_LangDesc. Phase two parses the selected
        /// XML file into CLangGlobal.m_dictLanguage.
        /// </summary>
        private void GetLang()
        {
            StreamReader srLanguageNum = null;
            string strFilePathName = null;

            try
            {
                String sLine;
                String[] sLanguage;
                //Read Language All
                strFilePathName = System.Windows.Forms.Application.StartupPath + "\\Language\\Languages.txt";
                srLanguageNum = new StreamReader(strFilePathName);
                comboBoxLanguage.Items.Clear();
                m_LangDesc.Clear();
                sLine = srLanguageNum.ReadLine();
                if (sLine != null)
                {
                    // The first line must be a number. Non-numeric text throws, the catch below
                    // shows an error, and no strings are loaded.
                    Properties.Settings.Default.m_nCurLanSel = Convert.ToInt16(sLine);
                }

                while (!srLanguageNum.EndOfStream)
                {
                    sLine = srLanguageNum.ReadLine();
                    sLanguage = sLine.Split('=');
                    if (sLanguage.Length == 2)
                    {
                        comboBoxLanguage.Items.Add(sLanguage[0]);
                    }
                    m_LangDesc.Add(sLanguage[1]);
                }

                // The saved index is applied to the combo only when it falls within the list read
                // from the file.
                if (comboBoxLanguage.Items.Count > Properties.Settings.Default.m_nCurLanSel)
                {
                    comboBoxLanguage.SelectedIndex = Properties.Settings.Default.m_nCurLanSel;
                }

                    
            }
            catch
            {
                MessageBox.Show("Access File Error : " + strFilePathName);
                // Returning here keeps the XML phase from running after the language list failed
                // to load.
                return;

            }            
            finally
            {
                // The stream is closed whether or not phase one succeeded.
                if (srLanguageNum != null)
                    srLanguageNum.Close();
            }
            
            try
            {
                XmlReaderSettings rSettings = new XmlReaderSettings();
                rSettings.IgnoreComments = true;
                rSettings.IgnoreWhitespace = true;
                rSettings.ValidationType = ValidationType.None;
                // The language file is chosen by the saved index into m_LangDesc, so the index and
                // the list order must agree. Comments and whitespace are skipped, and no
                // validation is performed.
                XmlReader xReader = XmlReader.Create(System.Windows.Forms.Application.StartupPath + "\\Language\\" + m_LangDesc[Properties.Settings.Default.m_nCurLanSel], rSettings);
                // The dictionary is emptied first so that keys from the previous language do not
                // linger.
                CLangGlobal.m_dictLanguage.Clear();
                while (xReader.Read())
                {
                    XmlNodeType nType = xReader.NodeType;
                    // Each <string> element with exactly two attributes becomes one entry.
                    // Attributes are taken by position, the first as the key and the second as the
                    // value, so their names are not checked. A repeated key makes Add throw and
                    // ends the load.
                    if (nType == XmlNodeType.Element && xReader.LocalName == "string")
                    {
                        string key = "", value = "";
                        if (xReader.AttributeCount == 2)
                        {
                            key = xReader.GetAttribute(0);
                            value = xReader.GetAttribute(1);
                            CLangGlobal.m_dictLanguage.Add(key, value);
                        }
                    }
                }

                xReader.Close();
                // Every lookup below needs its key in the file. A missing key throws into the
                // catch, and the controls relabelled before that point keep their new text.
                tabControl1.TabPages[0].Text = CLangGlobal.m_dictLanguage["0"];
                tabControl1.TabPages[1].Text = CLangGlobal.m_dictLanguage["1"];
                tabControl1.TabPages[2].Text = CLangGlobal.m_dictLanguage["2"];
                tabControl1.TabPages[3].Text = CLangGlobal.m_dictLanguage["3"];
                tabControl1.TabPages[4].Text = CLangGlobal.m_dictLanguage["4"];

                listView1.Columns[0].Text = CLangGlobal.m_dictLanguage["5"];
                listView1.Columns[1].Text = CLangGlobal.m_dictLanguage["6"];
                listView1.Columns[2].Text = CLangGlobal.m_dictLanguage["7"];
                listView2.Columns[0].Text = CLangGlobal.m_dictLanguage["8"];
                listView2.Columns[1].Text = CLangGlobal.m_dictLanguage["9"];
                listView2.Columns[2].Text = CLangGlobal.m_dictLanguage["10"];
                buttonEdit.Text = CLangGlobal.m_dictLanguage["11"];
                buttonSearchCNC.Text = CLangGlobal.m_dictLanguage["12"];
                buttonRename.Text = CLangGlobal.m_dictLanguage["13"];
                buttonrRenameLocal.Text = CLangGlobal.m_dictLanguage["13"];
                buttonDeleteLocalIP.Text = CLangGlobal.m_dictLanguage["14"];
                buttonDelete.Text = CLangGlobal.m_dictLanguage["14"];
                buttonDeleteLocal.Text = CLangGlobal.m_dictLanguage["14"];
                listViewLocalShare.Columns[0].Text = CLangGlobal.m_dictLanguage["15"];
                listViewLocalShare.Columns[1].Text = CLangGlobal.m_dictLanguage["16"];
                listViewLocalShare.Columns[2].Text = CLangGlobal.m_dictLanguage["17"];
                listViewRemoteShare.Columns[0].Text = CLangGlobal.m_dictLanguage["18"];
                listViewRemoteShare.Columns[1].Text = CLangGlobal.m_dictLanguage["19"];
                listViewRemoteShare.Columns[2].Text = CLangGlobal.m_dictLanguage["20"];
                listViewRemoteShare.Columns[3].Text = CLangGlobal.m_dictLanguage["21"];
                label2.Text = CLangGlobal.m_dictLanguage["22"];
                labelLabelFileName.Text = CLangGlobal.m_dictLanguage["23"];
                label5.Text = CLangGlobal.m_dictLanguage["24"];
                labelLabelLineNum.Text = CLangGlobal.m_dictLanguage["25"];
                label1.Text = CLangGlobal.m_dictLanguage["26"];
                buttonBrowse.Text = CLangGlobal.m_dictLanguage["27"];
                label6.Text = CLangGlobal.m_dictLanguage["28"];
                checkBoxDHCP.Text = CLangGlobal.m_dictLanguage["29"];
                label3.Text = CLangGlobal.m_dictLanguage["30"];
                label7.Text = CLangGlobal.m_dictLanguage["31"];
                label8.Text = CLangGlobal.m_dictLanguage["32"];
                buttonBackupIP.Text = CLangGlobal.m_dictLanguage["33"];
                // With no saved configurations, the switch button shows its plain caption without
                // a position counter.
                if (m_listNetInfo.Count == 0)
                {
                    buttonSwitchConfig.Enabled = false;
                    buttonDeleteLocalIP.Enabled = false;
                    buttonSwitchConfig.Text = CLangGlobal.m_dictLanguage["34"];
                }
                else
                {
                    buttonSwitchConfig.Enabled = true;
                    buttonDeleteLocalIP.Enabled = true;
                    buttonSwitchConfig.Text = CLangGlobal.m_dictLanguage["34"] + "(" + (m_nCurNetInfo + 1).ToString() + "/" + m_listNetInfo.Count.ToString() + ")";
                }

                buttonReconnect.Text = CLangGlobal.m_dictLanguage["35"];
                groupBox1.Text = CLangGlobal.m_dictLanguage["36"];
                buttonRemoteRefresh.Text = CLangGlobal.m_dictLanguage["37"];
                groupBox2.Text = CLangGlobal.m_dictLanguage["38"];
                
                buttonLangApply.Text = CLangGlobal.m_dictLanguage["50"];
                groupBoxLanguage.Text = CLangGlobal.m_dictLanguage["60"];
                buttonAdvance.Text = CLangGlobal.m_dictLanguage["81"];
                labelFontName.Text = CLangGlobal.m_dictLanguage["88"];
                labelFontSize.Text = CLangGlobal.m_dictLanguage["89"];

                btnEnterIPAddress.Text = CLangGlobal.m_dictLanguage["97"];

                btnEncryption.Text = CLangGlobal.m_dictLanguage["100"];
            }
            catch
            {
                // The message reuses strFilePathName, which still holds the Languages.txt path
                // from phase one.
                MessageBox.Show("Access File Error : " + strFilePathName);
                return;
            }
        }

        private void comboBoxLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
       
        }

        /// <summary>
        /// Stores the chosen language index and font in application settings, applies the font
        /// across the form, writes the index into the first line of both Languages.txt files, and
        /// reloads the strings through GetLang.
        /// </summary>
        private void buttonLangApply_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.m_nCurLanSel = comboBoxLanguage.SelectedIndex;

            Properties.Settings.Default.FontName = comboBoxFontName.Text;
            // The size text must be an integer. Convert.ToInt32 throws on anything else, and this
            // handler does not catch it.
            Properties.Settings.Default.FontSize = Convert.ToInt32(comboBoxFontSize.Text);
            
            // Settings are saved before the font is built and the files are rewritten, so a later
            // failure leaves them persisted.
            Properties.Settings.Default.Save();
            GlobalParam.font = new Font(Properties.Settings.Default.FontName, Properties.Settings.Default.FontSize);
            SetControlFont(this, GlobalParam.font);
            GlobalParam.font = new Font(Properties.Settings.Default.FontName, Properties.Settings.Default.FontSize);

            // The CNC message box keeps the chosen font face but uses a fixed 16-point bold size.
            textBoxCNCMsg.Font = new Font(GlobalParam.font.Name, 16, FontStyle.Bold);
            
            
            try
            {   
                string pathName = System.Windows.Forms.Application.StartupPath + "\\Language\\Languages.txt";
                UTF8Encoding utf8WithBom = new UTF8Encoding(true);
                // Only the first line, the index, is replaced; the language list below it stays.
                string[] lines = File.ReadAllLines(pathName);
                lines[0] = Convert.ToString((int)(byte)Properties.Settings.Default.m_nCurLanSel);
                File.WriteAllLines(pathName, lines, utf8WithBom);
                // The text-editor language list receives the same index, keeping both lists on the
                // same language.
                pathName = System.Windows.Forms.Application.StartupPath + "\\TextEditLanguage\\Languages.txt";
                lines = File.ReadAllLines(pathName);
                lines[0] = Convert.ToString((int)(byte)Properties.Settings.Default.m_nCurLanSel);
                File.WriteAllLines(pathName, lines, utf8WithBom);
            }
            catch
            {
            }
            // The number of visible rows is the height divided by the item height, for example 200
            // / 20 = 10. The guard avoids dividing by zero.
            if (listBoxDNC.ItemHeight > 0)
            {
                m_nlistBoxDNCItems = listBoxDNC.Height / listBoxDNC.ItemHeight;
            }
            // GetLang reads the file just rewritten, so the new index selects the new language's
            // XML.
            GetLang();          
        }

        /// <summary>
        /// The fifth tab acts as a button. Choosing it opens the About dialog modally and then
        /// returns to the first tab.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex == 4)
            {
                FormAbout fa = new FormAbout();
                fa.ShowDialog();
                // Setting the index raises this handler again with index 0, so m_CurTabPage ends
                // up 0 on both passes.
                tabControl1.SelectedIndex = 0;
            }
            m_CurTabPage = tabControl1.SelectedIndex;
        }

        /// <summary>
        /// Deletion needs a current directory, at least one selected item, and a Yes answer to the
        /// confirmation before DeleteSelectedFiles runs.
        /// </summary>
        private void buttonDeleteLocal_Click(object sender, EventArgs e)
        {
            if (m_strCurDir != "" && listView1.SelectedItems.Count > 0)
            {
                if (DialogResult.Yes == MessageBox.Show(CLangGlobal.m_dictLanguage["77"], "", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                {
                    DeleteSelectedFiles();
                }
                
            }
        }

        /// <summary>
        /// Renames the first selected item in the current local directory. Paths are built by
        /// appending names directly to m_strCurDir, which relies on it ending with a separator.
        /// </summary>
        private void buttonRenameLocal_Click(object sender, EventArgs e)
        {
            if (m_strCurDir != "" && listView1.SelectedItems.Count>0)
            {
                FormRename f = new FormRename();
                string strOldFileName = listView1.SelectedItems[0].Text;
                f.SetFileName(strOldFileName);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // A target name already used by a file (message 58) or by a directory (message
                    // 59) is refused before anything is moved.
                    if (File.Exists(m_strCurDir + f.GetFileName()))
                    {
                        MessageBox.Show(CLangGlobal.m_dictLanguage["58"]);
                    }
                    else if (Directory.Exists(m_strCurDir+f.GetFileName()))
                    {
                        MessageBox.Show(CLangGlobal.m_dictLanguage["59"]);
                    }
                    else
                    {
                        FileInfo fi = new FileInfo(m_strCurDir + (string)listView1.SelectedItems[0].Text);

                        // The source's attributes decide whether a directory move or a file move
                        // is used.
                        if ((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            try
                            {
                                // The new path must pass IsVisibleDirectory. Otherwise message 85
                                // is shown and nothing is moved; files below use IsVisibleFile and
                                // message 86 in the same way.
                                if (!IsVisibleDirectory(m_strCurDir + f.GetFileName()))
                                {
                                    MessageBox.Show(CLangGlobal.m_dictLanguage["85"]);
                                }
                                else
                                {
                                    Directory.Move(m_strCurDir + listView1.SelectedItems[0].Text, m_strCurDir + f.GetFileName());
                                }
                            }
                            catch (Exception er)
                            {
                                System.Windows.Forms.MessageBox.Show(er.Message);
                            }
                        }
                        else
                        {
                            try
                            {
                                if (!IsVisibleFile(m_strCurDir + f.GetFileName()))
                                {
                                    MessageBox.Show(CLangGlobal.m_dictLanguage["86"]);
                                }
                                else
                                {
                                    File.Move(m_strCurDir + listView1.SelectedItems[0].Text, m_strCurDir + f.GetFileName());
                                }
                            }
                            catch (Exception er)
                            {
                                System.Windows.Forms.MessageBox.Show(er.Message);
                            }
                        }
                    }
                    // The listing is reloaded whenever the dialog returned OK, including after a
                    // refusal or an error.
                    UpdateLocalListView(listView1, m_strCurDir);
                }
            }
        }

        /// <summary>
        /// Runs until m_bbackgroundWorkerStatusThread turns false. About once a second, unless a
        /// transfer is in progress, it opens a TCP connection from m_thisIP to the "ip:port" in
        /// m_strRemoteIPPort, sends NOOP and closes the connection. It then shows or hides the
        /// running message according to GlobalVar.m_bRunning.
        /// </summary>
        private void backgroundWorkerProgress_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            IPAddress ip = null;
            IPEndPoint ipEP = null;
            IPEndPoint remoteEP = null;
            TcpClient ftpClient;
            bool bRuning = false;
            // This countdown forces a message refresh even when the running state has not changed;
            // the trace is at the check below.
            int nCheckRemoteMachineTimeOut = 3;

            // m_bbackgroundWorkerStatusStop is false while the loop runs and is set to true on
            // exit, so other code can wait for the loop to finish.
            m_bbackgroundWorkerStatusStop = false;
            while (m_bbackgroundWorkerStatusThread)
            {
                if (!m_Transfering)
                {

                    if (m_strRemoteIPPort.Length > 0)
                    {
                        try
                        {
                            ip = IPAddress.Parse(m_thisIP);
                            // Port 0 lets the system choose any free local port while the
                            // connection is bound to the address in m_thisIP.
                            ipEP = new IPEndPoint(ip, 0);
                            ftpClient = new TcpClient(ipEP);

                            string[] arrRemote = m_strRemoteIPPort.Split(':');
                            // The remote text must have the form "address:port". A parse failure
                            // or a port above 65535 throws into the catch, which hides the
                            // message.
                            remoteEP = new IPEndPoint(IPAddress.Parse(arrRemote[0]), Convert.ToUInt16(arrRemote[1]));
                        
                            ftpClient.Connect(remoteEP);
                            CmdNOOP(ftpClient);
                            ftpClient.Close();
                            ftpClient = null;
                            // The post-decrement runs only when the state is unchanged. Starting
                            // from 3, the tested values are 3, 2, 1 and 0, all false, and the
                            // fifth unchanged poll tests -1, which is true. So the message is
                            // re-applied roughly every five seconds, and the counter then resets
                            // to 3.
                            if (bRuning != GlobalVar.m_bRunning || (nCheckRemoteMachineTimeOut--) < 0)
                            {
                                bRuning = GlobalVar.m_bRunning;
                                if (GlobalVar.m_bRunning)
                                {
                                    // The flag is checked again so that no message is shown after
                                    // a stop has been requested mid-poll.
                                    if (m_bbackgroundWorkerStatusThread)
                                    {
                                        CNCMsgText(CLangGlobal.m_dictLanguage["74"]);
                                        CNCMsgShow();
                                    }
                                }
                                else
                                {
                                    if (m_bbackgroundWorkerStatusThread)
                                    {
                                        CNCMsgHide();
                                    }
                                }
                                nCheckRemoteMachineTimeOut = 3;
                            }

                        }
                        catch (Exception)
                        {
                            // Any connection or NOOP failure counts as the host being unreachable,
                            // so the message is hidden.
                            if (m_bbackgroundWorkerStatusThread)
                            {
                                CNCMsgHide();
                            }
                        }
                        System.GC.Collect();

                    }
                    else
                    {
                        // With no remote host selected, the message is kept hidden.
                        CNCMsgHide();
                    }
                }
                // The one-second sleep also runs during transfers, so polling simply pauses while
                // m_Transfering is set.
                Thread.Sleep(1000);
            }
            m_bbackgroundWorkerStatusStop = true;
        }

        /// <summary>
        /// Removes the configuration at the cursor, saves the list, and loads whichever entry the
        /// cursor then points at into the controls.
        /// </summary>
        private void buttonDeleteLocalIP_Click(object sender, EventArgs e)
        {
            if (m_nCurNetInfo < 0) return;
            if (m_listNetInfo.Count > 0)
            {
                m_listNetInfo.RemoveAt(m_nCurNetInfo);
                // Removing the last entry wraps the cursor to the start. For example, with 3
                // entries and the cursor at 2, the count drops to 2, which equals the cursor, so
                // it resets to 0. With the cursor at 1, it stays 1 and now points at the former
                // third entry.
                if (m_nCurNetInfo == m_listNetInfo.Count)
                {
                    m_nCurNetInfo = 0;
                }
                SaveNetInfo();
                if (m_listNetInfo.Count > 0)
                {
                    // As in the switch handler, the adaptor is matched by MAC at the same index in
                    // both lists, and the selection is left unchanged when nothing matches.
                    for (int i = 0; i < comboBoxAdaptors.Items.Count; i++)
                    {
                        if (String.Compare(m_listNetAdaptors[i].strMAC, m_listNetInfo[m_nCurNetInfo].strMAC) == 0)
                        {
                            comboBoxAdaptors.SelectedIndex = i;
                            break;
                        }
                    }
                    textBoxIP.Text = m_listNetInfo[m_nCurNetInfo].strIP;
                    textBoxMask.Text = m_listNetInfo[m_nCurNetInfo].strMask;
                    textBoxGateway.Text = m_listNetInfo[m_nCurNetInfo].strGateway;
                    if (m_listNetInfo[m_nCurNetInfo].bDHCPEnabled)
                    {
                        checkBoxDHCP.Checked = true;
                    }
                    else
                    {
                        checkBoxDHCP.Checked = false;
                    } 
                }

            }
            if (m_listNetInfo.Count == 0)
            {
                buttonSwitchConfig.Enabled = false;
                buttonDeleteLocalIP.Enabled = false;
                buttonSwitchConfig.Text = CLangGlobal.m_dictLanguage["34"];

            }
            else
            {
                buttonSwitchConfig.Enabled = true;
                buttonDeleteLocalIP.Enabled = true;
                buttonSwitchConfig.Text = CLangGlobal.m_dictLanguage["34"] + "(" + (m_nCurNetInfo + 1).ToString() + "/" + m_listNetInfo.Count.ToString() + ")";
            }
        }

        /// <summary>
        /// On message 0x8001 the window is restored and briefly made topmost, which brings it to
        /// the front without leaving it always on top. Every message, including this one, still
        /// reaches the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x8001:
                    WindowState = System.Windows.Forms.FormWindowState.Normal;
                    TopMost = true;
                    TopMost = false;
                    break;
                default:
                    break;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Previews the chosen font. An empty name falls back to Tahoma and an empty size falls
        /// back to 9; non-numeric size text throws.
        /// </summary>
        private void comboBoxFontName_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelPreviewFont.Font = new Font(comboBoxFontName.Text == "" ? "Tahoma" : comboBoxFontName.Text,
                (float)Convert.ToInt32(comboBoxFontSize.Text == "" ? "9" : comboBoxFontSize.Text));
        }

        /// <summary>
        /// This has the same body as the font-name handler, so changing either combo refreshes the
        /// preview.
        /// </summary>
        private void comboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelPreviewFont.Font = new Font(comboBoxFontName.Text == "" ? "Tahoma" : comboBoxFontName.Text,
                (float)Convert.ToInt32(comboBoxFontSize.Text == "" ? "9" : comboBoxFontSize.Text));  
        }
        /// <summary>
        /// Creates a folder inside the current remote directory through the context menu. The depth
        /// test counts path segments, so "Host\Share\" trims to two segments and is allowed, while
        /// "Host\" gives one and returns at once.
        /// </summary>
        private void RemoteNewFolder(Object sender,EventArgs e)
        {
            string strParentDir = m_strCurRemoteDir;
            if (strParentDir.TrimEnd('\\').Split('\\').Length < 2)//处于根目录下不允许新建文件夹
                return;
            FormNewFolder f = new FormNewFolder();
            if (f.ShowDialog() == DialogResult.OK)
            {
                // A busy message runs while the connection and the MKD command are in progress,
                // and it is stopped once the listing has been refreshed.
                MsgThreadStart(CLangGlobal.m_dictLanguage["57"]);
                if (ConnectTo(m_strRemoteIPPort, false))
                {
                    string strNewName = GetRealRemotePath(GetRemotePath(this.m_strCurRemoteDir)) + f.m_strName;
                    if(!CmdMKD(strNewName))
                    {
                        // The busy message is stopped before the error box and restarted after it,
                        // so the error is not left behind the busy message.
                        MsgThreadStop();
                        MessageBox.Show(CLangGlobal.m_dictLanguage["70"]);
                        MsgThreadStart(CLangGlobal.m_dictLanguage["57"]);
                    }

                    // The handler connects again before relisting the directory, so the new folder
                    // appears.
                    if (ConnectTo(m_strRemoteIPPort, false))
                    {
                        UpdateRemoteListView(m_strCurRemoteDir);
                    }  
                }
                MsgThreadStop();
            }
         }
        /// <summary>
        /// Inside a remote directory, this reconnects and relists that directory; with no current
        /// directory, it refreshes the host list instead.
        /// </summary>
        private void RefreshRemote(Object sender, EventArgs e)//刷新
        {
            MsgThreadStart(CLangGlobal.m_dictLanguage["54"]);
            if (m_strCurRemoteDir != "" && m_strCurRemoteDir.TrimEnd('\\').Split('\\').Length >= 1)
            {
            
                ConnectTo(m_strRemoteIPPort, false);
                UpdateRemoteListView(m_strCurRemoteDir); 
            }
            else
                RefreshRemoteHostListView();
            MsgThreadStop();
        }
        private void RefreshLocal(Object sender, EventArgs e)//刷新
        {
            MsgThreadStart(CLangGlobal.m_dictLanguage["54"]);
            UpdateLocalListView(listView1,m_strCurDir);
            MsgThreadStop();
        }
        /// <summary>
        /// The menu is rebuilt on every right-click. It always offers Refresh, and it offers New
        /// Folder only at path depth 2 or 3, for example "Host\Share\" but not "Host\".
        /// RemoteNewFolder itself refuses only depths below 2.
        /// </summary>
        private void listView2_MouseUp(object sender, MouseEventArgs e)//Remote Listview RMouseUp
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                this.m_popupMenu.MenuItems.Clear();
                this.m_popupMenu.MenuItems.Add(CLangGlobal.m_dictLanguage["71"], new EventHandler(this.RefreshRemote));
                if (m_strCurRemoteDir != "" && m_strCurRemoteDir.TrimEnd('\\').Split('\\').Length >= 2 &&
                     m_strCurRemoteDir.TrimEnd('\\').Split('\\').Length <= 3)
                {
                    this.m_popupMenu.MenuItems.Add(CLangGlobal.m_dictLanguage["65"], new EventHandler(this.RemoteNewFolder));
                } 
                m_popupMenu.Show((Control)this.listView2, e.Location);
            }	
        }

        /// <summary>
        /// The local list's right-click menu offers only Refresh.
        /// </summary>
        private void listView1_MouseUp(object sender, MouseEventArgs e)//Local Listview RMouseUp
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
             	this.m_popupMenu.MenuItems.Clear();
				this.m_popupMenu.MenuItems.Add(CLangGlobal.m_dictLanguage["71"], new EventHandler(this.RefreshLocal));
				this.m_popupMenu.Show((Control)this.listView1, e.Location);
            }		
        }

        private void comboBoxDNCHosts_KeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
        }

        private void backgroundWorkerStatus_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

        }

        private void comboBoxAdaptors_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void comboBoxAdaptors_KeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
        }

        private void comboBoxLanguage_KeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
        }
        private void comboBoxFontName_KeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
        }

        private void comboBoxFontSize_KeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
        }

        private void buttonAdvance_Click(object sender, EventArgs e)
        {
            // The advanced settings dialog is shown modally, so the main form waits until it
            // closes.
            FormAdvance operatePassword = new FormAdvance();
            operatePassword.ShowDialog();
        }

        private void listView1_MouseDown(object sender, MouseEventArgs e)
        {
        }
        
        private void listView2_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void listView2_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData must equal Return exactly, so Enter with a modifier such as Shift does
            // nothing here.
            if (e.KeyData == Keys.Return)
            {
                IntoLocalDirectory();
            }
        }

        private void listView2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                // As on the local list, plain Enter opens the selected remote directory.
                IntoRemoteDirectory();
            }
        }

        private void listViewLocalShare_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                // Plain Enter opens the selected directory in the local share list.
                IntoLocalShareDirectory();
            }

        }
    }
}
