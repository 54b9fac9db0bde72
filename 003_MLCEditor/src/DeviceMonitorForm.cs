using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Online view of a list of devices added by the user: state, value and comment of each.
    /// The names are kept in MLCMonitor.DeviceNameList; getDeviceList builds
    /// MLCMonitor.DeviceStateList from them for the monitor, and DeviceDataUpdate shows what the
    /// monitor read into it.
    /// </summary>
    public partial class DeviceMonitorForm : Form
    {
        public static DeviceMonitorForm Control;

        private Ladder LDB;

        public DeviceMonitorForm(Ladder ld)
        {
            InitializeComponent();
            LDB = ld;
            Control = this;
            colDevice.HeaderText = MainData.rmLang.GetString("Device Name");
            colComment.HeaderText = MainData.rmLang.GetString("Device Comment");
            foreach (string name in LDB.MLCMonitor.DeviceNameList)
            {
                dgvDevice.Rows.Add(name, "", "", LDB.Comment.GetDeviceComment(name));
            }
        }

        /// <summary>
        /// Device names of the list, each once.
        /// </summary>
        private List<string> ListedNames()
        {
            List<string> names = new List<string>();
            foreach (DataGridViewRow row in dgvDevice.Rows)
            {
                string name = Convert.ToString(row.Cells[colDevice.Index].Value);
                if (!names.Contains(name))
                {
                    names.Add(name);
                }
            }
            return names;
        }

        /// <summary>
        /// Hands the listed devices to the monitor. States already read for a name are kept.
        /// </summary>
        public void getDeviceList()
        {
            List<string> names = ListedNames();
            List<TDEVSTATE> states = new List<TDEVSTATE>();
            foreach (string name in names)
            {
                TDEVSTATE state = null;
                if (LDB.MLCMonitor.DeviceStateList != null)
                {
                    state = LDB.MLCMonitor.DeviceStateList.Find(s => s.DevName == name);
                }
                if (state == null)
                {
                    state = new TDEVSTATE();
                    state.DevName = name;
                }
                states.Add(state);
            }
            LDB.MLCMonitor.DeviceNameList.Clear();
            LDB.MLCMonitor.DeviceNameList.AddRange(names);
            LDB.MLCMonitor.DeviceStateList = states;
        }

        public void DeviceDataUpdate()
        {
            foreach (DataGridViewRow row in dgvDevice.Rows)
            {
                string name = Convert.ToString(row.Cells[colDevice.Index].Value);
                TDEVSTATE state = (LDB.MLCMonitor.DeviceStateList == null) ? null : LDB.MLCMonitor.DeviceStateList.Find(s => s.DevName == name);
                string status = "";
                string value = "";
                if (state != null && MainData.OnlineModeFg)
                {
                    // Mode bit 1: the device has a bit state, bit 2: it has a value.
                    if ((state.DeviceMode & 1) != 0)
                    {
                        status = state.BitState ? "ON" : "OFF";
                    }
                    if ((state.DeviceMode & 2) != 0)
                    {
                        value = RegisterDeviceMonitorForm.FormatValue(state.ValState, 0, 2);
                    }
                }
                BitDeviceMonitorForm.SetIfChanged(row.Cells[colStatus.Index], status);
                BitDeviceMonitorForm.SetIfChanged(row.Cells[colValue.Index], value);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string name = tbDevice.Text.Trim().ToUpper();
            if (!IsPlainDevice(LDB, name))
            {
                MessageBox.Show(this, MainData.rmLang.GetString("Input Error") + ": " + tbDevice.Text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            dgvDevice.Rows.Add(name, "", "", LDB.Comment.GetDeviceComment(name));
            tbDevice.Clear();
            ListChanged();
        }

        private void tbDevice_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                btnAdd_Click(sender, e);
            }
        }

        /// <summary>
        /// A device the controller reads by name: a device letter and a number in the device's
        /// range (no constant, index register or Kn group), at most the 8 characters of the
        /// monitor's name field.
        /// </summary>
        internal static bool IsPlainDevice(Ladder ld, string name)
        {
            if (!Regex.IsMatch(name, "^[XYMATCDVZ][0-9]{1,7}$"))
            {
                return false;
            }
            TDevType type = (TDevType)Array.IndexOf(ld.Device.DeviceType, name.Substring(0, 1));
            return ld.Device.isCorrectDevNum(type, int.Parse(name.Substring(1)));
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (dgvDevice.CurrentRow != null)
            {
                dgvDevice.Rows.Remove(dgvDevice.CurrentRow);
                ListChanged();
            }
        }

        private void ListChanged()
        {
            getDeviceList();
            // The monitor sends the new list at its next step.
            LDB.MLCMonitor.DeviceMonitorUpdate();
        }

        private void DeviceMonitorForm_Load(object sender, EventArgs e)
        {
            if (MainData.OnlineModeFg)
            {
                getDeviceList();
                LDB.MLCMonitor.DeviceMonitorStart();
            }
        }

        private void DeviceMonitorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            getDeviceList();
            LDB.MLCMonitor.DeviceMonitorStop();
            if (Control == this)
            {
                Control = null;
            }
        }
    }
}
