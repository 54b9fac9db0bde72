/*
 * Enforces a single running instance through a named mutex. If the mutex already exists, it reads
 * the running window's handle from the registry and sends it a message before exiting. With no
 * argument that message is user message 0x8001. Otherwise the first argument goes across as a
 * WM_COPYDATA string. If the mutex is absent, this process creates and owns it, runs MDIMain with
 * the optional argument, and closes the mutex once the message loop ends.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;


namespace ParamEditor
{
    static class Program
    {
        private static String AppName = "CNCParamEditor";


        /// <summary>
        /// Win32 message id for passing a block of data to another process's window.
        /// </summary>
        public const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// Matches the Win32 COPYDATASTRUCT layout, with lpData marshalled as a null-terminated
        /// ANSI string.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public int dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [DllImport("User32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll")]
        public static extern int FindWindow(string lpClassName,
            string lpWindowName);

        [DllImport("user32.dll")]
        public static extern int FindWindowEx(int hWnd1, int hWnd2,
            string lpsz1, string lpsz2);

        [DllImport("User32.dll")]
        public static extern int SendMessage(int hWnd, int Msg, int wParam, ref COPYDATASTRUCT lParam);

        // This version supports WM_COPYDATA and user messages.
        [DllImport("User32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);


        [STAThread]
        static void Main(string[] args)
        {
            AppName = "CNCParamEditor";

            try
            {
                // OpenExisting throws WaitHandleCannotBeOpenedException when no mutex has this
                // name, so the catch block below is the first-instance path.
                gMutex.m_Mutex = Mutex.OpenExisting(AppName);

                //Mutex Exists.
                {
                    RegistryKey regkey = Registry.CurrentUser;

                    regkey.OpenSubKey(AppName);
                    // The handle is stored as an integer string under the name AppName + "Handle".
                    // If the value is missing, nothing is sent and this process just exits.
                    Object oHandle = regkey.GetValue(AppName + "Handle");
                    if (oHandle != null)
                    {

                        IntPtr outVal = new System.IntPtr(0);
                        IntPtr ptrWndParam = new System.IntPtr(0);
                        IntPtr ptrWndHandle = new System.IntPtr(Convert.ToInt32(oHandle.ToString()));

                        if (args.Length == 0)
                        {
                            // 0x8001 lies in the WM_APP range, WM_APP + 1; both parameters are
                            // zero.
                            SendMessage(ptrWndHandle, 0x8001, outVal, ptrWndParam);
                        }

                        else
                        {
                            COPYDATASTRUCT cds;
                            cds = new COPYDATASTRUCT();
                            cds.dwData = 1;
                            // Counts the bytes in the default ANSI encoding plus one for the
                            // terminating null, so "a.prm" gives 5 + 1 = 6.
                            cds.cbData = System.Text.Encoding.Default.GetBytes(args[0]).Length + 1;
                            cds.lpData = args[0];

                            SendMessage(ptrWndHandle, WM_COPYDATA, outVal, ref cds);


                        }


                    }
                    regkey.Close();

                }
            }
            catch (WaitHandleCannotBeOpenedException)
            {


                //Mutex doesn't exist
                gMutex.m_Mutex = new Mutex(true, AppName);

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                if (args.Length == 0)
                {
                    Application.Run(new MDIMain());
                }
                else
                {
                    Application.Run(new MDIMain(args[0].ToString()));
                }

                // Reached only after Application.Run returns, when the main form has closed.
                gMutex.m_Mutex.Close();

            }
            return;


        }
    }
    internal class gMutex
    {
        /// <summary>
        /// This static reference keeps the mutex object reachable while the first instance runs.
        /// </summary>
        static public Mutex m_Mutex;
    }
}
