using System;
using System.Threading;
using System.Windows.Forms;

namespace TelroRo
{
    static class Program
    {
        private static String AppName = "CNCNetwork";

        [STAThread]
        static void Main()
        {
            // The mutex is owned by this UI thread for the whole run; FormMain_FormClosing releases
            // it when the user confirms closing.
            gMutex.m_Mutex = new Mutex(true, AppName);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());

            gMutex.m_Mutex.Close();
        }
    }

    /// <summary>
    /// Holds the mutex in a static field so it stays referenced for the whole run.
    /// </summary>
    internal class gMutex
    {
        static public Mutex m_Mutex;
    }
}
