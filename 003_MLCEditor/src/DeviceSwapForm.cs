/*
 * Pairs are collected in the grid by btnAdd, which resolves each text through DeviceOf, and
 * btnSwap works on the grid's rows in two passes. The first pass finds every ladder place of both
 * devices and tries each replacement with the simulation call, stopping with RefuseMessage at the
 * first refusal. The second pass runs only if every row passed: it records undo state, then makes
 * the real replacements at the places found earlier. Afterwards the project is marked changed and
 * not compiled, the grid is emptied and the main and ladder windows are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Swaps pairs of devices by symbol: each pair names two devices (or their symbols); Swap puts
    /// the second device wherever the first stands in the ladder and the first wherever the
    /// second stands. Symbols and comments stay with their devices, as the ladder undo restores
    /// the ladder only. All pairs go in one undo step; nothing is changed when one place refuses
    /// its new device.
    /// </summary>
    public partial class DeviceSwapForm : Form
    {
        private Ladder LDB;

        public DeviceSwapForm(Ladder ld)
        {
            InitializeComponent();
            LDB = ld;
        }

        /// <summary>
        /// The device a text names: a device name, or the first device with that symbol.
        /// </summary>
        private string DeviceOf(string text)
        {
            text = text.Trim();
            if (text.Length == 0)
            {
                return "";
            }
            // A text that is a valid device name, in any case, is taken as that device. Otherwise
            // it is looked up as a symbol, and an unknown text yields an empty string, which
            // btnAdd rejects.
            if (LDB.Device.isCorrectDeviceName(text.ToUpper()))
            {
                return text.ToUpper();
            }
            List<string> devs = LDB.Comment.GetDevNameformUserDefineName(text);
            return (devs.Count > 0) ? devs[0] : "";
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string dev1 = DeviceOf(tbDevice1.Text);
            string dev2 = DeviceOf(tbDevice2.Text);
            // An empty result on either side, or a device paired with itself, is an input error,
            // so each added row holds two distinct devices.
            if (dev1.Length == 0 || dev2.Length == 0 || dev1 == dev2)
            {
                MessageBox.Show(this, MainData.rmLang.GetString("Input Error"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            dgvSwap.Rows.Add(dev1, LDB.Comment.GetUserDefineName(dev1), dev2, LDB.Comment.GetUserDefineName(dev2));
            tbDevice1.Clear();
            tbDevice2.Clear();
            tbDevice1.Focus();
        }

        private void tbDevice2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Suppressing the key keeps the Enter from reaching the text box, so Enter in the
                // second box acts as the Add button.
                e.SuppressKeyPress = true;
                btnAdd_Click(sender, e);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (dgvSwap.CurrentRow != null)
            {
                dgvSwap.Rows.Remove(dgvSwap.CurrentRow);
            }
        }

        private void btnSwap_Click(object sender, EventArgs e)
        {
            List<string[]> pairs = new List<string[]>();
            List<List<Point>[]> places = new List<List<Point>[]>();
            foreach (DataGridViewRow row in dgvSwap.Rows)
            {
                string dev1 = Convert.ToString(row.Cells[colDevice1.Index].Value);
                string dev2 = Convert.ToString(row.Cells[colDevice2.Index].Value);
                // Both place lists are searched before any change, so the second replacement loop
                // does not see places the first one just rewrote. With X0 at row 3 and Y1 at row
                // 5, row 3 becomes Y1 and row 5 becomes X0, rather than both ending as X0.
                List<Point> at1 = SearchDialog.FindAllDevice(LDB, new List<strLadSrchInfo> { new strLadSrchInfo(dev1, 0) });
                List<Point> at2 = SearchDialog.FindAllDevice(LDB, new List<strLadSrchInfo> { new strLadSrchInfo(dev2, 0) });
                // Every place must take its new device before anything is changed.
                foreach (Point pt in at1)
                {
                    if (!LDB.LadderEdit.LadderReplaceforDeviceSimulation(dev2, 0, pt.X, pt.Y))
                    {
                        RefuseMessage(dev1, dev2, pt);
                        return;
                    }
                }
                foreach (Point pt in at2)
                {
                    if (!LDB.LadderEdit.LadderReplaceforDeviceSimulation(dev1, 0, pt.X, pt.Y))
                    {
                        RefuseMessage(dev2, dev1, pt);
                        return;
                    }
                }
                pairs.Add(new string[] { dev1, dev2 });
                places.Add(new List<Point>[] { at1, at2 });
            }
            // With no rows there is nothing to swap, and no undo step is recorded.
            if (pairs.Count == 0)
            {
                return;
            }
            // Undo state is saved once for all pairs, before the first real replacement, so one
            // undo reverts the whole swap.
            LDB.LadderEdit.LadderUndoAdd();
            LDB.LadderEdit.RowCommentUndoAdd();
            for (int i = 0; i < pairs.Count; i++)
            {
                string dev1 = pairs[i][0];
                string dev2 = pairs[i][1];
                foreach (Point pt in places[i][0])
                {
                    LDB.LadderEdit.LadderReplaceforDevice(dev2, 0, pt.X, pt.Y);
                }
                foreach (Point pt in places[i][1])
                {
                    LDB.LadderEdit.LadderReplaceforDevice(dev1, 0, pt.X, pt.Y);
                }
            }
            MainData.DataChangeFg = true;
            // The ladder now differs from the last compiled program, so the compile flag is
            // cleared.
            MainData.CompileFg = false;
            dgvSwap.Rows.Clear();
            MainForm.Control.ProjTreeUpdate();
            MainForm.Control.UpdateState();
            // The ladder window may never have been opened or may already be closed, so it is
            // redrawn only when it exists and is not disposed.
            if ((LadderForm.Control != null) && !LadderForm.Control.IsDisposed)
            {
                LadderForm.Control.Invalidate();
            }
        }

        private void RefuseMessage(string dev, string newDev, Point pt)
        {
            // The X of the refused place is reported to the user as its row.
            MessageBox.Show(this, dev + " -> " + newDev + ": " + MainData.rmLang.GetString("Operating forbidden") + " (" +
                MainData.rmLang.GetString("Row") + " " + pt.X.ToString() + ")", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
