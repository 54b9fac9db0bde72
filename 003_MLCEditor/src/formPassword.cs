using System;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Asks for the controller password when the controller refuses permission 16, which reading
    /// its program needs, and hands it to the controller over the open connection. A wrong
    /// password is refused with a message and the dialog stays open; OK closes it once the
    /// controller has granted the permission.
    /// </summary>
    public partial class formPassword : Form
    {
        //写入权限
        private const ushort WritePermission = 16;
        private CNCNetLib.CNCInfoClass m_CNCinfo;

        public formPassword(CNCNetLib.CNCInfoClass pCNCinfo)
        {
            InitializeComponent();
            m_CNCinfo = pCNCinfo;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (m_CNCinfo.UnLockPermission(WritePermission, tbPassword.Text) != 0)
            {
                MessageBox.Show(MainData.rmLang.GetString("Operating forbidden"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbPassword.SelectAll();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
