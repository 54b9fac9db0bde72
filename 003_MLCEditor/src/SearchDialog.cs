using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Modeless find and replace of the ladder window. Finds a device (or the devices of a
    /// symbol) in a chosen kind of element, or an instruction, forwards or backwards from the
    /// cursor; replaces the found device at the cursor or everywhere.
    /// </summary>
    public partial class SearchDialog : Form
    {
        /// <summary>
        /// Element kinds of the "In" list: any, contact a, contact b, rising, falling, coil,
        /// operand (the token types of the ladder memory).
        /// </summary>
        private static readonly byte[] ElementType = { 0x00, 0x10, 0x20, 0xB0, 0xC0, 0x30, 0x80 };

        private Ladder LDB;

        public SearchDialog(Ladder ld, int mode)
        {
            InitializeComponent();
            LDB = ld;
            cbElement.SelectedIndex = 0;
            for (int i = 0; i < LDB.CmdInfo.CommandName.Length - 1; i++)
            {
                cbInstruction.Items.Add(LDB.CmdInfo.CommandName[i]);
            }
            cbInstruction.SelectedIndex = (int)TCmdSet.BOUT;
            tabControl1.SelectedIndex = (mode == 1) ? 1 : 0;
        }

        /// <summary>
        /// Takes the device under the cursor as the text to find.
        /// </summary>
        public void SearchDialogInit()
        {
            string dev = LDB.ConvertLadderTokentoDevName(LDB.mem_x, LDB.mem_y);
            if (!string.IsNullOrEmpty(dev))
            {
                tbFind.Text = dev;
                tbRepFind.Text = dev;
            }
            tbFind.SelectAll();
            tbFind.Focus();
        }

        /// <summary>
        /// The search list for a text: the device itself, or every device that has the text as
        /// its symbol. Empty when neither.
        /// </summary>
        private List<strLadSrchInfo> SearchList(string text, byte type)
        {
            List<strLadSrchInfo> list = new List<strLadSrchInfo>();
            text = text.Trim();
            if (text.Length == 0)
            {
                return list;
            }
            if (LDB.Device.isCorrectDeviceName(text.ToUpper()))
            {
                list.Add(new strLadSrchInfo(text.ToUpper(), type));
            }
            else
            {
                foreach (string dev in LDB.Comment.GetDevNameformUserDefineName(text))
                {
                    list.Add(new strLadSrchInfo(dev, type));
                }
            }
            return list;
        }

        /// <summary>
        /// Every position (row, byte column) where a device of the list stands, in ladder order.
        /// </summary>
        public static List<Point> FindAllDevice(Ladder ld, List<strLadSrchInfo> list)
        {
            List<Point> found = new List<Point>();
            if (list.Count == 0)
            {
                return found;
            }
            // The search starts behind the cell it is given and wraps round once, so starting at
            // the last cell of the last row finds the first position first.
            int x = (int)ld.LadLineEnd;
            int y = 45;
            while (ld.LadderEdit.LadderSearchforDevice(list, ref x, ref y, true) != -1)
            {
                Point pt = new Point(x, y);
                if (found.Contains(pt))
                {
                    break;
                }
                found.Add(pt);
            }
            return found;
        }

        private void Moved(bool changed)
        {
            if (changed)
            {
                MainForm.Control.ProjTreeUpdate();
            }
            MainForm.Control.UpdateState();
            if ((LadderForm.Control != null) && !LadderForm.Control.IsDisposed)
            {
                LadderForm.Control.Invalidate();
            }
        }

        private void NotFound(string text)
        {
            MessageBox.Show(this, "\"" + text + "\" not found.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private bool FindDevice(string text, byte type)
        {
            int x = LDB.mem_x;
            int y = LDB.mem_y;
            if (LDB.LadderEdit.LadderSearchforDevice(SearchList(text, type), ref x, ref y, rbDown.Checked) == -1)
            {
                NotFound(text);
                return false;
            }
            LDB.MoveCurrsortoPostion(x, y);
            Moved(false);
            return true;
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            if (rbInstruction.Checked)
            {
                int x = LDB.mem_x;
                int y = LDB.mem_y;
                if (LDB.LadderEdit.LadderSearchforInstruction(cbInstruction.SelectedIndex, ref x, ref y, rbDown.Checked))
                {
                    LDB.MoveCurrsortoPostion(x, y);
                    Moved(false);
                }
                else
                {
                    NotFound(cbInstruction.Text);
                }
            }
            else
            {
                FindDevice(tbFind.Text, ElementType[cbElement.SelectedIndex]);
            }
        }

        private void btnRepFind_Click(object sender, EventArgs e)
        {
            FindDevice(tbRepFind.Text, 0);
        }

        private bool CheckReplaceText()
        {
            string rep = tbRepWith.Text.Trim().ToUpper();
            if (!LDB.Device.isCorrectDeviceName(rep))
            {
                MessageBox.Show(this, MainData.rmLang.GetString("Input Error") + ": " + tbRepWith.Text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            if (!CheckReplaceText())
            {
                return;
            }
            // The device at the cursor is replaced when it is one to find; then the next is found.
            List<strLadSrchInfo> list = SearchList(tbRepFind.Text, 0);
            string atCursor = LDB.RelayName(LDB.mem_x, LDB.mem_y);
            if (list.Exists(s => s.SrchName == atCursor))
            {
                if (LDB.LadderEdit.LadderReplaceforDeviceSimulation(tbRepWith.Text.Trim().ToUpper(), 0, LDB.mem_x, LDB.mem_y))
                {
                    LDB.LadderEdit.LadderUndoAdd();
                    LDB.LadderEdit.RowCommentUndoAdd();
                    LDB.LadderEdit.LadderReplaceforDevice(tbRepWith.Text.Trim().ToUpper(), 0, LDB.mem_x, LDB.mem_y);
                    Moved(true);
                }
                else
                {
                    MessageBox.Show(this, MainData.rmLang.GetString("Replace VRT inst illegal"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            FindDevice(tbRepFind.Text, 0);
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            if (!CheckReplaceText())
            {
                return;
            }
            string rep = tbRepWith.Text.Trim().ToUpper();
            List<Point> found = FindAllDevice(LDB, SearchList(tbRepFind.Text, 0));
            if (found.Count == 0)
            {
                NotFound(tbRepFind.Text);
                return;
            }
            int replaced = 0;
            LDB.LadderEdit.LadderUndoAdd();
            LDB.LadderEdit.RowCommentUndoAdd();
            foreach (Point pt in found)
            {
                // Places where the new device may not stand are left as they are.
                if (LDB.LadderEdit.LadderReplaceforDeviceSimulation(rep, 0, pt.X, pt.Y) &&
                    LDB.LadderEdit.LadderReplaceforDevice(rep, 0, pt.X, pt.Y))
                {
                    replaced++;
                }
            }
            Moved(true);
            MessageBox.Show(this, replaced.ToString() + " / " + found.Count.ToString() + " replaced.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
