/*
 * Drives the editor's main window against a local controller simulator to check communication
 * settings, going online and offline, the ladder monitor, RUN/STOP, forcing and value entry, and
 * the bit, register and device monitors. Each controller test wraps its work in a Controller,
 * which points the simulator at a fresh folder with chosen rights and sets the editor's connection
 * addresses to loopback. Controller then acts as a second client that writes inputs and registers
 * and reads back what the editor wrote. Most tests start from the small compiled ladder built by
 * Program, and Controller.Dispose must run before the next test so the environment variable and
 * addresses are restored.
 */
extern alias MLCSim;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MLCEditor;
using Xunit;
using Cnc = MLCSim::CNCNetLib;
using Box = Robotics.Tests.TelroRo.Ui;
using MLCSettings = MLCEditor.Properties.Settings;

namespace Robotics.Tests.MLCEditor
{
    /// <summary>
    /// The online jobs against the controller stand-in: communication settings, online mode, the
    /// ladder monitor, RUN/STOP, forcing and values, and the bit, register and device monitors.
    /// </summary>
    public class OnlineTests
    {
        /// <summary>
        /// A controller of its own (MLC_SIM_DIR in a temporary folder) with the given rights and
        /// password, at the addresses the editor connects with; a second connection reads and
        /// changes its devices as its own program would.
        /// </summary>
        internal sealed class Controller : IDisposable
        {
            /// <summary>
            /// The controller file writes this password beside the permission, so every Controller
            /// instance uses the same one.
            /// </summary>
            public const string Password = "2468";
            /// <summary>
            /// A new GUID per instance keeps parallel or leftover simulator folders apart; Dispose
            /// deletes it recursively.
            /// </summary>
            public readonly string Folder = Path.Combine(Path.GetTempPath(), "mlcsim" + Guid.NewGuid().ToString("N"));
            /// <summary>
            /// Captured when the field initialises, before the constructor overwrites the variable,
            /// so Dispose can put the earlier value back (null if it was unset).
            /// </summary>
            readonly string m_oldDir = Environment.GetEnvironmentVariable("MLC_SIM_DIR");
            /// <summary>
            /// This second connection is separate from the editor's own, so the test can read and
            /// write devices while the editor is online or monitoring.
            /// </summary>
            readonly Cnc.Communication m_comm = new Cnc.Communication();

            public Controller(int permission)
            {
                // The folder must exist before Permit writes Controller.ini into it.
                Directory.CreateDirectory(Folder);
                Permit(permission);
                // Set after the ini file exists so the simulator finds its rights from the start.
                Environment.SetEnvironmentVariable("MLC_SIM_DIR", Folder);
                // Both addresses point at loopback, so the editor connects to this simulator
                // without showing the settings dialog.
                MainData.DefaultLocalIP = "127.0.0.1";
                MainData.DefaultCNCIP = "127.0.0.1";
            }

            /// <summary>
            /// The rights the controller gives the next connections.
            /// </summary>
            public void Permit(int permission)
            {
                // The file is rewritten in full each call; it holds one Permission line and one
                // Password line with CRLF endings.
                File.WriteAllText(Path.Combine(Folder, "Controller.ini"), "Permission=" + permission + "\r\nPassword=" + Password + "\r\n");
            }

            /// <summary>
            /// Connects lazily on first use, and again if the connection has dropped, so Read and
            /// Write never run on a closed link.
            /// </summary>
            Cnc.Communication Comm
            {
                get
                {
                    // Checks the link on every access, so a connection lost mid-test is reopened
                    // rather than failing the read.
                    if (!m_comm.isComm_Connect())
                        m_comm.Comm_Connect("127.0.0.1", "127.0.0.1", 1000);
                    return m_comm;
                }
            }

            /// <summary>
            /// A nonzero return from the device read fails the test at once, so callers always get
            /// data from a successful read.
            /// </summary>
            public byte[] Read(uint type, uint start, uint num)
            {
                byte[] data;
                // The out buffer holds the raw device bytes; for word devices each value is two
                // bytes, low byte first, as the D tests show.
                Assert.Equal(0, Comm.Read_MLCDeviceData(type, start, num, out data));
                return data;
            }

