/*
 * Shows live values of one word-device type, starting at the number in nudStart. The monitor asks
 * for the range through GetRegisterDeviceMonitorRange, passes raw bytes to
 * ReadRegisterDeviceMonitorData, and calls RegisterDeviceDataUpdate to repaint. Changing the type
 * or the start clears the stored bytes and asks the monitor for fresh data. ShowRange turns the
 * bytes into per-device offsets, then fills one grid row per 8 devices, with a Z row under each
 * row when V is selected. The static Control field points at the open instance between
 * construction and close.
 */
using System;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Online view of a range of word devices (T, C, D, V with Z): 128 devices from the start
    /// number, 8 a row, shown in the monitor number format (MainData.MonitorDataFormat). Monitor
    /// reads the range through GetRegisterDeviceMonitorRange and hands the data back through
    /// ReadRegisterDeviceMonitorData; with V it also hands back Z of the same numbers.
    /// </summary>
    public partial class RegisterDeviceMonitorForm : Form
    {
        /// <summary>
        /// Cleared on close only while it still points at this instance, so an older form closing
        /// does not unset a newer one.
        /// </summary>
        public static RegisterDeviceMonitorForm Control;

        private const int Columns = 8;
        private const int Groups = 16;
        /// <summary>
        /// Controller type codes of the word devices, in the order of the type list (SysDef).
        /// </summary>
        private static readonly int[] TypeCode = { 5, 7, 8, 10 };
        private static readonly TDevType[] DevTypes = { TDevType.T, TDevType.C, TDevType.D, TDevType.V };
        /// <summary>
        /// Data tagged with this code goes to m_DataZ whatever type is selected.
        /// </summary>
        private const int TypeZ = 11;

        /// <summary>
        /// Empty until the monitor delivers data; an empty array makes FormatValue return "" for
        /// every cell.
        /// </summary>
        private byte[] m_Data = new byte[0];
        private byte[] m_DataZ = new byte[0];

        public RegisterDeviceMonitorForm()
        {
            InitializeComponent();
            Control = this;
            foreach (TDevType t in DevTypes)
            {
                cbType.Items.Add(t.ToString());
            }
            cbType.SelectedIndex = 0;
        }

        private Ladder LDB
        {
            get { return MainForm.Control.LDB; }
        }

        private int DeviceCount
        {
            get
            {
                int max = (LDB != null) ? LDB.Device.maxDeviceValue(DevTypes[cbType.SelectedIndex]) : 0;
                // Example: a max of 255 with start 200 gives 56 devices, start 0 gives min(128,
                // 256) = 128, and a start past the max gives 0 through Math.Max.
                return Math.Max(0, Math.Min(Columns * Groups, max - (int)nudStart.Value + 1));
            }
        }

        public void GetRegisterDeviceMonitorRange(out int type, out int start, out int end)
        {
            // With no devices the type is -1 and end comes out as start - 1.
            type = (DeviceCount > 0) ? TypeCode[cbType.SelectedIndex] : -1;
            start = (int)nudStart.Value;
            end = start + DeviceCount - 1;
        }

        public void ReadRegisterDeviceMonitorData(int type, byte[] data)
        {
            // Data tagged with any other type, such as a late reply for the previously selected
            // type, falls through both branches and is dropped.
            if (type == TypeZ)
            {
                // Cloned, so later writes to the caller's buffer do not change what is shown.
                m_DataZ = (byte[])data.Clone();
            }
            else if (cbType.SelectedIndex >= 0 && type == TypeCode[cbType.SelectedIndex])
            {
                m_Data = (byte[])data.Clone();
            }
        }

        public void RegisterDeviceDataUpdate()
        {
            ShowRange();
        }

        public void RegisterDeviceDataClear()
        {
            m_Data = new byte[0];
            m_DataZ = new byte[0];
            ShowRange();
        }

        /// <summary>
        /// Text of the value at offset in the monitor number format. A 4-byte value is a 32-bit
        /// device; a 2-byte device shows as float together with the next device.
        /// </summary>
        public static string FormatValue(byte[] data, int offset, int size)
        {
            if (data == null || offset < 0 || offset + size > data.Length)
            {
                return "";
            }
            switch (MainData.MonitorDataFormat)
            {
                case eMonitFormat.DEC_NONSGLFORMAT:
                    return (size == 4) ? BitConverter.ToUInt32(data, offset).ToString() : BitConverter.ToUInt16(data, offset).ToString();
                case eMonitFormat.HEX_FORMAT:
                    return (size == 4) ? BitConverter.ToUInt32(data, offset).ToString("X8") : BitConverter.ToUInt16(data, offset).ToString("X4");
                case eMonitFormat.FLOAT_FORMAT:
                    // Reads 4 bytes whatever size is, so a 2-byte device shows together with the
                    // next one; the bound is checked against the whole array.
                    return (offset + 4 <= data.Length) ? BitConverter.ToSingle(data, offset).ToString("G7") : "";
                default:
                    return (size == 4) ? BitConverter.ToInt32(data, offset).ToString() : BitConverter.ToInt16(data, offset).ToString();
            }
        }

        private void ShowRange()
        {
            if (cbType.SelectedIndex < 0)
            {
                return;
            }
            bool withZ = (DevTypes[cbType.SelectedIndex] == TDevType.V);
            int start = (int)nudStart.Value;
            int count = DeviceCount;
            // Example: 20 devices give 3 rows, or 6 with V because each group adds a Z row.
            int rowsNeeded = ((count + Columns - 1) / Columns) * (withZ ? 2 : 1);
            // Rows are rebuilt only when their count changes; plain refreshes keep the grid, and
            // SetIfChanged touches only cells whose text differs.
            if (dgvReg.Rows.Count != rowsNeeded)
            {
                dgvReg.Rows.Clear();
                if (rowsNeeded > 0)
                {
                    dgvReg.Rows.Add(rowsNeeded);
                }
            }
            int[] offset = DeviceOffsets(start, count, m_Data.Length);
            int row = 0;
            for (int g = 0; g * Columns < count; g++)
            {
                FillRow(row++, cbType.Text, g, start, count, m_Data, offset);
                if (withZ)
                {
                    // Z offsets come from the Z data's own length, which can differ from m_Data's.
                    FillRow(row++, "Z", g, start, count, m_DataZ, DeviceOffsets(start, count, m_DataZ.Length));
                }
            }
        }

        private void FillRow(int row, string dev, int group, int start, int count, byte[] data, int[] offset)
        {
            BitDeviceMonitorForm.SetIfChanged(dgvReg.Rows[row].HeaderCell, dev + (start + group * Columns).ToString());
            for (int c = 0; c < Columns; c++)
            {
                int i = group * Columns + c;
                // offset has count + 1 entries, so offset[i + 1] exists for every i below count,
                // and the difference is the device's byte size.
                BitDeviceMonitorForm.SetIfChanged(dgvReg.Rows[row].Cells[c], (i < count) ? FormatValue(data, offset[i], offset[i + 1] - offset[i]) : "");
            }
        }

        /// <summary>
        /// Byte offsets of the devices in the read data (one more entry than devices). Devices
        /// take 2 bytes, 32-bit counters 4 when the data is long enough to hold them.
        /// </summary>
        private int[] DeviceOffsets(int start, int count, int length)
        {
            int[] offset = new int[count + 1];
            // Counters from min_C_Register_Value upward take 4 bytes only when the data is longer
            // than 2 bytes per device; otherwise c32 stays at int.MaxValue and every device takes
            // 2. Example: start 198, threshold 200, count 4 gives offsets 0, 2, 4, 8, 12.
            int c32 = (DevTypes[cbType.SelectedIndex] == TDevType.C && LDB != null && length > count * 2) ? LDB.Device.min_C_Register_Value(true) : int.MaxValue;
            for (int i = 0; i < count; i++)
            {
                offset[i + 1] = offset[i] + ((start + i >= c32) ? 4 : 2);
            }
            return offset;
        }

        private void Type_Changed(object sender, EventArgs e)
        {
            if (LDB != null)
            {
                // Clamped so the spin box maximum never goes below 0.
                nudStart.Maximum = Math.Max(0, LDB.Device.maxDeviceValue(DevTypes[cbType.SelectedIndex]));
            }
            Range_Changed(sender, e);
        }

        private void Range_Changed(object sender, EventArgs e)
        {
            // Clearing first blanks the old range's values until the monitor returns new data.
            RegisterDeviceDataClear();
            if (LDB != null)
            {
                LDB.MLCMonitor.RegisterDeviceMonitorUpdate();
            }
        }

        private void RegisterDeviceMonitorForm_Load(object sender, EventArgs e)
        {
            // Sets the maximum and requests the range before monitoring starts; monitoring starts
            // only in online mode.
            Type_Changed(sender, e);
            if (LDB != null && MainData.OnlineModeFg)
            {
                LDB.MLCMonitor.RegisterDeviceMonitorStart();
            }
        }

        private void RegisterDeviceMonitorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (LDB != null)
            {
                // Called whether or not monitoring was started on load.
                LDB.MLCMonitor.RegisterDeviceMonitorStop();
            }
            if (Control == this)
            {
                Control = null;
            }
        }
    }
}
