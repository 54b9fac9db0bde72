using System;
using System.IO;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Asks for the file and the machine type of a new project. On OK the machine type is set in
    /// MainData and the project takes the chosen file name; FileName_Txt holds the full path.
    /// </summary>
    public partial class NewProjectDialog : Form
    {
        public NewProjectDialog(string defaultPath)
        {
            InitializeComponent();
            this.Text = MainData.rmLang.GetString("create new project");
            FileName_Txt.Text = defaultPath;
            cbMachineType.Items.AddRange(SysDef.MachineTypeString);
            // A stored machine type outside the range of MachineTypeString falls back to the first
            // entry.
            cbMachineType.SelectedIndex = (MainData.MachineType >= 0 && MainData.MachineType < SysDef.MachineTypeString.Length) ? MainData.MachineType : 0;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "MLC Files(*.gmc)|*.gmc";
                // This dialog only picks a name and writes nothing, so an existing file is
                // accepted without a prompt.
                dlg.OverwritePrompt = false;
                if (!string.IsNullOrEmpty(FileName_Txt.Text))
                {
                    dlg.FileName = Path.GetFileName(FileName_Txt.Text);
                    string dir = Path.GetDirectoryName(FileName_Txt.Text);
                    // The start folder is seeded only when it exists.
                    if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
                    {
                        dlg.InitialDirectory = dir;
                    }
                }
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    FileName_Txt.Text = dlg.FileName;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string path = FileName_Txt.Text.Trim();
            string dir = null;
            try
            {
                if (path.Length > 0)
                {
                    // A name with no extension gets ".gmc", so "line1" becomes "line1.gmc". Any
                    // other extension is kept as typed.
                    if (Path.GetExtension(path).Length == 0)
                    {
                        path += ".gmc";
                    }
                    // A relative name is resolved against the current directory. Invalid
                    // characters or a misplaced colon throw, and the handlers below turn that into
                    // the error message.
                    path = Path.GetFullPath(path);
                    dir = Path.GetDirectoryName(path);
                }
            }
            catch (ArgumentException)
            {
                path = "";
            }
            catch (NotSupportedException)
            {
                path = "";
            }
            // Empty input, an unusable path and a missing folder all get the same message, and the
            // dialog stays open.
            if (path.Length == 0 || string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
            {
                MessageBox.Show(MainData.rmLang.GetString("FileError"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            FileName_Txt.Text = path;
            MainData.MachineType = cbMachineType.SelectedIndex;
            MainForm.Control.SetFileName(path);
            MainData.isSaveProject = false;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
