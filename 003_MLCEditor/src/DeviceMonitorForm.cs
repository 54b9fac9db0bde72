using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Online view of a list of devices typed by the user: state, value and comment of each.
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
                dgvDevice.Rows.Add(name);
            }
        }

        /// <summary>
        /// Device names of the list that the monitor can read: a device letter and a number in
        /// the device's range.
        /// </summary>
        private List<string> ListedNames()
        {
            List<string> names = new List<string>();
            foreach (DataGridViewRow row in dgvDevice.Rows)
            {
                string name = Convert.ToString(row.Cells[colDevice.Index].Value).Trim().ToUpper();
                if (Regex.IsMatch(name, "^[XYMATCDVZ][0-9]+$") && LDB.Device.isCorrectDeviceName(name) && !names.Contains(name))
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
                if (row.IsNewRow)
                {
                    continue;
                }
                string name = Convert.ToString(row.Cells[colDevice.Index].Value).Trim().ToUpper();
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
                row.Cells[colStatus.Index].Value = status;
                row.Cells[colValue.Index].Value = value;
            }
        }

        private void dgvDevice_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = dgvDevice.Rows[e.RowIndex].Cells[colDevice.Index];
            string name = Convert.ToString(cell.Value).Trim().ToUpper();
            cell.Value = name;
            dgvDevice.Rows[e.RowIndex].Cells[colComment.Index].Value = LDB.Comment.GetDeviceComment(name);
            getDeviceList();
            // The monitor sends the new list at its next step.
            LDB.MLCMonitor.DeviceMonitorUpdate();
        }

        private void dgvDevice_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            getDeviceList();
            LDB.MLCMonitor.DeviceMonitorUpdate();
        }

        private void DeviceMonitorForm_Load(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvDevice.Rows)
            {
                if (!row.IsNewRow)
                {
                    row.Cells[colComment.Index].Value = LDB.Comment.GetDeviceComment(Convert.ToString(row.Cells[colDevice.Index].Value));
                }
            }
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
