/*
 * The constructor fixes the mode and fits the box to the ladder's font. On OK, the trimmed text is
 * handed to the Ladder passed in. The dialog ends with DialogResult.OK only after the input is
 * accepted and the main window state, the project tree and the ladder window have been refreshed.
 * Cancel closes through the form's CancelButton and leaves the ladder untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// One-line input box of the ladder window. LadderCmd enters an instruction or a label at the
    /// cursor, LadderSegCmt writes a segment comment row, LadderGoToLine moves the cursor to a
    /// row. A refused instruction keeps the box open for correction.
    /// </summary>
    public partial class CommandEditDialog : Form
    {
        private Ladder LDB;
        private InputCmdType m_Type;

        public CommandEditDialog(Ladder ld, InputCmdType type)
        {
            InitializeComponent();
            LDB = ld;
            m_Type = type;
            // The input font follows the ladder zoom.
            int size = MainData.InstFontSize[Math.Min((int)MainData.SizeStyle, MainData.InstFontSize.Length - 1)];
            // The size is taken in pixels, not points.
            tb_InputCmd.Font = new Font(tb_InputCmd.Font.FontFamily, size, GraphicsUnit.Pixel);
            switch (type)
            {
                case InputCmdType.LadderSegCmt:
                    this.Text = "Segment Comment";
                    break;
                case InputCmdType.LadderGoToLine:
                    this.Text = "Go to Row";
                    break;
                // LadderCmd and any other type fall here, and typed letters become upper case as
                // they are entered.
                default:
                    this.Text = "Instruction";
                    tb_InputCmd.CharacterCasing = CharacterCasing.Upper;
                    break;
            }
            // The height is recomputed after the font change to leave 10 pixels under the box; the
            // width stays as designed.
            this.ClientSize = new Size(this.ClientSize.Width, tb_InputCmd.Bottom + 10);
        }

        private void CommandEditDialog_Shown(object sender, EventArgs e)
        {
            // A typed first letter stays, with the caret behind it; instructions are upper case.
            if (m_Type == InputCmdType.LadderCmd)
            {
                tb_InputCmd.Text = tb_InputCmd.Text.ToUpper();
            }
            tb_InputCmd.Focus();
            tb_InputCmd.SelectionStart = tb_InputCmd.Text.Length;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string text = tb_InputCmd.Text.Trim();
            switch (m_Type)
            {
                case InputCmdType.LadderCmd:
                    // A refused instruction leaves the text selected, so the next keystroke
                    // replaces it.
                    if (!LDB.InstructionCommandInput(text))
                    {
                        tb_InputCmd.Focus();
                        tb_InputCmd.SelectAll();
                        return;
                    }
                    break;
                case InputCmdType.LadderSegCmt:
                    // The trimmed text only decides whether anything was typed; the comment itself
                    // is stored as typed, spaces included. A blank entry changes nothing but still
                    // closes with OK.
                    if (text.Length > 0)
                    {
                        LDB.LadderEdit.input_SegmentComment(ref LDB.mem_x, ref LDB.mem_y, ref LDB.cu_x, ref LDB.cu_y, tb_InputCmd.Text);
                    }
                    break;
                case InputCmdType.LadderGoToLine:
                    int row;
                    // Rows 0 through LadLineEnd are accepted: with LadLineEnd 40, "40" passes and
                    // "41", "-1" or "abc" show the range error.
                    if (!int.TryParse(text, out row) || row < 0 || row > LDB.LadLineEnd)
                    {
                        MessageBox.Show(MainData.rmLang.GetString("Exceed range"), MainData.rmLang.GetString("Input Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        tb_InputCmd.SelectAll();
                        return;
                    }
                    // The cursor goes to column 0 of the chosen row.
                    LDB.MoveCurrsortoPostion(row, 0);
                    break;
            }
            // Every mode reaches this point once its input is accepted.
            MainForm.Control.UpdateState();
            MainForm.Control.ProjTreeUpdate();
            // The ladder window may already be closed or disposed.
            if ((LadderForm.Control != null) && !LadderForm.Control.IsDisposed)
            {
                LadderForm.Control.Invalidate();
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