            /// <summary>
            /// For word types (5, 7 and 8 or above) two bytes make one device, so the count is
            /// halved; e.g. Write(D, 10, 0x39, 0x30) writes one word and Write(X, 0, 1) one bit.
            /// </summary>
            public void Write(uint type, uint start, params byte[] data)
            {
                // The count passed is the number of devices, not bytes; an odd byte count for a
                // word type drops the last byte through integer division.
                Assert.Equal(0, Comm.Write_MLCDeviceStatus(type, start, (uint)data.Length / (type == 5 || type == 7 || type >= 8 ? 2u : 1u), data));
            }

            /// <summary>
            /// Disconnects before deleting the folder, because the simulator reads that folder
            /// while the link is open.
            /// </summary>
            public void Dispose()
            {
                m_comm.Comm_Disconnect();
                Environment.SetEnvironmentVariable("MLC_SIM_DIR", m_oldDir);
                // Clears both addresses rather than restoring them, so a later test that needs an
                // address must set it itself.
                MainData.DefaultLocalIP = MainData.DefaultCNCIP = null;
                Directory.Delete(Folder, true);
            }
        }

        /// <summary>
        /// Device type codes passed to Read and Write; D is 8, so Write treats its bytes as 16-bit
        /// words.
        /// </summary>
        const uint X = 0, Y = 1, M = 2, D = 8;

        /// <summary>
        /// A new project, compiled: LD X0, OUT Y0 on line 0 and LD X1, MOV K5 D10 on line 1.
        /// </summary>
        internal static Ladder Program(MainForm form)
        {
            // Ui.NewProject gives an empty ladder, so these four commands fill rows 0 and 1 from
            // the start.
            Ui.NewProject(form);
            Ladder ld = form.LDB;
            foreach (string line in new[] { "LD X0", "OUT Y0", "LD X1", "MOV K5 D10" })
                Assert.True(ld.InstructionCommandInput(line));
            // The compile shows a message box; the answer is registered before the click so the
            // modal box is closed and PerformClick returns.
            using (Box.Answer("MessageBoxForm", box => Box.Click(box, "OK")))
                form.BnLadToCode.PerformClick();
            // Online tests need compiled code, so a failed compile stops here rather than later
            // with a connection error.
            Assert.True(MainData.CompileFg);
            return ld;
        }

        /// <summary>
        /// The popup menu items are private fields of LadderForm, so reflection reads the field by
        /// name before clicking; a wrong name throws a NullReferenceException.
        /// </summary>
        static void Click(LadderForm lad, string item)
        {
            ((ToolStripMenuItem)typeof(LadderForm).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lad)).PerformClick();
            // Pumps the message loop so the write the click starts has reached the controller
            // before the caller reads it back.
            Ui.Pump(50);
        }

        [Fact]
        public void CommunicationSettingsFindTheControllerAndAreKeptForTheNextStart()
        {
            // Ui.Run supplies a shown main form and runs the body on its UI thread.
            Ui.Run(form =>
            {
                using (new Controller(1))
                {
                    // Clears the addresses the Controller just set, so only the search in the
                    // dialog can fill them in.
                    MainData.DefaultLocalIP = MainData.DefaultCNCIP = null;
                    // The handler is registered first and runs when the settings dialog opens
                    // modally from the menu click below.
                    Ui.Answer<CommunicationSettingForm>(d =>
                    {
                        Ui.Find<Button>(d, "btnSearch").PerformClick();
                        Assert.Equal("127.0.0.1", Ui.Find<ComboBox>(d, "cbCNCIP").Text);
                        // Accepting stores the found addresses in MainData and, as the rest of the
                        // test checks, in the settings kept for the next start.
                        d.AcceptButton.PerformClick();
                    });
                    form.MmCommSet.PerformClick();
                    Assert.Equal("127.0.0.1", MainData.DefaultLocalIP);
                    Assert.Equal("127.0.0.1", MainData.DefaultCNCIP);

                    // The next start connects to the same controller.
                    form.Close();
                    // Cleared again so the new MainForm can only get the addresses by loading them
                    // from the kept settings.
                    MainData.DefaultLocalIP = MainData.DefaultCNCIP = null;
                    using (MainForm again = new MainForm())
                    {
                        again.Show();
                        // Lets the new window finish its Load handling, where the kept addresses
                        // are read.
                        Ui.Pump(100);
                        Assert.Equal("127.0.0.1", MainData.DefaultLocalIP);
                        Assert.Equal("127.0.0.1", MainData.DefaultCNCIP);
                        again.Close();
                    }
                }
            });
        }

