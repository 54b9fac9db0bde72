namespace TelroRo
{
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the name of a new folder on the CNC; after OK the name is in m_strName.
    /// </summary>
    public class FormNewFolder : FormRename
    {
        public string m_strName = "";

        public FormNewFolder()
        {
            base.Name = "FormNewFolder";
            if (CLangGlobal.m_dictLanguage.ContainsKey("65"))
            {
                this.Text = CLangGlobal.m_dictLanguage["65"];
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (base.DialogResult == DialogResult.OK)
            {
                this.m_strName = base.GetFileName();
            }
            base.OnFormClosing(e);
        }
    }
}
