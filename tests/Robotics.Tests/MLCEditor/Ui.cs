using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MLCEditor;

namespace Robotics.Tests.MLCEditor
{
    /// <summary>
    /// Runs a test on its own STA thread with a shown main window, the way Program.Main starts
    /// it, and puts the user settings and the shared program state back afterwards.
    /// </summary>
    internal static class Ui
    {
        public static void Run(Action<MainForm> body)
        {
            OnUiThread(() =>
            {
                Dictionary<string, object> settings = new Dictionary<string, object>();
                foreach (SettingsProperty p in global::MLCEditor.Properties.Settings.Default.Properties)
                    settings[p.Name] = global::MLCEditor.Properties.Settings.Default[p.Name];
                MainForm form = null;
                try
                {
                    // No earlier test's edits are left to save, and no earlier test's project
                    // is opened at start (MainForm_Load reads MainData.OpenFilePath).
                    MainData.DataChangeFg = false;
                    MainData.OpenFilePath = "";
                    form = new MainForm();
                    form.Show();
                    Pump(200);
                    body(form);
                }
                finally
                {
                    if (form != null && !form.IsDisposed)
                    {
                        MainData.DataChangeFg = false;
                        form.Close();
                        form.Dispose();
                    }
                    foreach (KeyValuePair<string, object> p in settings)
                        global::MLCEditor.Properties.Settings.Default[p.Key] = p.Value;
                    global::MLCEditor.Properties.Settings.Default.Save();
                    MainData.InsertMode = false;
                    MainData.OnlineModeFg = false;
                    MainData.MonitorFlag = false;
                }
            });
        }

        /// <summary>
        /// Runs a body on a new STA thread, as the program's own UI thread, and rethrows what
        /// it throws. A body still running after a minute waits on a window nobody answers:
        /// the thread is stopped and the test fails naming the open windows, so the run goes on.
        /// </summary>
        public static void OnUiThread(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(60)))
            {
                List<string> open = new List<string>();
                foreach (Form f in Application.OpenForms)
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    open.Add(f.GetType().Name + " \"" + (text != null ? text.GetValue(f) : f.Text) + "\"");
                }
                thread.Abort();
                throw new TimeoutException("The UI thread is blocked; open windows: " + string.Join(", ", open));
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (watch.ElapsedMilliseconds < ms);
        }

        /// <summary>
        /// Waits up to 5 s for the condition, pumping messages.
        /// </summary>
        public static bool WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
                Pump(20);
            return condition();
        }

        /// <summary>
        /// Answers the next modal form of type T, as a user would, once it is shown.
        /// </summary>
        public static void Answer<T>(Action<T> action) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    T dialog = open as T;
                    if (dialog != null && dialog.Visible)
                    {
                        timer.Stop();
                        timer.Dispose();
                        action(dialog);
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// A new project through File > New, saved under a temporary name.
        /// </summary>
        public static string NewProject(MainForm form)
        {
            // A folder of their own: the file dialogs list the folder, and a full temp folder slows them.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mlctests")).FullName;
            string path = Path.Combine(folder, "mlc" + Guid.NewGuid().ToString("N") + ".gmc");
            Answer<NewProjectDialog>(d =>
            {
                d.FileName_Txt.Text = path;
                d.AcceptButton.PerformClick();
            });
            form.MmNew.PerformClick();
            Pump(200);
            return path;
        }

        public static void Key(Control target, Keys key)
        {
            Invoke(target, "OnKeyDown", new KeyEventArgs(key));
            Pump(20);
        }

        public static void Mouse(Control target, string method, int x, int y)
        {
            Invoke(target, method, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Pump(20);
        }

        private static void Invoke(Control target, string method, EventArgs args)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { args });
        }
    }
}
