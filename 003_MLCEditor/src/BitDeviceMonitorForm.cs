/*
 * Shows the ON/OFF states of up to 128 consecutive bit devices of one chosen type in a fixed 8 by
 * 16 grid and ties that grid to the MLC monitor of MainForm's ladder. Changing the type or the
 * start clears the grid and asks the monitor to update. Loading starts the monitor when online,
 * and closing stops it and releases the static Control. States land in m_State through
 * ReadBitDeviceMonitorData but are drawn only when BitDeviceDataUpdate runs, so receiving and
 * drawing are separate calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Online view of a range of bit devices (X, Y, M, A, T, C): 128 devices from the start
    /// number, 16 a row, ON cells in the monitor colour. Monitor reads the range through
    /// GetBitDeviceMonitorRange and hands the states back through ReadBitDeviceMonitorData.
    /// </summary>
    public partial class BitDeviceMonitorForm : Form
    {
        /// <summary>
        /// Set by the constructor and cleared on close only if it still refers to this form, so an
        /// older form closing leaves a newer one in place.
        /// </summary>
        public static BitDeviceMonitorForm Control;

        private const int Columns = 16;
        private const int Rows = 8;
        /// <summary>
        /// Controller type codes of the bit devices, in the order of the type list (SysDef).
        /// </summary>
        private static readonly int[] TypeCode = { 0, 1, 2, 3, 4, 6 };
        /// <summary>
        /// Parallel to TypeCode: combo index i selects both DevTypes[i] and TypeCode[i], so the two
        /// arrays must keep the same length and order.
        /// </summary>
        private static readonly TDevType[] DevTypes = { TDevType.X, TDevType.Y, TDevType.M, TDevType.A, TDevType.T, TDevType.C };

        /// <summary>
        /// One flag per grid cell, row by row: cell (r, c) is m_State[r * 16 + c].
        /// </summary>
        private bool[] m_State = new bool[Columns * Rows];

        public BitDeviceMonitorForm()
        {
            InitializeComponent();
            Control = this;
            foreach (TDevType t in DevTypes)
            {
                cbType.Items.Add(t.ToString());
            }
            dgvBit.Rows.Add(Rows);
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
                // Example: a start of 120 with maxDeviceValue 199 gives 199 - 120 + 1 = 80 cells;
                // a start above the maximum gives 0, and longer ranges are capped at 128.
                return Math.Max(0, Math.Min(Columns * Rows, max - (int)nudStart.Value + 1));
            }
        }

        public void GetBitDeviceMonitorRange(out int type, out int start, out int end)
        {
            // A type of -1 tells the caller there is nothing to read; end is then start - 1.
            type = (DeviceCount > 0) ? TypeCode[cbType.SelectedIndex] : -1;
            start = (int)nudStart.Value;
            end = start + DeviceCount - 1;
        }

        public void ReadBitDeviceMonitorData(int type, byte[] data)
        {
            // Data for a type other than the one now selected, such as data arriving after a
            // switch, is dropped.
            if (cbType.SelectedIndex < 0 || type != TypeCode[cbType.SelectedIndex])
            {
                return;
            }
            for (int i = 0; i < m_State.Length; i++)
            {
                // Short data leaves the remaining flags OFF; any non-zero byte counts as ON.
                m_State[i] = (i < data.Length) && (data[i] != 0);
            }
        }

        public void BitDeviceDataUpdate()
        {
            ShowRange();
        }

        public void BitDeviceDataClear()
        {
            Array.Clear(m_State, 0, m_State.Length);
            ShowRange();
        }

        private void ShowRange()
        {
            if (cbType.SelectedIndex < 0)
            {
                return;
            }
            string dev = cbType.Text;
            int start = (int)nudStart.Value;
            int count = DeviceCount;
            for (int r = 0; r < Rows; r++)
            {
                // Each row header names the first device of its row, e.g. M32, M48 and so on for M
                // from 32; rows beyond the count are blank.
                SetIfChanged(dgvBit.Rows[r].HeaderCell, (r * Columns < count) ? dev + (start + r * Columns).ToString() : "");
                for (int c = 0; c < Columns; c++)
                {
                    int i = r * Columns + c;
                    DataGridViewCell cell = dgvBit.Rows[r].Cells[c];
                    bool on = m_State[i];
                    SetIfChanged(cell, (i < count) ? (on ? "1" : "0") : "");
                    // BackColor is written only when it differs, like the text, so an unchanged
                    // refresh restyles no cells.
                    Color back = (i < count && on) ? MainData.ColorList[5] : Color.White;
                    if (cell.Style.BackColor != back)
                    {
                        cell.Style.BackColor = back;
                    }
                }
            }
        }

        /// <summary>
        /// The monitor refreshes many times a second; only cells whose text changes are set.
        /// </summary>
        internal static void SetIfChanged(DataGridViewCell cell, string text)
        {
            // Equals returns false when the cell value is null, so a new cell always gets its
            // first text.
            if (!text.Equals(cell.Value))
            {
                cell.Value = text;
                // Mono does not repaint a row header for its new value.
                if (cell is DataGridViewRowHeaderCell)
                {
                    cell.DataGridView.Invalidate();
                }
            }
        }

        private void Type_Changed(object sender, EventArgs e)
        {
            if (LDB != null)
            {
                // The start cannot pass the highest device of the new type; lowering Maximum
                // clamps Value, which can raise Range_Changed on its own.
                nudStart.Maximum = Math.Max(0, LDB.Device.maxDeviceValue(DevTypes[cbType.SelectedIndex]));
            }
            Range_Changed(sender, e);
        }

        private void Range_Changed(object sender, EventArgs e)
        {
            // Old states are cleared before the monitor update so the previous range does not stay
            // on screen.
            BitDeviceDataClear();
            if (LDB != null)
            {
                LDB.MLCMonitor.BitDeviceMonitorUpdate();
            }
        }

        private void BitDeviceMonitorForm_Load(object sender, EventArgs e)
        {
            // Run once at load so the maximum and the grid match the initial type.
            Type_Changed(sender, e);
            // Monitoring starts only in online mode; offline the grid stays cleared.
            if (LDB != null && MainData.OnlineModeFg)
            {
                LDB.MLCMonitor.BitDeviceMonitorStart();
            }
        }

        private void BitDeviceMonitorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The monitor is stopped on every close, whether or not it was started.
            if (LDB != null)
            {
                LDB.MLCMonitor.BitDeviceMonitorStop();
            }
            if (Control == this)
            {
                Control = null;
            }
        }
    }
}
