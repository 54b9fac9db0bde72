/*
 * Runs the editor's network and compensation windows against a controller whose state lives in
 * files under a per-test temporary folder. Each test writes Controller.ini and parameter files
 * there, starts the main window and lets Dialogs answer each modal window as it opens. The
 * constructor sets PARAMEDITOR_CNC_DIR before any window starts. Dispose undoes that, closes the
 * main window without save prompts and deletes the folder. Transfer wraps the common sequence of
 * search then button press, and the tests check the texts Dialogs recorded and the files left in
 * the controller folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ParamEditor;
using Xunit;

namespace Robotics.Tests.ParamEditor
{
    /// <summary>
    /// Search, download, upload and compensation data against the controller stand-in, which
    /// keeps its state in the folder PARAMEDITOR_CNC_DIR names.
    /// </summary>
    public class NetworkTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, removed
        /// recursively in Dispose.
        /// </summary>
        private readonly string m_dir = Ui.TempDir();
        private readonly string m_device;
        private readonly string m_networkInfo = Path.Combine(StartupFiles.StartupPath, "NetworkInfo.xml");
        /// <summary>
        /// Created with the test class so its timer already runs when the first modal window
        /// appears.
        /// </summary>
        private readonly Dialogs m_dialogs = new Dialogs();
        /// <summary>
        /// Copies the editor's language and parameter definition files into the startup folder and
        /// clears the saved controller list, all restored in Dispose.
        /// </summary>
        private readonly StartupFiles m_files = Ui.Files();
        /// <summary>
        /// Stays null until a test starts the editor; Dispose skips Quit in that case.
        /// </summary>
        private MDIMain m_main;

        public NetworkTests()
        {
            // Only the path is set here; the folder is created by Controller, so a test that never
            // calls it has no controller to find.
            m_device = Path.Combine(m_dir, "controller");
            Environment.SetEnvironmentVariable("PARAMEDITOR_CNC_DIR", m_device);
            // A password the program took earlier in this run must not open this controller.
            typeof(MDIMain).Assembly.GetType("GlobalParam").GetField("m_bPassPerm").SetValue(null, false);
        }

        public void Dispose()
        {
            if (m_main != null)
                Ui.Quit(m_main);
            m_dialogs.Dispose();
            Environment.SetEnvironmentVariable("PARAMEDITOR_CNC_DIR", null);
            m_files.Dispose();
            // The recursive delete also removes the controller folder and every uploaded file.
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// Overwrites Controller.ini on each call, which is how a test changes the controller
        /// between transfers; the password line stays fixed and is the one tests type to pass the
        /// check.
        /// </summary>
        private void Controller(string axes = "X,Y,Z", int editMode = 1)
        {
            Directory.CreateDirectory(m_device);
            File.WriteAllLines(Path.Combine(m_device, "Controller.ini"), new[] { "Name=CNC7", "Axes=" + axes, "EditMode=" + editMode, "Password=4321" });
        }

        private static void Press(Form f, string button)
        {
            Ui.Get<Button>(f, button).PerformClick();
        }

        /// <summary>
        /// Opens the network window, searches and presses the button; the other windows that come
        /// up are answered by the given password and replies.
        /// </summary>
        private void Transfer(string button, string password = null, DialogResult reply = DialogResult.None, string compensation = null)
        {
            // Answer runs for each new modal window; returning false makes Dialogs close it. The
            // network window searches first so a controller is listed before the button is
            // pressed.
            m_dialogs.Answer = f =>
            {
                if (f is FormNetwork)
                {
                    Press(f, "btnSearchCNC");
                    Press(f, button);
                    // The button's handler may already have closed the window, so it is closed
                    // here only if still shown.
                    if (!f.IsDisposed && f.Visible)
                        f.Close();
                }
                else if (f is FormCheckPWD && password != null)
                {
                    // The password window is answered only when a password is given; otherwise it
                    // falls through to the last branch and Dialogs closes it.
                    Ui.Get<TextBox>(f, "textBoxPWD").Text = password;
                    Press(f, "buttonOK");
                }
                else if (f is FormUploadComp && compensation != null)
                    Press(f, compensation);
                else if (Dialogs.IsMessage(f) && reply != DialogResult.None)
                    f.DialogResult = reply;
                else
                    return false;
                // True tells Dialogs this window was answered and must not be closed by it.
                return true;
            };
            // The network window is modal, so the answers above run inside this call.
            Ui.Click(m_main, "networkToolStripMenuItem");
            // Cleared so windows opened by later steps are closed instead of getting these
            // answers.
            m_dialogs.Answer = null;
        }

        /// <summary>
        /// Files on the controller live in its folder: uploads are checked here and download input
        /// is placed here.
        /// </summary>
        private string Uploaded(string name = "param.ncp")
        {
            return Path.Combine(m_device, name);
        }

        [Fact]
        public void Search_finds_the_controller_and_download_opens_its_parameters()
        {
            Controller();
            // The controller's file is the mill sample with the value of ID 10 in data set 0 set
            // to 42, so the download can be told apart from the open document.
            File.WriteAllBytes(Uploaded(), NcpFile.WithValue(Samples.Mill().ToBytes(), 0, 10, 42));
            m_main = Ui.Start(Samples.Mill().Save(Path.Combine(m_dir, "open.ncp")));
            string[] found = null;
            m_dialogs.Answer = f =>
            {
                Press(f, "btnSearchCNC");
                found = Ui.Get<ComboBox>(f, "cbCNCIP").Items.Cast<string>().ToArray();
                Press(f, "btnDownload");
                return true;
            };
            Ui.Click(m_main, "networkToolStripMenuItem");
            Assert.Equal(new[] { "CNC7\\127.0.0.1" }, found);
            // The open document is closed first; the downloaded file is the only one left.
            FormOrg frm = m_main.m_frmOrg;
            Assert.Same(frm, Assert.Single(m_main.MdiChildren));
            Assert.EndsWith(".tmp", frm.Text);
            // Finds ID 10's index in data set 0's ID list and reads the value at the same index in
            // the value list.
            Assert.Equal(42u, frm.m_listAllDataValues[0][frm.m_listAllDataIDs[0].IndexOf(10)]);

            // The controller is remembered for the next time.
            bool ready = false;
            // Returning false closes the window unanswered; this pass only reads what the window
            // shows when it opens.
            m_dialogs.Answer = f =>
            {
                found = Ui.Get<ComboBox>(f, "cbCNCIP").Items.Cast<string>().ToArray();
                ready = Ui.Get<Button>(f, "btnDownload").Enabled;
                return false;
            };
            Ui.Click(m_main, "networkToolStripMenuItem");
            Assert.Equal(new[] { "CNC7\\127.0.0.1" }, found);
            Assert.True(ready);

            // A fault during the download is reported and the window stays open.
            File.WriteAllLines(Path.Combine(m_device, "Controller.ini"), new[] { "EditMode=x" });
            // Controller.ini now holds only a non-numeric EditMode line; message boxes are left
            // for Dialogs to close, so the network window stays up to be checked.
            bool open = false;
            m_dialogs.Answer = f =>
            {
                if (Dialogs.IsMessage(f))
                    return false;
                Press(f, "btnDownload");
                // Read right after the button, before this answer returns false and Dialogs closes
                // the window.
                open = !f.IsDisposed && f.Visible;
                return false;
            };
            Ui.Click(m_main, "networkToolStripMenuItem");
            // Each Texts entry is caption and message joined by '|'; this message box has an empty
            // caption.
            Assert.Equal("|The connection to the controller was lost.", m_dialogs.Texts.Last());
            Assert.True(open);
        }

        [Fact]
        public void Upload_waits_for_edit_mode_axes_and_password_and_download_returns_it()
        {
            string file = Samples.Mill().Save(Path.Combine(m_dir, "up.ncp"));
            m_main = Ui.Start(file);
            // Edit mode 0 makes the controller refuse the transfer.
            Controller(editMode: 0);
            Transfer("btnUpload");
            Assert.Equal("|The controller's edit mode does not allow a transfer now.", m_dialogs.Texts.Last());

            Controller(axes: "X,Y");
            // Answering No to the axes question ends the upload, so that question is the last text
            // recorded.
            Transfer("btnUpload", reply: DialogResult.No);
            Assert.Equal("Import File|The axes of this file differ from the controller's axes. Upload all the same?", m_dialogs.Texts.Last());

            Controller();
            Transfer("btnUpload", password: "1111");
            Assert.Equal("|The controller refused the password.", m_dialogs.Texts.Last());
            // A refused password leaves no file on the controller.
            Assert.False(File.Exists(Uploaded()));

            FormOrg frm = m_main.m_frmOrg;
            Ui.Edit(frm, Ui.Row(frm, "10"), 3, "55");
            // Yes answers every message box shown during this upload, and the right password
            // passes the check.
            Transfer("btnUpload", password: "4321", reply: DialogResult.Yes);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Uploaded()));

            Transfer("btnDownload");
            frm = m_main.m_frmOrg;
            // The downloaded document has a title of its own, not the opened file's path.
            Assert.NotEqual(file, frm.Text);
            Assert.Equal(55u, frm.m_listAllDataValues[0][frm.m_listAllDataIDs[0].IndexOf(10)]);
        }

        [Fact]
        public void Compensation_data_is_uploaded_plain_and_plus()
        {
            Controller();
            m_main = Ui.Start();
            m_dialogs.Answer = f =>
            {
                // Start 0 to end 100 in steps of 10 gives 11 rows, the count the uploaded files
                // carry below.
                foreach (string[] input in new[] { new[] { "tbRefPoint", "5" }, new[] { "tbStartPoint", "0" }, new[] { "tbEndPoint", "100" }, new[] { "tbStep", "10" }, new[] { "tbInterval", "0.001" } })
                    Ui.Get<TextBox>(f, input[0]).Text = input[1];
                Press(f, "btnApply");
                return true;
            };
            Ui.Click(m_main, "compensationToolStripMenuItem");
            DataGridView table = Ui.Get<DataGridView>(m_main.m_frmDataComp, "dataGridView1");
            // A non-number in one row makes the upload refuse the whole table.
            table.Rows[3].Cells[2].Value = "abc";
            Transfer("btnUpload", password: "4321", compensation: "btnCompType");
            Assert.Equal("|The compensation data is incomplete: choose an axis and enter a number in every row.", m_dialogs.Texts.Last());

            table.Rows[3].Cells[2].Value = "0.004";
            Transfer("btnUpload", password: "4321", compensation: "btnCompType");
            // No password is supplied for the second upload, which uses the other compensation
            // type.
            Transfer("btnUpload", compensation: "btnCompAdvType");
            foreach (string name in new[] { "comp_256.ncp", "comp_257.ncp" })
            {
                byte[] comp = File.ReadAllBytes(Uploaded(name));
                // NcpFile.CrcOk checks the first 128 bytes, the header before the rows.
                Assert.True(NcpFile.CrcOk(comp, 0, 128));
                Assert.Equal(11u, BitConverter.ToUInt32(comp, 52));
                // Row 3 starts at 128 + 3 * 8 with a float position then a float value; position
                // 30 is start 0 plus three steps of 10.
                Assert.Equal(new[] { 30f, 0.004f }, new[] { BitConverter.ToSingle(comp, 128 + 3 * 8), BitConverter.ToSingle(comp, 132 + 3 * 8) });
            }

            // 0.9 / 0.3 falls just below 3 in float arithmetic; a step may be typed negative.
            foreach (string[] points in new[] { new[] { "0", "0.9", "0.3", "4" }, new[] { "100", "0", "-10", "11" } })
            {
                m_dialogs.Answer = f =>
                {
                    foreach (string[] input in new[] { new[] { "tbRefPoint", "5" }, new[] { "tbStartPoint", points[0] }, new[] { "tbEndPoint", points[1] }, new[] { "tbStep", points[2] }, new[] { "tbInterval", "0.001" } })
                        Ui.Get<TextBox>(f, input[0]).Text = input[1];
                    Press(f, "btnApply");
                    return true;
                };
                Ui.Click(m_main, "compensationToolStripMenuItem");
                // 0 to 0.9 by 0.3 gives 4 rows, and 100 down to 0 by -10 gives 11.
                Assert.Equal(int.Parse(points[3]), Ui.Get<DataGridView>(m_main.m_frmDataComp, "dataGridView1").Rows.Count);
            }
        }
    }
}
