/*
 * Shows the about dialog. The window title and version label are built from the executing
 * assembly's attributes and from localized words in MainData.rmLang. The form fades in on a timer
 * once it loads, and fades out in a blocking loop while it closes, from full opacity back to about
 * the 0.3 level it started at.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.IO;

namespace MLCEditor
{
    partial class AboutBox : Form
    {
        public AboutBox()
        {
            this.Opacity = 0.0;
            // InitializeComponent runs after the line above and sets Opacity to 0.3, so 0.3 is the
            // level the form first shows and the fade-in starts from.
            InitializeComponent();
            // MainData.rmLang starts out null, so it must be assigned before this dialog is built
            // or GetString fails here.
            this.Text = string.Format(MainData.rmLang.GetString("About") + " {0}", AssemblyTitle);
            this.labelVersion.Text = string.Format(MainData.rmLang.GetString("Version") + " {0}", AssemblyVersion);
        }

        #region アセンブリ属性アクセサー

        public string AssemblyTitle
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                if (attributes.Length > 0)
                {
                    AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                    if (titleAttribute.Title != "")
                    {
                        return titleAttribute.Title;
                    }
                }
                // Used when there is no title attribute or its title is empty: CodeBase is a URI
                // to the assembly file, and only the file name without its extension is kept.
                return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
            }
        }

        public string AssemblyVersion
        {
            get
            {
                // Get Version information
                string sVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // Remove the separator after the minor version
                sVersion = sVersion.Remove(sVersion.IndexOf(".", sVersion.IndexOf(".") + 1), 1);
                return sVersion;
            }
        }

        public string AssemblyDescription
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion

        private void AboutBox_Load(object sender, EventArgs e)
        {
            // The designer gives the timer no interval, so it ticks at the Windows Forms default
            // of 100 ms.
            tmrOpacity.Enabled = true;
        }

        private void tmrOpacity_Tick(object sender, EventArgs e)
        {
            // Starting from 0.3, about seven ticks reach full opacity, and then the timer is
            // stopped so it stops firing.
            this.Opacity = this.Opacity + 0.1;
            if (this.Opacity >= 1.0)
            {
                tmrOpacity.Enabled = false;
            }
        }

        private void AboutBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 100ms毎にOpacityを低下させAboutBoxを消去。
            for (double dOpa = this.Opacity; dOpa >= 0.3; dOpa -= 0.1)
            {
                // This loop runs on the UI thread, so Invalidate and Update force each step to be
                // painted before Sleep blocks. From full opacity that is about eight steps,
                // roughly 0.8 s, and the close itself is never cancelled.
                this.Opacity = dOpa;
                this.Invalidate();
                this.Update();
                Thread.Sleep(100);
            }
        }
    }
}
