using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Robotics.Tests
{
    /// <summary>
    /// Answers the modal windows (message boxes, Mono's file dialogs, the program's dialogs)
    /// that an action opens, in turn, as a user would. The tests of 003 and 004 use it.
    /// </summary>
    internal static class Modal
    {
        /// <summary>
        /// Runs the action; each modal window it opens goes to the next answer. Returns the
        /// texts of the message boxes seen. Fails when a window is left unanswered or an answer
        /// is left over.
        /// </summary>
        public static List<string> Answer(Action action, params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            HashSet<Form> seen = new HashSet<Form>();
            List<string> messages = new List<string>();
            string error = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                List<Form> forms = new List<Form>();
                foreach (Form f in Application.OpenForms)
                    forms.Add(f);
                foreach (Form f in forms)
                {
                    // Windows of other threads (another program's test left open) are not ours.
                    if (!f.Visible || !f.Modal || f.InvokeRequired || !seen.Add(f))
                        continue;
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text != null)
                        messages.Add((string)text.GetValue(f));
                    if (queue.Count == 0)
                    {
                        error = "unexpected window " + f.GetType().Name + ": " + (text != null ? text.GetValue(f) : f.Text);
                        f.DialogResult = DialogResult.Cancel;
                    }
                    else
                    {
                        // The answer runs after this tick, so the windows it opens are answered too.
                        Action<Form> answer = queue.Dequeue();
                        Form form = f;
                        f.BeginInvoke((Action)(() => answer(form)));
                    }
                    break;
                }
            };
            timer.Start();
            try
            {
                action();
                MLCEditor.Ui.Pump(100);
            }
            finally
            {
                timer.Dispose();
            }
            if (error != null)
                throw new InvalidOperationException(error);
            if (queue.Count > 0)
                throw new InvalidOperationException(queue.Count + " window(s) did not open; messages: " + string.Join(" | ", messages));
            return messages;
        }

        public static Action<Form> Reply(DialogResult result)
        {
            return f => f.DialogResult = result;
        }

        /// <summary>
        /// Goes to the file's folder in Mono's file dialog, types the full path and clicks Open
        /// or Save; again while the dialog has not taken it (up to 5 s).
        /// </summary>
        public static Action<Form> PickFile(string path)
        {
            return f =>
            {
                int tries = 0;
                bool moved = false;
                Timer retry = new Timer();
                retry.Interval = 200;
                retry.Tick += (s, e) =>
                {
                    if (!f.Visible || ++tries > 25)
                    {
                        retry.Dispose();
                        return;
                    }
                    foreach (Control c in All(f))
                    {
                        // The user goes to the file's folder first: the dialog refuses any
                        // name while it shows a folder that does not exist (a missing Desktop).
                        // The dialog lists the folder on a thread of its own, which posts the
                        // listing to the dialog: Open or Save waits for the tick after, and for
                        // that thread to end, so nothing is posted to a closed dialog.
                        if (c.GetType().Name == "MWFFileView")
                        {
                            if (!moved)
                                c.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(c, new object[] { null, Path.GetDirectoryName(path) });
                            else if (Listing(c))
                                return;
                        }
                        if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
                            c.Text = path;
                    }
                    moved = !moved;
                    if (moved)
                        return;
                    foreach (Control c in All(f))
                    {
                        if (c is Button && (c.Text.Contains("Save") || c.Text.Contains("Open")))
                        {
                            ((Button)c).PerformClick();
                            break;
                        }
                    }
                };
                retry.Start();
            };
        }

        /// <summary>Whether the file view's listing thread (Mono's MWFVFS.worker) still runs.</summary>
        private static bool Listing(Control fileView)
        {
            const BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
            object vfs = fileView.GetType().GetField("vfs", field).GetValue(fileView);
            System.Threading.Thread worker = (System.Threading.Thread)vfs.GetType().GetField("worker", field).GetValue(vfs);
            return worker != null && worker.IsAlive;
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }
    }
}
