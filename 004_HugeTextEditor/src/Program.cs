using System;
using System.Windows.Forms;

namespace HugeTextEditor
{
    static class Program
    {
        /// <summary>
        /// Starts the editor on its own. A file named on the command line is opened by
        /// FormMain_Load through m_strCurFilePath.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FormMain form = new FormMain();
            if (args.Length > 0)
                form.m_strCurFilePath = args[0];
            Application.Run(form);
        }
    }
}
