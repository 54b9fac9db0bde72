/*
 * Lets the user pick a font name, font size and language, and previews the font whenever either
 * font box changes selection. On load it fills the font list from the installed families, shows
 * the saved font settings and translated captions, and reads language names from Languages.txt,
 * selecting the index held in m_CurLanSel. OK saves the font to application settings, then writes
 * the chosen language index into that same file, and only then sets the dialog result; Cancel just
 * closes.
 */
namespace ParamEditor
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    public partial class FormOptions : Form
    {
        /// <summary>
        /// Right-hand sides of the Languages.txt lines, kept at the same index as the matching name
        /// in comboBoxLanguage.
        /// </summary>
        private List<string> m_LangDesc = new List<string>();

        public FormOptions()
        {
            this.InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            FileStream stream = null;
            StreamWriter writer = null;
            float fontSize;
            try
            {
                // A size that doesn't parse stops here, before anything is saved, and the dialog
                // stays open.
                fontSize = Convert.ToSingle(this.comboBoxFontSize.Text);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                return;
            }
            // Settings are saved even if the language file write below fails, in which case
            // DialogResult is never set to OK.
            Properties.Settings.Default.FontName = this.comboBoxFontName.Text;
            Properties.Settings.Default.FontSize = fontSize;
            Properties.Settings.Default.Save();
            try
            {
                string path = Application.StartupPath + @"\Language\Languages.txt";
                // FileMode.Open writes from the start of the existing file and throws if it is
                // missing, which the catch below reports.
                stream = File.Open(path, FileMode.Open);
                writer = new StreamWriter(stream, Encoding.UTF8);
                this.m_CurLanSel = this.comboBoxLanguage.SelectedIndex;
                // The byte cast turns no selection (-1) into 255; the number is written as decimal
                // text.
                writer.Write((int) (byte) this.comboBoxLanguage.SelectedIndex);
                base.DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void comboBoxFontName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The preview waits until the typed size is a number.
            float fontSize;
            if (float.TryParse(this.comboBoxFontSize.Text, out fontSize))
            {
                this.labelPreviewFont.Font = new Font(this.comboBoxFontName.Text, fontSize);
            }
        }

        private void comboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only empty text is screened out here; every listed size parses.
            if (this.comboBoxFontSize.Text != "")
            {
                this.labelPreviewFont.Font = new Font(this.comboBoxFontName.Text, Convert.ToSingle(this.comboBoxFontSize.Text));
            }
        }

        private void FormOptions_Load(object sender, EventArgs e)
        {
            this.Font = GlobalParam.font;
            foreach (Control control in base.Controls)
            {
                control.Font = this.Font;
            }
            foreach (FontFamily family in FontFamily.Families)
            {
                this.comboBoxFontName.Items.Add(family.Name);
            }
            this.comboBoxFontName.Text = Properties.Settings.Default.FontName;
            // The stored size is truncated for display, so 10.5 shows as "10".
            this.comboBoxFontSize.Text = ((int) Properties.Settings.Default.FontSize).ToString();
            this.labelLang.Text = CLangGlobal.m_dictLanguage["34"];
            this.labelFontSize.Text = CLangGlobal.m_dictLanguage["73"];
            this.labelFontName.Text = CLangGlobal.m_dictLanguage["74"];
            this.Text = CLangGlobal.m_dictLanguage["59"];
            this.buttonOK.Text = CLangGlobal.m_dictLanguage["70"];
            this.buttonCancel.Text = CLangGlobal.m_dictLanguage["71"];
            using (StreamReader reader = new StreamReader(Application.StartupPath + @"\Language\Languages.txt"))
            {
                this.comboBoxLanguage.Items.Clear();
                this.m_LangDesc.Clear();
                while (!reader.EndOfStream)
                {
                    string[] strLanguage = reader.ReadLine().Split(new char[] { '=' });
                    // Only lines with exactly one '=' count: "English=en" adds "English", while
                    // "a=b=c" or a blank line is skipped.
                    if (strLanguage.Length == 2)
                    {
                        this.comboBoxLanguage.Items.Add(strLanguage[0]);
                        this.m_LangDesc.Add(strLanguage[1]);
                    }
                }
                // The caller sets m_CurLanSel before the form loads; an index past the end of the
                // list leaves nothing selected.
                if (this.comboBoxLanguage.Items.Count > this.m_CurLanSel)
                {
                    this.comboBoxLanguage.SelectedIndex = this.m_CurLanSel;
                }
            }
        }
    }
}