        [Fact]
        public void OnlineModeConnectsShowsTheControllerStateAndGoesOffline()
        {
            Ui.Run(form =>
            {
                using (Controller cnc = new Controller(1))
                {
                    // Only a compiled program can go online; the returned ladder is not needed
                    // here.
                    Program(form);
                    form.BnOnline.PerformClick();
                    Assert.True(MainData.OnlineModeFg);
                    // Online mode enables RUN and disables transfer; the offline checks below
                    // expect the reverse.
                    Assert.True(form.BnOnline.Checked && form.MmRun.Enabled && !form.MmTrans.Enabled);
                    // The status label is filled from the controller by polling, hence WaitFor; a
                    // new simulator reports STOP.
                    Assert.True(Ui.WaitFor(() => form.tslMonitorItem.Text == "STOP"));

                    // A close cancelled at the save question stays online.
                    using (Box.Answer("MessageBoxForm", box => Box.Click(box, "Cancel")))
                        form.Close();
                    // Cancelling the save question aborts the close before the editor goes
                    // offline.
                    Assert.True(MainData.OnlineModeFg);

                    form.BnOnline.PerformClick();
                    Assert.False(MainData.OnlineModeFg);
                    // Going offline empties the status label at once, with no wait.
                    Assert.Equal("", form.tslMonitorItem.Text);
                    Assert.True(!form.BnOnline.Checked && !form.MmRun.Enabled && form.MmTrans.Enabled);
                }
            });
        }

        [Fact]
        public void OnlineIsRefusedWithoutMonitorRightsOrController()
        {
            Ui.Run(form =>
            {
                // Permission 0 gives no monitor rights, so going online is refused without a box
                // to answer.
                using (new Controller(0))
                {
                    Program(form);
                    form.BnOnline.PerformClick();
                    Assert.False(MainData.OnlineModeFg);

                    // No simulator answers at this address, so the connection fails and the editor
                    // shows an error box, answered OK.
                    MainData.DefaultCNCIP = "127.0.0.2";
                    using (Box.Answer("MessageBoxForm", box => Box.Click(box, "OK")))
                        form.BnOnline.PerformClick();
                    Assert.False(MainData.OnlineModeFg);
                    // The button must not stay checked after a failed connection.
                    Assert.False(form.BnOnline.Checked);
                }
            });
        }

        [Fact]
        public void LadderMonitorShowsContactsAndValuesOfTheControllerMemory()
        {
            Ui.Run(form =>
            {
                using (Controller cnc = new Controller(1))
                {
                    Ladder ld = Program(form);
                    // Starting the ladder monitor goes online as well, as the next assertion
                    // checks.
                    form.BnMonitorLad.PerformClick();
                    Assert.True(MainData.MonitorFlag && MainData.OnlineModeFg);
                    Assert.True(form.MmMonitorLad.Checked);

                    // Writes X0 on through the test's own connection, as a field input would.
                    cnc.Write(X, 0, 1);
                    // Two bytes, low first: 0x3039 = 12345, read back below as a signed 16-bit
                    // value.
                    cnc.Write(D, 10, 0x39, 0x30);
                    Assert.True(Ui.WaitFor(() => ld.MLCMonitor.GetDevMonitorState("X0")));
                    Assert.Equal(12345, BitConverter.ToInt16(ld.MLCMonitor.GetDevMonitorValue("D10"), 0));
                    // Y0 reads off even with X0 on; the controller is never put in RUN in this
                    // test.
                    Assert.False(ld.MLCMonitor.GetDevMonitorState("Y0"));
                    cnc.Write(X, 0, 0);
                    // The monitor keeps polling, so turning X0 off is seen again after a wait.
                    Assert.True(Ui.WaitFor(() => !ld.MLCMonitor.GetDevMonitorState("X0")));

                    form.BnMonitorLad.PerformClick();
                    Assert.False(MainData.MonitorFlag);
                    // Once monitoring stops, the monitor reports X0 as off without reading the
                    // controller.
                    Assert.False(ld.MLCMonitor.GetDevMonitorState("X0"));
                }
            });
        }

