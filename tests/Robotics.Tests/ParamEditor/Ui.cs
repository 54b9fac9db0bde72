using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ParamEditor;
using Xunit;

namespace Robotics.Tests.ParamEditor
{
    /// <summary>
    /// Drives the editor's windows as a user would: the same handlers the mouse and keys reach.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, All).GetValue(o);
        }

        public static object Call(object o, string method, params object[] args)
        {
            try
            {
                return o.GetType().GetMethod(method, All).Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "p002-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The editor's language files and parameter definitions where it reads them, and no
        /// saved controller list.
        /// </summary>
        public static StartupFiles Files()
        {
            return new StartupFiles(new[] { "002_ParamEditor/Language", "002_ParamEditor/Param" }, "NetworkInfo.xml");
        }

        public static MDIMain Start(string file = null)
        {
            MDIMain main = file == null ? new MDIMain() : new MDIMain(file);
            main.Show();
            Application.DoEvents();
            return main;
        }

        /// <summary>
        /// Closes the main window without the save prompts.
        /// </summary>
        public static void Quit(MDIMain main)
        {
            foreach (Form child in main.MdiChildren)
            {
                if (child is FormOrg)
                    ((FormOrg)child).m_bChanged = false;
                else if (child is FormCompare)
                    ((FormCompare)child).m_frmOrg1.m_bChanged = ((FormCompare)child).m_frmOrg2.m_bChanged = false;
            }
            main.Close();
            main.Dispose();
        }

        public static ListView List(FormOrg frm)
        {
            return Get<ListView>(frm, "listView1");
        }

        /// <summary>
        /// Shows tab n by clicking it.
        /// </summary>
        public static void Tab(FormOrg frm, int n)
        {
            Get<TabControl>(frm, "tabControl1").SelectedIndex = n;
            Application.DoEvents();
        }

        public static int TabIndexOf(FormOrg frm, string name)
        {
            TabControl tabs = Get<TabControl>(frm, "tabControl1");
            for (int i = 0; i < tabs.TabPages.Count; i++)
                if (tabs.TabPages[i].Text == name)
                    return i;
            throw new ArgumentException(name);
        }

        /// <summary>
        /// The first row whose label column (1) reads label.
        /// </summary>
        public static int Row(FormOrg frm, string label)
        {
            foreach (ListViewItem item in List(frm).Items)
                if (item.SubItems.Count > 1 && item.SubItems[1].Text == label)
                    return item.Index;
            throw new ArgumentException(label);
        }

        public static string Cell(FormOrg frm, int row, int col)
        {
            return List(frm).Items[row].SubItems[col].Text;
        }

        public static void Select(FormOrg frm, int row)
        {
            List(frm).Items[row].Selected = true;
            Application.DoEvents();
        }

        /// <summary>
        /// Double-clicks the cell, types the text into the edit box and clicks back into the list.
        /// </summary>
        public static void Edit(FormOrg frm, int row, int col, string text)
        {
            DoubleClick(frm, row, col);
            TextBox box = Get<TextBox>(frm, "textBoxEdit");
            box.Text = text;
            List(frm).Focus();
            Application.DoEvents();
            Assert.False(box.Visible);
        }

        public static void DoubleClick(FormOrg frm, int row, int col)
        {
            ListView list = List(frm);
            Select(frm, row);
            System.Drawing.Rectangle cell = list.Items[row].SubItems[col].Bounds;
            Call(frm, "listView1_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0));
        }

        public static void Click(object form, string menuItem)
        {
            Get<ToolStripMenuItem>(form, menuItem).PerformClick();
            Application.DoEvents();
        }

        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")]
        private static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11")]
        private static extern int XFree(IntPtr data);
        [DllImport("libX11")]
        private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

        /// <summary>
        /// True when the topmost of the X windows inside the parent's window is the frame that
        /// holds the child's own window (Mono puts each control's window in a frame of its own).
        /// </summary>
        public static bool IsOnTop(Control child, Control parent)
        {
            Application.DoEvents();
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            try
            {
                IntPtr root, frame, children;
                int count;
                XQueryTree(display, child.Handle, out root, out frame, out children, out count);
                XFree(children);
                XQueryTree(display, parent.Handle, out root, out root, out children, out count);
                IntPtr top = Marshal.ReadIntPtr(children, (count - 1) * IntPtr.Size);
                XFree(children);
                return top == frame;
            }
            finally
            {
                XCloseDisplay(display);
            }
        }
    }

    /// <summary>
    /// Answers the modal windows that open while it lives: Answer gets each one once and returns
    /// true when it has answered; otherwise the window is closed. Texts keeps their captions and
    /// messages.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly Timer m_timer = new Timer { Interval = 100 };
        public Func<Form, bool> Answer;
        private readonly HashSet<Form> m_seen = new HashSet<Form>();
        public readonly List<string> Texts = new List<string>();

        public Dialogs()
        {
            m_timer.Tick += OnTick;
            m_timer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            Form[] forms;
            try
            {
                forms = Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                // FormNetwork's message thread opened or closed a window meanwhile.
                return;
            }
            foreach (Form f in forms)
            {
                // FormMsg belongs to FormNetwork's own thread and closes itself.
                if (!f.Modal || !f.Visible || f is FormMsg || !m_seen.Add(f))
                    continue;
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Texts.Add(f.Text + "|" + (text == null ? "" : text.GetValue(f)));
                // The answer runs after this tick, so the windows it opens are answered too.
                Func<Form, bool> answer = Answer;
                Form form = f;
                f.BeginInvoke((Action)(() =>
                {
                    if (answer == null || !answer(form))
                        form.Close();
                }));
            }
        }

        public static bool IsMessage(Form f)
        {
            return f.GetType().Name == "MessageBoxForm";
        }

        public void Dispose()
        {
            m_timer.Stop();
            m_timer.Dispose();
        }
    }
}
