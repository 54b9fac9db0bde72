/*
 * Hosts the editor's MDI window: on load it reads the UI language and font, stores its window
 * handle under the current user's registry so a later start can hand it a file, and opens any
 * start file. Opening a file goes from OpenNCP to LoadNCP, which reads it through a hidden
 * FormInfo, reloads the definition XMLs and copies the tables FormInfo read into a new FormOrg.
 * CompareNCP does this twice and places both forms in one FormCompare. MdiChildActivate keeps the
 * three m_frm fields in step with the active child, and the menu handlers check them, FormOrg
 * first, to pick which window saves, exports or jumps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace ParamEditor
{
    /// <summary>
    /// Main window. Each parameter file, compare view or compensation table is an MDI child; the
    /// menu routes its commands to the active one.
    /// </summary>
    public partial class MDIMain : Form
    {
        /// <summary>
        /// Win32 message number matched in WndProc to receive a file path sent by another process.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;
        /// <summary>
        /// Name of the HKEY_CURRENT_USER value holding this window's handle as decimal text; it is
        /// written on load and deleted on close.
        /// </summary>
        private const string HandleValueName = "CNCParamEditorHandle";

        /// <summary>
        /// Only the field of the active child's kind is set; FormNetwork uploads the first one
        /// that is set and not disposed.
        /// </summary>
        public FormOrg m_frmOrg = null;
        public FormCompare m_frmCompare = null;
        public FormDataComp m_frmDataComp = null;

        /// <summary>
        /// Path given to the second constructor; an empty string means nothing opens at load.
        /// </summary>
        private string m_strStartFile = "";
        /// <summary>
        /// Index into m_LangDesc of the language in use, taken from the first line of Languages.txt
        /// and passed to FormOptions.
        /// </summary>
        private int m_nCurLanSel = 0;
        /// <summary>
        /// The file part (after '=') of each well-formed language line, in file order.
        /// </summary>
        private List<string> m_LangDesc = new List<string>();
        /// <summary>
        /// These three are replaced by LoadDefinitions on every accepted file; each FormOrg gets
        /// the objects current at its own load.
        /// </summary>
        private CParams m_Params = new CParams();
        private CGroupMap m_Groups = new CGroupMap();
        private CServoInfo m_ServoInfo = new CServoInfo();

        public MDIMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The file opens once the window has loaded.
        /// </summary>
        public MDIMain(string strFile)
            : this()
        {
            m_strStartFile = strFile;
        }

        private void MDIMain_Load(object sender, EventArgs e)
        {
            // GetLang runs first because it fills CLangGlobal.m_dictLanguage, which the menu texts
            // and later dialogs read.
            GetLang();
            // InitializeFont on each child reads GlobalParam.font, so it is set before any file
            // opens.
            GlobalParam.font = new Font(Properties.Settings.Default.FontName, Properties.Settings.Default.FontSize);
            // A failure to write the value is swallowed; the window works as usual, but a later
            // start then has no handle to find.
            try
            {
                // A later start finds this window through the value and hands its file over.
                Registry.CurrentUser.SetValue(HandleValueName, this.Handle.ToString());
            }
            catch
            {
            }
            // The start file opens only after the language, font and handle are in place.
            if (m_strStartFile != "")
            {
                OpenNCP(m_strStartFile);
            }
        }

        private void MDIMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Passing false makes a missing value no error; any other failure is ignored as
                // well.
                Registry.CurrentUser.DeleteValue(HandleValueName, false);
            }
            catch
            {
            }
        }

        private void MDIMain_MdiChildActivate(object sender, EventArgs e)
        {
            // When the last child closes the fields keep their old forms, which is why the
            // handlers also check IsDisposed.
            if (this.ActiveMdiChild == null)
                return;
            m_frmOrg = this.ActiveMdiChild as FormOrg;
            m_frmCompare = this.ActiveMdiChild as FormCompare;
            m_frmDataComp = this.ActiveMdiChild as FormDataComp;
        }

        /// <summary>
        /// 0x8001 brings the window to the front; WM_COPYDATA with dwData 1 carries the path of a
        /// file to open (Program.Main of a later start sends both).
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x8001:
                    WindowState = FormWindowState.Normal;
                    // Setting TopMost and clearing it at once raises the window above others
                    // without leaving it pinned on top.
                    TopMost = true;
                    TopMost = false;
                    break;
                case WM_COPYDATA:
                    // LParam points to the sender's COPYDATASTRUCT, which is valid only while this
                    // message is handled; PtrToStructure copies it, path included, before OpenNCP
                    // runs.
                    Program.COPYDATASTRUCT cds = (Program.COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(Program.COPYDATASTRUCT));
                    // Any other dwData is ignored but still passed on to the base procedure.
                    if (cds.dwData == 1)
                    {
                        OpenNCP(cds.lpData);
                    }
                    break;
                default:
                    break;
            }
            // Every message, the two handled ones included, continues to the default handling.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Languages.txt holds the index of the language in use on its first line, then one
        /// "name=file" line per language file beside it.
        /// </summary>
        private void GetLang()
        {
            string strLangPath = Path.Combine(Application.StartupPath, "Language");
            using (StreamReader sr = new StreamReader(Path.Combine(strLangPath, "Languages.txt")))
            {
                m_LangDesc.Clear();
                // Convert.ToInt16 throws on a missing or non-numeric first line. Example: lines
                // "1", "English=en.xml", "Deutsch=de.xml" give index 1, which selects de.xml
                // below.
                m_nCurLanSel = Convert.ToInt16(sr.ReadLine());
                while (!sr.EndOfStream)
                {
                    string[] list1 = sr.ReadLine().Split('=');
                    // Lines without exactly one '=' are skipped and take no index, so the index
                    // counts well-formed lines only.
                    if (list1.Length == 2)
                        m_LangDesc.Add(list1[1]);
                }
            }
            // Comments and whitespace are skipped so only element nodes reach the check below.
            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            xmlSettings.IgnoreComments = true;
            xmlSettings.IgnoreWhitespace = true;
            // Cleared first because GetLang runs again after Options; Add throws on a key already
            // present, including a key repeated within one file.
            CLangGlobal.m_dictLanguage.Clear();
            using (XmlReader reader = XmlReader.Create(Path.Combine(strLangPath, m_LangDesc[m_nCurLanSel]), xmlSettings))
            {
                while (reader.Read())
                {
                    // Only string elements with exactly two attributes count; the first attribute
                    // is taken as the key and the second as the text, by position, not by name.
                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "string" && reader.AttributeCount == 2)
                    {
                        CLangGlobal.m_dictLanguage.Add(reader.GetAttribute(0), reader.GetAttribute(1));
                    }
                }
            }
            // Keys "0" to "15" must exist in the chosen file; the indexer throws
            // KeyNotFoundException otherwise.
            fileToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["0"];
            openToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["1"];
            compareToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["2"];
            saveToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["3"];
            exportToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["4"];
            exitToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["5"];
            viewToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["6"];
            diffOnlyToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["7"];
            toolsToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["8"];
            networkToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["9"];
            compensationToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["10"];
            optionsToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["11"];
            helpToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["12"];
            aboutToolStripMenuItem.Text = CLangGlobal.m_dictLanguage["13"];
            labelGotoID.Text = CLangGlobal.m_dictLanguage["14"];
            this.Text = CLangGlobal.m_dictLanguage["15"];
        }

        /// <summary>
        /// The definitions of the series of the file loaded last: Param\Params.xml,
        /// Param\Groups{series}.xml and Param\Servo.xml.
        /// </summary>
        private void LoadDefinitions()
        {
            string strParamPath = Path.Combine(Application.StartupPath, "Param");
            m_Params = (CParams)ReadXml(typeof(CParams), Path.Combine(strParamPath, "Params.xml"));
            // The series is appended to the name: a SeriesType of 2 loads Param\Groups2.xml.
            m_Groups = (CGroupMap)ReadXml(typeof(CGroupMap), Path.Combine(strParamPath, "Groups" + GlobalParam.SeriesType + ".xml"));
            m_ServoInfo = (CServoInfo)ReadXml(typeof(CServoInfo), Path.Combine(strParamPath, "Servo.xml"));
        }

        private static object ReadXml(Type type, string strFile)
        {
            // A missing file or malformed XML throws to the caller; the reader is disposed once
            // Deserialize has returned.
            using (StreamReader sr = new StreamReader(strFile))
            {
                return new XmlSerializer(type).Deserialize(sr);
            }
        }

        /// <summary>
        /// Reads the file through a hidden FormInfo and returns a FormOrg holding its tables, not
        /// yet shown, or null when the file was refused. The window text is the path that saving
        /// reads and writes.
        /// </summary>
        private FormOrg LoadNCP(string strFile)
        {
            FormInfo frmInfo = new FormInfo();
            frmInfo.m_strFileName = strFile;
            frmInfo.Show();
            frmInfo.Visible = false;
            // m_bLoaded is read right after Show, with no wait in between.
            if (!frmInfo.m_bLoaded)
            {
                frmInfo.Close();
                return null;
            }
            // Definitions reload only after the file is accepted; a refused file leaves the
            // previous ones as they were.
            LoadDefinitions();

            FormOrg frm = new FormOrg();
            frm.InitDatas(m_Params, m_Groups);
            foreach (string strDesc in m_Groups.IDDescription)
            {
                // "ID=text" describes a parameter, "ID.n=text" its n-th bit field.
                int nPos = strDesc.IndexOf('=');
                // Entries without '=' are skipped; text after the first '=' may itself contain
                // '='.
                if (nPos < 0)
                    continue;
                string[] strKey = strDesc.Substring(0, nPos).Split('.');
                // The bit number becomes hundredths: "1234.3=text" gives key 1234.03 and
                // "1234=text" gives 1234.0. Convert.ToUInt16 throws on an ID above 65535 or one
                // that is not numeric.
                double dKey = Convert.ToUInt16(strKey[0]) + (strKey.Length > 1 ? Convert.ToInt32(strKey[1]) / 100.0 : 0);
                // The indexer overwrites, so a repeated key keeps its last description.
                frm.m_IDDescription[dKey] = strDesc.Substring(nPos + 1);
            }
            foreach (SERVO_STRUCT servo in m_ServoInfo.m_Params)
            {
                int nGroup = Convert.ToInt32(servo.Group);
                int nNo = Convert.ToInt32(servo.No);
                // Group goes in the low 16 bits and number in the high bits: group 3, No 5 gives 3
                // | 5 << 16 = 327683.
                frm.m_dictServoTag[(uint)nGroup | (uint)nNo << 16] = servo;
                // The list is padded with -1 so it can be indexed by group, and a group without
                // entries keeps -1. Example: a first entry of group 2, No 7 yields [-1, -1, 7].
                while (frm.m_listMaxNoPerGroup.Count <= nGroup)
                    frm.m_listMaxNoPerGroup.Add(-1);
                frm.m_listMaxNoPerGroup[nGroup] = Math.Max(frm.m_listMaxNoPerGroup[nGroup], nNo);
            }
            // Every table FormInfo read is handed to the new form before FormInfo is closed.
            frm.m_listAllDataIDs = frmInfo.m_listAllDataIDs;
            frm.m_listAllDataValues = frmInfo.m_listAllDataValues;
            frm.m_listPortInfo = frmInfo.m_listPortInfo;
            frm.m_listServoInfo = frmInfo.m_listServoInfo;
            frm.m_listAlarms = frmInfo.m_listAlarms;
            frm.m_nAlarmYear = frmInfo.m_nAlarmYear;
            frm.m_listUserVar = frmInfo.m_listUserVar;
            frm.m_listEquipVar = frmInfo.m_listEquipVar;
            frm.m_EquipInfoList = frmInfo.m_EquipInfoList;
            frm.m_VersionList = frmInfo.m_VersionList;
            frm.m_HoldVarList = frmInfo.m_HoldVarList;
            frm.m_ExtendedVarList = frmInfo.m_ExtendedVarList;
            frm.m_listCutterInfo = frmInfo.m_listCutterInfo;
            frm.m_listLatheCutterOffset = frmInfo.m_listLatheCutterOffset;
            frm.m_listLatheCutterWear = frmInfo.m_listLatheCutterWear;
            frm.m_listLatheCutterPoint = frmInfo.m_listLatheCutterPoint;
            frm.m_listGCoord = frmInfo.m_listGCoord;
            frm.m_MLCHoldVar_D = frmInfo.m_MLCHoldVar_D;
            frm.m_MLCHoldVar_M = frmInfo.m_MLCHoldVar_M;
            frm.m_bHasDatas = true;
            frm.Text = strFile;
            frmInfo.Close();
            return frm;
        }

        public void OpenNCP(string strFile)
        {
            FormOrg frm = LoadNCP(strFile);
            // A refused file opens no window.
            if (frm == null)
                return;
            // MdiParent is set before InitializeFont and Show, so the child appears inside this
            // window with the current font.
            frm.MdiParent = this;
            frm.InitializeFont();
            frm.Show();
            m_frmOrg = frm;
        }

        /// <summary>
        /// Shows two files side by side in one FormCompare; the two FormOrg live inside it.
        /// </summary>
        public void CompareNCP(string strFile1, string strFile2)
        {
            FormOrg frm1 = LoadNCP(strFile1);
            FormOrg frm2 = LoadNCP(strFile2);
            // Both files are read before either is checked; if one is refused, the other FormOrg
            // is dropped without being shown.
            if (frm1 == null || frm2 == null)
                return;
            // Only a form with TopLevel false can be added as a control to another form, which
            // FormCompare needs in order to hold both.
            frm1.TopLevel = false;
            frm2.TopLevel = false;
            FormCompare frm = new FormCompare();
            frm.MdiParent = this;
            frm.SetForms(frm1, frm2);
            frm.Show();
            m_frmCompare = frm;
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "NCP (*.ncp)|*.ncp";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                OpenNCP(dlg.FileName);
            }
        }

        private void compareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "NCP (*.ncp)|*.ncp";
            dlg.Multiselect = true;
            dlg.Title = CLangGlobal.m_dictLanguage["16"];
            // Only a selection of exactly two files starts a compare; the first name in FileNames
            // becomes frm1.
            if (dlg.ShowDialog(this) == DialogResult.OK && dlg.FileNames.Length == 2)
            {
                CompareNCP(dlg.FileNames[0], dlg.FileNames[1]);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A live FormOrg takes precedence; FormCompare.SaveToNCP is called without a path.
            if (m_frmOrg != null && !m_frmOrg.IsDisposed)
                m_frmOrg.SaveToNCP(m_frmOrg.Text);
            else if (m_frmCompare != null && !m_frmCompare.IsDisposed)
                m_frmCompare.SaveToNCP();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Returning before the dialog when no file or compare window is live means the else
            // branch below only runs with a live FormCompare.
            if ((m_frmOrg == null || m_frmOrg.IsDisposed) && (m_frmCompare == null || m_frmCompare.IsDisposed))
                return;
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Excel (*.xls)|*.xls";
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            if (m_frmOrg != null && !m_frmOrg.IsDisposed)
                m_frmOrg.SaveToXLS(dlg.FileName);
            else
                m_frmCompare.SaveToXLS(dlg.FileName);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void diffOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only a live compare window takes the Checked state; other kinds of children ignore
            // it.
            if (m_frmCompare != null && !m_frmCompare.IsDisposed)
                m_frmCompare.EnableDiffOnly(diffOnlyToolStripMenuItem.Checked);
        }

        /// <summary>
        /// Enter in the box jumps to the ID typed there, "ID" or "ID.n" for its n-th bit field.
        /// </summary>
        private void textBoxGotoID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            // Keeps the Enter key press from reaching the text box.
            e.SuppressKeyPress = true;
            string[] strID = textBoxGotoID.Text.Trim().Split('.');
            ushort nID;
            int nBit = 0;
            // An ID that is not a ushort, or a bit part that is not an integer, ends silently.
            // Without a bit part nBit stays 0 and GotoID gets -1; "120.3" gives ID 120 and bit
            // index 2. Parts after the second are ignored.
            if (!ushort.TryParse(strID[0], out nID) || (strID.Length > 1 && !int.TryParse(strID[1], out nBit)))
                return;
            if (m_frmOrg != null && !m_frmOrg.IsDisposed)
                m_frmOrg.GotoID(nID, nBit - 1);
            else if (m_frmCompare != null && !m_frmCompare.IsDisposed)
                m_frmCompare.GotoID(nID, nBit - 1);
        }

        private void networkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FormNetwork(this).ShowDialog(this);
        }

        private void compensationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormDataCompInput frmInput = new FormDataCompInput();
            // The table opens only on OK, and the input dialog itself is handed to FormDataComp.
            if (frmInput.ShowDialog(this) == DialogResult.OK)
            {
                FormDataComp frm = new FormDataComp(frmInput);
                frm.MdiParent = this;
                frm.Show();
                m_frmDataComp = frm;
            }
        }

        /// <summary>
        /// After OK the language and font are read again and every open window redraws with them.
        /// </summary>
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormOptions frm = new FormOptions();
            // Only the current index is handed over; nothing is read back from the dialog, and the
            // new language and font come from Languages.txt and Properties.Settings.
            frm.m_CurLanSel = m_nCurLanSel;
            if (frm.ShowDialog(this) != DialogResult.OK)
                return;
            GetLang();
            GlobalParam.font = new Font(Properties.Settings.Default.FontName, Properties.Settings.Default.FontSize);
            // Each child kind has its own InitializeFont; children of any other kind are left
            // unchanged.
            foreach (Form child in this.MdiChildren)
            {
                if (child is FormOrg)
                    ((FormOrg)child).InitializeFont();
                else if (child is FormCompare)
                    ((FormCompare)child).InitializeFont();
                else if (child is FormDataComp)
                    ((FormDataComp)child).InitializeFont();
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FormAbout().ShowDialog(this);
        }
    }
}
