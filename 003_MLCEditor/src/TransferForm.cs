/*
 * A modal dialog that moves the ladder program between the editor and the controller in one
 * synchronous pass on the UI thread. The Transfer button checks the addresses, an open file when
 * writing, and unsaved changes. It then connects with CNCNetLib.CNCInfoClass and hands that
 * connection to Upload or Download, by the direction fixed in the constructor. Each step returns
 * an int where 0 is success, and the first nonzero value skips the remaining steps and chooses the
 * error message. Addresses, the comment option and the open project live in MainData and
 * MainForm.Control, which this form both reads and changes.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Writes the open program to the controller (PC to CNC) or reads the controller's program
    /// into a new project (CNC to PC), at the addresses of the communication settings. With
    /// "transfer ladder and comments" the .LAD and .LCM files go along with the .gmc file.
    /// </summary>
    public partial class TransferForm : Form
    {
        /// <summary>
        /// Passed to SetConnectInfo together with the local and controller addresses.
        /// </summary>
        private const int iTimeout = 3000;
        // Controller answers: -1 unreachable, -3 permission refused.
        private const int ErrConnect = -1;
        /// <summary>
        /// Download also returns this itself when the password dialog ends with anything but OK.
        /// </summary>
        private const int ErrPermission = -3;
        /// <summary>
        /// Set once in the constructor; it picks the heading text and whether btnTransfer_Click
        /// calls Upload or Download.
        /// </summary>
        private TransferType m_Type;

        public TransferForm(TransferType type)
        {
            InitializeComponent();
            m_Type = type;
            lblDirection.Text = (type == TransferType.PCtoCNC) ? "Write the program: PC -> CNC" : "Read the program: CNC -> PC";
            // Starts from the shared option; it is written back only when a transfer actually
            // begins.
            chkComment.Checked = MainData.bMLCTransferComment;
            ShowAddress();
        }

        private void ShowAddress()
        {
            // An empty address is shown as "-".
            lblAddress.Text = "Local: " + (string.IsNullOrEmpty(MainData.DefaultLocalIP) ? "-" : MainData.DefaultLocalIP)
                            + "    CNC: " + (string.IsNullOrEmpty(MainData.DefaultCNCIP) ? "-" : MainData.DefaultCNCIP);
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            CommunicationSettingForm dlg = new CommunicationSettingForm();
            dlg.ShowDialog(this);
            dlg.Dispose();
            // Re-read after the dialog closes, so the label matches whatever MainData now holds.
            ShowAddress();
        }

        private void SetProgress(int percent, string msg)
        {
            // The values used here (0, 10, 50, 100) stay within the bar's default 0 to 100 range.
            pbProgress.Value = percent;
            lblStatus.Text = msg;
            // The transfer blocks the UI thread, so without explicit repaints the label and bar
            // would not update until it ends.
            lblStatus.Refresh();
            pbProgress.Refresh();
        }

        /// <summary>
        /// Offers to save a changed program. Returns false when the transfer is to be given up.
        /// </summary>
        private bool AskSave()
        {
            // Yes saves and goes on only if the save succeeds, No goes on without saving, and
            // Cancel gives up.
            if (!MainData.DataChangeFg)
            {
                return true;
            }
            DialogResult result = MessageBox.Show(MainData.rmLang.GetString("want to save") + " " + MainData.GmcName + " ?",
                MainData.rmLang.GetString("Confirm"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                return MainForm.Control.SaveFile();
            }
            return (result == DialogResult.No);
        }

        private void btnTransfer_Click(object sender, EventArgs e)
        {
            // A missing address opens the settings dialog once; if an address is still empty
            // afterwards, nothing happens.
            if (string.IsNullOrEmpty(MainData.DefaultLocalIP) || string.IsNullOrEmpty(MainData.DefaultCNCIP))
            {
                btnSetting_Click(sender, e);
                if (string.IsNullOrEmpty(MainData.DefaultLocalIP) || string.IsNullOrEmpty(MainData.DefaultCNCIP))
                {
                    return;
                }
            }
            // Only writing needs a loaded ladder with a file path, since Upload sends that file.
            if (m_Type == TransferType.PCtoCNC && (MainForm.Control.LDB == null || string.IsNullOrEmpty(MainData.OpenFilePath)))
            {
                MessageBox.Show(MainData.rmLang.GetString("File doesn't exsit"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Asked in both directions, because Download closes the open project.
            if (!AskSave())
            {
                return;
            }
            MainData.bMLCTransferComment = chkComment.Checked;
            // Re-enabled in the finally block, even if a call throws.
            btnTransfer.Enabled = false;
            int iErr;
            CNCNetLib.CNCInfoClass pCNCinfo = new CNCNetLib.CNCInfoClass();
            try
            {
                SetProgress(10, "Connecting...");
                iErr = pCNCinfo.SetConnectInfo(MainData.DefaultLocalIP, MainData.DefaultCNCIP, iTimeout);
                // Each call runs only while iErr is still 0, and Disconnect runs even when the
                // connection never opened.
                if (iErr == 0)
                {
                    iErr = pCNCinfo.Connect();
                }
                if (iErr == 0)
                {
                    iErr = (m_Type == TransferType.PCtoCNC) ? Upload(pCNCinfo) : Download(pCNCinfo);
                }
            }
            finally
            {
                pCNCinfo.Disconnect();
                pCNCinfo.Dispose();
                btnTransfer.Enabled = true;
            }
            if (iErr == 0)
            {
                SetProgress(100, "Complete");
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                SetProgress(0, "");
                // -1 maps to "Connect Error" and -3 to "Operating forbidden"; anything else falls
                // to "FileError", for example -2 from a failed read in Download, shown as
                // "FileError (-2)".
                string msg = (iErr == ErrConnect) ? "Connect Error" : ((iErr == ErrPermission) ? "Operating forbidden" : "FileError");
                MessageBox.Show(MainData.rmLang.GetString(msg) + " (" + iErr.ToString() + ")",
                    MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private int Upload(CNCNetLib.CNCInfoClass pCNCinfo)
        {
            // Strips the extension, so "D:\prj\main.gmc" gives "D:\prj\main", and the ladder and
            // comment files are looked for beside it.
            string strBase = MainData.OpenFilePath.Substring(0, MainData.OpenFilePath.Length - Path.GetExtension(MainData.OpenFilePath).Length);
            string strLad = strBase + ".LAD";
            string strLcm = strBase + ".LCM";
            SetProgress(50, "Uploading...");
            // Comments go along only when the box is ticked and both files exist; otherwise the
            // program is sent alone, with empty names.
            if (chkComment.Checked && File.Exists(strLad) && File.Exists(strLcm))
            {
                return pCNCinfo.UPLOAD_MLC(MainData.OpenFilePath, strLad, strLcm);
            }
            return pCNCinfo.UPLOAD_MLC(MainData.OpenFilePath, string.Empty, string.Empty);
        }

        private int Download(CNCNetLib.CNCInfoClass pCNCinfo)
        {
            // CNC write permission attestation.
            if (pCNCinfo.Check_current_permission((ushort)16) != 0)
            {
                formPassword frmPassword = new formPassword(pCNCinfo);
                DialogResult result = frmPassword.ShowDialog(this);
                frmPassword.Dispose();
                if (result != DialogResult.OK)
                {
                    return ErrPermission;
                }
            }
            // GetTempFileName creates an empty file; it is deleted and its extension cut off, so
            // "...\tmp1A.tmp" becomes the base "...\tmp1A" for .GMC, .LAD and .LCM.
            string strBase = Path.GetTempFileName();
            File.Delete(strBase);
            strBase = strBase.Substring(0, strBase.LastIndexOf('.'));
            string strGmc = strBase + ".GMC";
            SetProgress(50, "Downloading...");
            int iErr = chkComment.Checked ? pCNCinfo.DOWNLOAD_MLC(strGmc, strBase + ".LAD", strBase + ".LCM")
                                          : pCNCinfo.DOWNLOAD_MLC(strGmc, string.Empty, string.Empty);
            if (iErr != 0)
            {
                return iErr;
            }
            // The read program replaces the open project.
            MainForm.Control.CloseProject();
            // A read failure returns -2, which btnTransfer_Click reports as a file error.
            if (!MainForm.Control.MLCFileRead(strGmc))
            {
                return -2;
            }
            // The project now points at the temporary .GMC file, and isSaveProject is set after
            // the tree is rebuilt.
            MainForm.Control.SetFileName(strGmc);
            MainForm.Control.ResettingPorject();
            MainForm.Control.ProjTreeInit(strGmc);
            MainForm.Control.ProjTreeUpdate();
            MainForm.Control.SetProjVisible(true);
            MainData.isSaveProject = true;
            return 0;
        }
    }
}
