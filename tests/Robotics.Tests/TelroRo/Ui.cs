using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Robotics.Tests.TelroRo
{
    /// <summary>
    /// Drives TelroRo's FormMain as a user would: on its own UI thread, through the handlers the
    /// designer wires, answering the dialogs it opens.
    /// </summary>
    internal static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Runs the body on a fresh STA thread and rethrows what it threw.</summary>
        public static void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                // Workers report back to this thread, as to the program's own UI thread. Mono's
                // context reaches only the first UI thread of the process, so this one is used.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(new ThreadContext());
                try { body(); }
                catch (Exception ex) { error = ex; }
                finally { WindowsFormsSynchronizationContext.AutoInstall = true; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(90)))
                throw new TimeoutException("UI thread did not finish");
            if (error != null)
                throw new Exception(error.Message, error);
        }

        sealed class ThreadContext : SynchronizationContext
        {
            readonly Control m_control = new Control();

            public ThreadContext()
            {
                m_control.CreateControl();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                m_control.BeginInvoke(d, state);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                m_control.Invoke(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        /// <summary>Pumps messages until the condition holds, for at most the given time.</summary>
        public static bool WaitFor(Func<bool> condition, int ms = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>
        /// While the returned timer runs, each dialog of this thread whose type name is given (a
        /// message box is "MessageBoxForm") is handed to answer once (a full name tells apart types of one name); the texts seen are
        /// kept. A window that may ignore a close while it loads is answered on every tick
        /// until it has closed.
        /// </summary>
        public static System.Windows.Forms.Timer Answer(string typeName, Action<Form> answer, List<string> seen = null, bool untilClosed = false)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 150;
            HashSet<Form> done = new HashSet<Form>();
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast()))
                {
                    if ((form.GetType().Name == typeName || form.GetType().FullName == typeName) && !form.InvokeRequired && form.Visible && (done.Add(form) || untilClosed))
                    {
                        if (seen != null)
                            seen.Add(MessageText(form));
                        answer(form);
                    }
                }
            };
            timer.Start();
            return timer;
        }

        static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form form in forms)
                yield return form;
        }

        /// <summary>Clicks the first button found with one of these texts, in their order.</summary>
        public static void Click(Form form, params string[] texts)
        {
            foreach (string text in texts)
            {
                foreach (Control control in Modal.All(form))
                {
                    if (control is Button && control.Text == text)
                    {
                        ((Button)control).PerformClick();
                        return;
                    }
                }
            }
            throw new InvalidOperationException("no button " + string.Join("/", texts) + " on " + form.GetType().Name);
        }

        static string MessageText(Form form)
        {
            FieldInfo field = form.GetType().GetField("msgbox_text", Any);
            return field != null ? (string)field.GetValue(form) : form.Text;
        }

        public static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo info = type.GetMethod(method, Any);
            try
            {
                return info.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>Calls a handler the designer wires, as the control would.</summary>
        public static void Handler(object form, string method)
        {
            Call(form, method, form, EventArgs.Empty);
        }

        public static T Get<T>(object target, string field)
        {
            Type type = target as Type ?? target.GetType();
            return (T)type.GetField(field, Any).GetValue(target is Type ? null : target);
        }

        public static void Set(object target, string field, object value)
        {
            Type type = target as Type ?? target.GetType();
            type.GetField(field, Any).SetValue(target is Type ? null : target, value);
        }

        /// <summary>Selects exactly the items with these texts.</summary>
        public static void Select(ListView view, params string[] texts)
        {
            foreach (ListViewItem item in view.Items)
                item.Selected = Array.IndexOf(texts, item.Text) >= 0;
        }

        public static List<string> Texts(ListView view)
        {
            List<string> texts = new List<string>();
            foreach (ListViewItem item in view.Items)
                texts.Add(item.Text);
            return texts;
        }

        public static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "telroro-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// <summary>
    /// One running TelroRo window, started as Program.Main starts it (holding the mutex), with its
    /// language files (and the editor's) in Application.StartupPath; every file the jobs write
    /// there is put back as it was when this is disposed.
    /// </summary>
    internal sealed class App : IDisposable
    {
        public static readonly string StartupPath = StartupFiles.StartupPath;
        readonly StartupFiles m_files;
        readonly Dictionary<string, object> m_settings = new Dictionary<string, object>();
        public global::TelroRo.FormMain Form;

        /// <summary>The program's user settings (CNCNetwork.Properties.Settings.Default).</summary>
        public static ApplicationSettingsBase Settings
        {
            get
            {
                Type type = typeof(global::TelroRo.FormMain).Assembly.GetType("CNCNetwork.Properties.Settings");
                return (ApplicationSettingsBase)type.GetProperty("Default", BindingFlags.Static | BindingFlags.Public).GetValue(null, null);
            }
        }

        public App()
        {
            foreach (SettingsProperty property in Settings.Properties)
                m_settings[property.Name] = Settings[property.Name];
            m_files = new StartupFiles(new[] { "001_TelroRo/Language", "004_HugeTextEditor/TextEditLanguage" },
                "IPInfos.xml", "SharedList.lst", "TelroRo.log", "RecentFiles.xml");
            Start();
        }

        public void Start()
        {
            Type mutex = typeof(global::TelroRo.FormMain).Assembly.GetType("TelroRo.gMutex");
            Ui.Set(mutex, "m_Mutex", new Mutex(true));
            Form = new global::TelroRo.FormMain();
            Form.Show();
            // The start ends when backgroundWorker1's completion has listed the folders.
            Assert.True(Ui.WaitFor(() => !Ui.Get<System.ComponentModel.BackgroundWorker>(Form, "backgroundWorker1").IsBusy, 10000));
        }

        public T Control<T>(string name) where T : Control
        {
            return Ui.Get<T>(Form, name);
        }

        /// <summary>Closes the window as the user does, confirming the question it asks.</summary>
        public void Close()
        {
            if (Form == null || Form.IsDisposed)
                return;
            using (Ui.Answer("MessageBoxForm", box => Ui.Click(box, "OK")))
            {
                Form.Close();
            }
            Form.Dispose();
            Ui.Get<Mutex>(typeof(global::TelroRo.FormMain).Assembly.GetType("TelroRo.gMutex"), "m_Mutex").Close();
        }

        public void Dispose()
        {
            Close();
            foreach (KeyValuePair<string, object> setting in m_settings)
                Settings[setting.Key] = setting.Value;
            Settings.Save();
            m_files.Dispose();
        }
    }
}
