using System;
using System.Windows.Forms;

namespace MLCEditor
{
    static class Program
    {
        /// <summary>
        /// Starts the editor; a project file given as the first argument is opened at start.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length > 0)
                MainData.OpenFilePath = args[0];
            Application.Run(new MainForm());
        }
    }
}
