using System;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Edits the program title, the designer and the company kept with the project.
    /// </summary>
    public partial class ProjectTitleDialog : Form
    {
        public ProjectTitleDialog()
        {
            InitializeComponent();
            this.Text = MainData.rmLang.GetString("Program Title");
            tbTitle.Text = MainData.ProgramTitle;
            tbDesigner.Text = MainData.DesignerName;
            tbCompany.Text = MainData.CompanyName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only a real change marks the project as changed.
            if (tbTitle.Text != MainData.ProgramTitle || tbDesigner.Text != MainData.DesignerName ||
                tbCompany.Text != MainData.CompanyName)
            {
                MainData.ProgramTitle = tbTitle.Text;
                MainData.DesignerName = tbDesigner.Text;
                MainData.CompanyName = tbCompany.Text;
                MainData.DataChangeFg = true;
                MainForm.Control.UpdateState();
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