        [Fact]
        public void RunAndStopAskFirstAndSwitchTheController()
        {
            Ui.Run(form =>
            {
                using (Controller cnc = new Controller(1))
                {
                    Program(form);
                    form.BnOnline.PerformClick();
                    // RUN asks for confirmation first; Cancel must leave M2978 at 0.
                    using (Box.Answer("MessageBoxForm", box => Box.Click(box, "Cancel")))
                        form.MmRun.PerformClick();
                    Assert.Equal(0, cnc.Read(M, 2978, 1)[0]);

                    using (Box.Answer("MessageBoxForm", box => Box.Click(box, "OK")))
                        form.MmRun.PerformClick();
                    // After OK the write of M2978 has happened by the time PerformClick returns,
                    // so no wait is needed.
                    Assert.Equal(1, cnc.Read(M, 2978, 1)[0]);
                    // The status label follows the controller's state on the next poll, hence the
                    // wait.
                    Assert.True(Ui.WaitFor(() => form.tslMonitorItem.Text == "RUN"));

                    using (Box.Answer("MessageBoxForm", box => Box.Click(box, "OK")))
                        form.BnStop.PerformClick();
                    Assert.Equal(0, cnc.Read(M, 2978, 1)[0]);
                    Assert.True(Ui.WaitFor(() => form.tslMonitorItem.Text == "STOP"));
                }
            });
        }

        [Fact]
        public void ForceAndSetValueAtTheCursorWriteTheController()
        {
            Ui.Run(form =>
            {
                using (Controller cnc = new Controller(1))
                {
                    Ladder ld = Program(form);
                    form.BnOnline.PerformClick();
                    // Row 0, column 0 is the LD X0 cell, so the force items below act on X0.
                    ld.mem_x = 0;
                    ld.mem_y = 0;
                    // PopON forces the device under the cursor on; the controller reads 1 straight
                    // after the pumped click.
                    Click(form.LdForm, "PopON");
                    Assert.Equal(1, cnc.Read(X, 0, 1)[0]);
                    Click(form.LdForm, "PopOff");
                    Assert.Equal(0, cnc.Read(X, 0, 1)[0]);

                    ld.mem_x = 1;
                    // Row 1, column 45 is the cell of MOV K5 D10, so the value dialog opens
                    // already naming D10.
                    ld.mem_y = 45;
                    Ui.Answer<EnterValueDialog>(d =>
                    {
                        Assert.Equal("D10", d.cbDeviceName.Text);
                        Ui.Find<TextBox>(d, "tbValue").Text = "-2";
                        d.AcceptButton.PerformClick();
                    });
                    Click(form.LdForm, "PopChgVal");
                    // Minus 2 as a 16-bit two's-complement value is 0xFFFE, read back low byte
                    // first as FE FF.
                    Assert.Equal(new byte[] { 0xFE, 0xFF }, cnc.Read(D, 10, 1));
                }
            });
        }

        [Fact]
        public void DeviceMonitorButtonShowsTheVrtTables()
        {
            Ui.Run(form =>
            {
                // Runs offline with no Controller; the device monitor shows the project's VRT
                // tables, not controller memory.
                Ui.NewProject(form);
                // Build adds the VRT table X10 with values 100 to 103 on row 1.
                ProjectFileTests.Build(form, false);
                form.BnMonitorDev.PerformClick();
                DebugVRTTableForm view = Application.OpenForms.OfType<DebugVRTTableForm>().Single();
                DataGridView grid = Ui.Find<DataGridView>(view, "dgvTable");
                // Columns 0, 2, 3 and 4 of the first row hold the table number, type, count of
                // values and the values themselves.
                Assert.Equal(new object[] { 1, "VRT", 4, "100, 101, 102, 103" },
                             new[] { 0, 2, 3, 4 }.Select(c => grid.Rows[0].Cells[c].Value).ToArray());
                view.Close();
            });
        }

