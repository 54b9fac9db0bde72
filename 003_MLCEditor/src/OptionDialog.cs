using System;
using System.Drawing;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Editor options: the ladder zoom, the prompts and checks of the "MLC Edit" page, the twelve
    /// ladder colours of MainData.ColorList and the transfer option. They are kept in MainData and
    /// saved with the other settings when the program closes.
    /// </summary>
    public partial class OptionDialog : Form
    {
        /// <summary>
        /// Captions of the ColorList slots, by slot index.
        /// </summary>
        private static readonly string[] ColorNames = {
            "Background", "Ladder", "Text", "Symbol", "Cursor", "Monitor", "Device comment",
            "Segment comment", "Row comment", "Value", "NC special device", "MLC special device" };

        private Color[] m_Colors = new Color[12];
        private Button[] m_ColorButtons = new Button[12];

        public OptionDialog()
        {
            InitializeComponent();
            // Changes are made on copies, and ColorList is written only in btnOK_Click, so Cancel
            // discards every colour change.
            for (int i = 0; i < ColorNames.Length; i++)
            {
                Label lbl = new Label();
                lbl.AutoSize = true;
                // The slots form two columns of six. For example, slot 7 is in column 1, row 1:
                // its label is at (232, 47) and its button at (360, 42).
                lbl.Location = new Point(12 + (i / 6) * 220, 17 + (i % 6) * 30);
                lbl.Text = ColorNames[i];
                Button btn = new Button();
                btn.Location = new Point(140 + (i / 6) * 220, 12 + (i % 6) * 30);
                btn.Size = new Size(60, 23);
                // ColorButton_Click reads this slot index back.
                btn.Tag = i;
                btn.Click += new EventHandler(this.ColorButton_Click);
                tpColor.Controls.Add(lbl);
                tpColor.Controls.Add(btn);
                m_ColorButtons[i] = btn;
                m_Colors[i] = MainData.ColorList[i];
                btn.BackColor = m_Colors[i];
            }
            for (int i = 0; i < MainData.InstFontSize.Length; i++)
            {
                // There is one entry per InstFontSize size, in 25 % steps from 50 %: index 0 is 50
                // % and index 2 is 100 %.
                cbZoom.Items.Add((50 + 25 * i).ToString() + " %");
            }
            // SizeStyle is used as the item index. Values past the end select the last entry.
            cbZoom.SelectedIndex = Math.Min((int)MainData.SizeStyle, cbZoom.Items.Count - 1);
            chkPromptComment.Checked = MainData.isPromptCommentEdit;
            chkMultiOutput.Checked = (MainData.CheckMultiOutputInst != 0);
            chkCompileMessage.Checked = MainData.isCompileCompletedMessage;
            chkTransferComment.Checked = MainData.bMLCTransferComment;
        }

        private void ColorButton_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            int idx = (int)btn.Tag;
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = m_Colors[idx];
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    m_Colors[idx] = dlg.Color;
                    btn.BackColor = dlg.Color;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The colours are copied into the existing array, so anything holding ColorList sees
            // the new colours.
            Array.Copy(m_Colors, MainData.ColorList, m_Colors.Length);
            MainData.isPromptCommentEdit = chkPromptComment.Checked;
            // A set check keeps a mode other than 1 that was already chosen.
            if (!chkMultiOutput.Checked)
            {
                MainData.CheckMultiOutputInst = 0;
            }
            else if (MainData.CheckMultiOutputInst == 0)
            {
                MainData.CheckMultiOutputInst = 1;
            }
            MainData.isCompileCompletedMessage = chkCompileMessage.Checked;
            MainData.bMLCTransferComment = chkTransferComment.Checked;
            // The ladder is rezoomed only on a change, and only if one is open.
            if (cbZoom.SelectedIndex != MainData.SizeStyle)
            {
                MainData.SizeStyle = (ushort)cbZoom.SelectedIndex;
                if (MainForm.Control.LDB != null)
                {
                    MainForm.Control.LDB.LadderZoomToAction(MainData.SizeStyle);
                }
            }
            if ((MainForm.Control.LdForm != null) && !MainForm.Control.LdForm.IsDisposed)
            {
                MainForm.Control.LdForm.Invalidate();
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
