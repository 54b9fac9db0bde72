using System;
using System.Data;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Edits the row comments (table RowComment: Row, Comment) on a copy, opened at the cursor
    /// row. OK writes the changed comments back as one undo step and repaints the ladder.
    /// </summary>
    public partial class RowCommentForm : Form
    {
        private DataTable m_RowCmt;
        private DataTable m_Edit;
        private int m_Row;

        public RowCommentForm(DataTable rowCmt, int row)
        {
            InitializeComponent();
            this.Text = MainData.rmLang.GetString("Row Comment");
            colRow.HeaderText = MainData.rmLang.GetString("Row");
            colComment.HeaderText = MainData.rmLang.GetString("Row Comment");
            m_RowCmt = rowCmt;
            m_Row = row;
            m_Edit = rowCmt.Copy();
            dgvRowCmt.AutoGenerateColumns = false;
            dgvRowCmt.DataSource = m_Edit;
        }

        private void RowCommentForm_Shown(object sender, EventArgs e)
        {
            if (m_Row >= 0 && m_Row < dgvRowCmt.Rows.Count)
            {
                dgvRowCmt.FirstDisplayedScrollingRowIndex = m_Row;
                dgvRowCmt.CurrentCell = dgvRowCmt.Rows[m_Row].Cells[colComment.Index];
                dgvRowCmt.BeginEdit(true);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            dgvRowCmt.EndEdit();
            BindingContext[m_Edit].EndCurrentEdit();
            bool changed = false;
            for (int i = 0; i < m_Edit.Rows.Count && i < m_RowCmt.Rows.Count; i++)
            {
                if (!object.Equals(m_Edit.Rows[i]["Comment"], m_RowCmt.Rows[i]["Comment"]))
                {
                    if (!changed)
                    {
                        // The undo snapshots are taken once, before the first change. Undo pops
                        // the ladder and the row-comment histories together, so both are pushed.
                        MainForm.Control.LDB.LadderEdit.LadderUndoAdd();
                        MainForm.Control.LDB.LadderEdit.RowCommentUndoAdd();
                        changed = true;
                    }
                    m_RowCmt.Rows[i]["Comment"] = m_Edit.Rows[i]["Comment"];
                }
            }
            if (changed)
            {
                MainData.DataChangeFg = true;
                MainForm.Control.UpdateState();
                if ((LadderForm.Control != null) && !LadderForm.Control.IsDisposed)
                {
                    LadderForm.Control.Invalidate();
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
