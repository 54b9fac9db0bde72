using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using HugeTextEditor;

namespace Robotics.Tests.HugeTextEditor
{
    /// <summary>
    /// Test driver: shows a real FormMain, reaches its private members by name, and answers the
    /// modal dialogs it opens (message boxes, its own dialogs, Mono's file dialogs). The editor's
    /// language files are put where it reads them, and the files it writes there are put back
    /// as they were when this is disposed.
    /// </summary>
    internal sealed class Editor : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        readonly StartupFiles m_files = new StartupFiles(new[] { "004_HugeTextEditor/TextEditLanguage" }, "RecentFiles.xml");
        public FormMain Form;
        /// <summary>Texts of the message boxes answered so far.</summary>
        public readonly List<string> Messages = new List<string>();

        public Editor(string strPath = null)
        {
            Start(strPath);
        }

        /// <summary>Opens a new window, as the program or TelroRo does.</summary>
        public void Start(string strPath = null)
        {
            Form = new FormMain();
            if (strPath != null)
                Form.m_strCurFilePath = strPath;
            Answer(() => Form.Show());
        }

        public object Call(string strName, params object[] args)
        {
            foreach (MethodInfo m in typeof(FormMain).GetMethods(Any))
                if (m.Name == strName && m.GetParameters().Length == args.Length)
                {
                    try { return m.Invoke(Form, args); }
                    catch (TargetInvocationException ex) { throw ex.InnerException; }
                }
            throw new MissingMethodException(strName);
        }

        public T Get<T>(string strField) { return (T)Field(Form, strField); }
        public void Set(string strField, object value) { typeof(FormMain).GetField(strField, Any).SetValue(Form, value); }
        public RichTextBox View { get { return Get<RichTextBox>("richTextBoxEditor"); } }
        public VScrollBar Bar { get { return Get<VScrollBar>("vScrollBar1"); } }
        public long LineCount { get { return (long)Call("GetStringCount"); } }
        public string Line(long n) { return (string)Call("GetAString", n); }
        /// <summary>The numbers the gutter paints, one per visible row.</summary>
        public string[] Gutter { get { return (string[])Field(Field(Form, "richTextBoxLineNum"), "m_Text"); } }
        /// <summary>The document text, lines joined by "\n".</summary>
        public string Text
        {
            get
            {
                var lines = new List<string>();
                for (long i = 0; i < LineCount; i++)
                    lines.Add(Line(i));
                return string.Join("\n", lines);
            }
        }

        /// <summary>
        /// Presses a key as the editor's KeyDown handler sees it; a key the handler lets through
        /// is then applied by the control, as a typed character is.
        /// </summary>
        public void Key(Keys keys, string strTyped = null)
        {
            var e = new KeyEventArgs(keys);
            Call("richTextBox1_KeyDown", View, e);
            if (!e.SuppressKeyPress && strTyped != null)
                View.SelectedText = strTyped;
            Call("richTextBox1_KeyUp", View, new KeyEventArgs(keys));
        }

        /// <summary>Types letters, digits and spaces.</summary>
        public void Type(string strText)
        {
            foreach (char c in strText)
                Key((Keys)char.ToUpper(c), c.ToString());
        }

        /// <summary>Presses Shift alone: its own KeyDown, which comes before a shifted key's.</summary>
        public void PressShift()
        {
            Call("richTextBox1_KeyDown", View, new KeyEventArgs(Keys.ShiftKey | Keys.Shift));
        }

        /// <summary>Releases Shift after a shift selection.</summary>
        public void ReleaseShift()
        {
            Call("richTextBox1_KeyUp", View, new KeyEventArgs(Keys.ShiftKey));
        }

        /// <summary>
        /// Clicks at a row and column of the view, or drags from there to a second place.
        /// </summary>
        public void Click(int nRow, int nCol, int nToRow = -1, int nToCol = 0)
        {
            int nStart = View.GetFirstCharIndexFromLine(nRow) + nCol;
            View.SelectionStart = nStart;
            View.SelectionLength = 0;
            var e = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            Call("richTextBox1_MouseDown", View, e);
            if (nToRow >= 0)
            {
                int nEnd = View.GetFirstCharIndexFromLine(nToRow) + nToCol;
                // Mono raises SelectionChanged before a new selection has its length.
                View.Select(Math.Min(nStart, nEnd), Math.Abs(nEnd - nStart));
                Call("richTextBox1_SelectionChanged", View, EventArgs.Empty);
            }
            Call("richTextBox1_MouseUp", View, e);
        }

        /// <summary>Loads a file as Open does after its dialog; any message box fails.</summary>
        public void Load(string strPath)
        {
            Answer(() => Call("LoadFile", strPath));
        }

        /// <summary>Runs a menu or toolbar handler of the form.</summary>
        public void Menu(string strHandler)
        {
            Call(strHandler, null, EventArgs.Empty);
        }

        static object Field(object o, string strName)
        {
            return o.GetType().GetField(strName, Any).GetValue(o);
        }

        /// <summary>
        /// Runs the action, answering each modal dialog it opens in turn (Modal.Answer), and keeps
        /// the texts of the message boxes in Messages.
        /// </summary>
        public void Answer(Action action, params Action<Form>[] answers)
        {
            Messages.AddRange(Modal.Answer(action, answers));
            WaitIdle();
        }

        /// <summary>Fills a dialog's controls by name, then clicks the named button.</summary>
        public static Action<Form> Fill(string strButton, Action<Func<string, Control>> fill)
        {
            return f =>
            {
                Func<string, Control> find = name => f.Controls.Find(name, true)[0];
                fill(find);
                ((Button)find(strButton)).PerformClick();
            };
        }

        /// <summary>
        /// Waits for the progress window to close, without drawing meanwhile (two threads drawing
        /// at once is not safe under Mono), then processes pending messages.
        /// </summary>
        public static void WaitIdle()
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (ProgressOpen() && DateTime.Now < end)
                System.Threading.Thread.Sleep(20);
            Application.DoEvents();
        }

        public static bool ProgressOpen()
        {
            try
            {
                foreach (Form f in Application.OpenForms)
                    if (f is FormProgress)
                        return true;
            }
            catch (InvalidOperationException)
            {
                return true;
            }
            return false;
        }

        public void Dispose()
        {
            Form.Dispose();
            WaitIdle();
            m_files.Dispose();
        }

    }

    /// <summary>Base of the test classes: a temporary folder for the files a test makes.</summary>
    public abstract class FileTest : IDisposable
    {
        protected readonly string m_dir = Path.Combine(Path.GetTempPath(), "hte_" + Guid.NewGuid().ToString("N"));

        protected FileTest()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        protected string MakeFile(string strName, string strText)
        {
            string path = Path.Combine(m_dir, strName);
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes(strText));
            return path;
        }
    }
}
