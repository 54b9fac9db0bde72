using System;
using System.Text;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Shows and edits the header of a subroutine file (.sbd): label, comment, version, author
    /// and machine. For an export the version, author and comment are edited; for an import the
    /// label can be changed (same kind, P or I) and the options say whether the version row is
    /// kept and whether device and row comments of the file overwrite the project's.
    /// </summary>
    public partial class SubroutineDialog : Form
    {
        private bool m_bImport;
        private Ladder LDB;

        public SubroutineDialog(bool import, Ladder ld)
        {
            InitializeComponent();
            m_bImport = import;
            LDB = ld;
            this.Text = MainData.rmLang.GetString("Subroutine") + (import ? " - Import" : " - Export");
            tbLabel.ReadOnly = !import;
            tbVersion.ReadOnly = import;
            tbAuthor.ReadOnly = import;
            chkWriteVersion.Visible = import;
            chkOverDevCmt.Visible = import;
            chkOverRowCmt.Visible = import;
            if (!import)
            {
                Machine = SysDef.MachineTypeString[MainData.MachineType];
                this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, chkWriteVersion.Top + 36);
            }
        }

        // Texts read from fixed-width fields may carry their NUL padding; it is not shown.
        public string Label { get { return tbLabel.Text; } set { tbLabel.Text = (value ?? "").TrimEnd('\0'); } }
        public string Comment { get { return tbComment.Text; } set { tbComment.Text = (value ?? "").TrimEnd('\0'); } }
        public string Version { get { return tbVersion.Text; } set { tbVersion.Text = (value ?? "").TrimEnd('\0'); } }
        public string Author { get { return tbAuthor.Text; } set { tbAuthor.Text = (value ?? "").TrimEnd('\0'); } }
        public string Machine { get { return tbMachine.Text; } set { tbMachine.Text = (value ?? "").TrimEnd('\0'); } }
        public bool WriteVersionAuthor { get { return chkWriteVersion.Checked; } }
        public bool OverWriteDevComm { get { return chkOverDevCmt.Checked; } }
        public bool OverWriteLineComm { get { return chkOverRowCmt.Checked; } }

        private string m_strOrgLabel;

        private void SubroutineDialog_Shown(object sender, EventArgs e)
        {
            m_strOrgLabel = tbLabel.Text;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            tbLabel.Text = tbLabel.Text.Trim().ToUpper();
            // The .sbd header holds NUL-terminated UTF-8 fields of 32 (version, author) and 64
            // (comment) bytes, and the version row of the ladder holds 49 bytes.
            bool ok = Encoding.UTF8.GetByteCount(Version) < 32 && Encoding.UTF8.GetByteCount(Author) < 32 &&
                      Encoding.UTF8.GetByteCount(Comment) < 64 &&
                      MainData.MLCEncoding.GetByteCount("#Version:" + Version + "#Author:" + Author) <= 49;
            if (!ok)
            {
                MessageBox.Show(MainData.rmLang.GetString("Exceed range"), MainData.rmLang.GetString("Input Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (m_bImport && !string.IsNullOrEmpty(m_strOrgLabel))
            {
                // The new label must be of the same kind as the one in the file.
                bool isInterrupt = LDB.Device.Validate_Label_I(m_strOrgLabel);
                bool valid = isInterrupt ? LDB.Device.Validate_Label_I(tbLabel.Text) : LDB.Device.Validate_Label_P(tbLabel.Text, false);
                if (!valid)
                {
                    MessageBox.Show(MainData.rmLang.GetString(isInterrupt ? "I Input Error" : "P Input Error"), MainData.rmLang.GetString("Input Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