        [Fact]
        public void BitRegisterAndDeviceMonitorsFollowTheController()
        {
            Ui.Run(form =>
            {
                using (Controller cnc = new Controller(1))
                {
                    Program(form);
                    form.BnOnline.PerformClick();
                    // M101 on and D2 = 77 (two bytes, low first) are set before the monitors open.
                    cnc.Write(M, 101, 1);
                    cnc.Write(D, 2, 77, 0);

                    form.MmViewBit.PerformClick();
                    BitDeviceMonitorForm bits = BitDeviceMonitorForm.Control;
                    Ui.Find<ComboBox>(bits, "cbType").SelectedItem = "M";
                    // The bit grid starts at M100, so row 0 cell 0 is M100 (off) and cell 1 is
                    // M101 (on).
                    Ui.Find<NumericUpDown>(bits, "nudStart").Value = 100;
                    DataGridView bitGrid = Ui.Find<DataGridView>(bits, "dgvBit");
                    Assert.True(Ui.WaitFor(() => "1".Equals(bitGrid.Rows[0].Cells[1].Value)));
                    Assert.Equal("M100", bitGrid.Rows[0].HeaderCell.Value);
                    Assert.Equal("0", bitGrid.Rows[0].Cells[0].Value);

                    form.MmViewReg.PerformClick();
                    RegisterDeviceMonitorForm regs = RegisterDeviceMonitorForm.Control;
                    Ui.Find<ComboBox>(regs, "cbType").SelectedItem = "D";
                    DataGridView regGrid = Ui.Find<DataGridView>(regs, "dgvReg");
                    // The register grid row 0 starts at D0, so cell 2 is D2, read as the decimal
                    // text 77.
                    Assert.True(Ui.WaitFor(() => "77".Equals(regGrid.Rows[0].Cells[2].Value)));
                    Assert.Equal("D0", regGrid.Rows[0].HeaderCell.Value);

                    form.MmViewDevice.PerformClick();
                    DeviceMonitorForm devs = DeviceMonitorForm.Control;
                    TextBox name = Ui.Find<TextBox>(devs, "tbDevice");
                    // D0000100 is accepted with leading zeros; the three adds give three rows in
                    // this order.
                    foreach (string dev in new[] { "Y5", "D2", "D0000100" })
                    {
                        name.Text = dev;
                        Ui.Find<Button>(devs, "btnAdd").PerformClick();
                    }
                    DataGridView devGrid = Ui.Find<DataGridView>(devs, "dgvDevice");
                    Assert.Equal(3, devGrid.Rows.Count);
                    cnc.Write(Y, 5, 1);
                    // 0x03E8 = 1000, written low byte first, is shown in the third row for
                    // D0000100.
                    cnc.Write(D, 100, 0xE8, 0x03);
                    Assert.True(Ui.WaitFor(() => "ON".Equals(devGrid.Rows[0].Cells[1].Value)));
                    Assert.True(Ui.WaitFor(() => "1000".Equals(devGrid.Rows[2].Cells[2].Value)));
                    // D2 was written before the device monitor opened, so its 77 is shown with no
                    // wait.
                    Assert.Equal("77", devGrid.Rows[1].Cells[2].Value);

                    // The monitors follow later changes.
                    cnc.Write(M, 101, 0);
                    // All three monitor windows are still open and polling, so each must show the
                    // new values.
                    cnc.Write(D, 2, 78, 0);
                    Assert.True(Ui.WaitFor(() => "0".Equals(bitGrid.Rows[0].Cells[1].Value) && "78".Equals(regGrid.Rows[0].Cells[2].Value)
                                                 && "78".Equals(devGrid.Rows[1].Cells[2].Value)));
                }
            });
        }
    }
}
