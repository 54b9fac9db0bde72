/*
 * The constructor fills one grid row per slot with its index and value, each cell edit is checked
 * as it is left, and OK parses every row back into the held table, which getTblDataStruct then
 * returns. Blank cells and empty slots map to each other both ways, and OK also marks the project
 * data as changed.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Edits the values of one VRT (16-bit) or DVRT (float) table in place. An empty cell is an
    /// empty slot (SysDef.VRTEmptyValue / DVRTEmptyValue). getTblDataStruct returns the table.
    /// </summary>
    public partial class TableInputDialog : Form
    {
        private TblDataStruct m_Tbl;

        public TableInputDialog(TblDataStruct tbl)
        {
            InitializeComponent();
            m_Tbl = tbl;
            this.Text = (tbl.DVrtFg ? "DVRT" : "VRT") + " table";
            for (int i = 0; i < tbl.TableCount; i++)
            {
                string value = "";
                // Floats are formatted with the invariant culture so that the invariant parse in
                // btnOK_Click reads them back, e.g. 1.5 shows as "1.5" and not "1,5".
                if (tbl.DVrtFg && tbl.ftable[i] != SysDef.DVRTEmptyValue)
                {
                    value = tbl.ftable[i].ToString(CultureInfo.InvariantCulture);
                }
                else if (!tbl.DVrtFg && tbl.table[i] != SysDef.VRTEmptyValue)
                {
                    value = tbl.table[i].ToString();
                }
                dgvTable.Rows.Add(i, value);
            }
        }

        public TblDataStruct getTblDataStruct()
        {
            return m_Tbl;
        }

        private void dgvTable_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex != colValue.Index)
            {
                return;
            }
            string text = Convert.ToString(e.FormattedValue).Trim();
            if (text.Length == 0)
            {
                return;
            }
            ushort us;
            float f;
            // A value equal to the empty marker is refused because it would come back as an empty
            // slot. NaN and infinity are refused for floats, and a VRT entry such as 70000 or -1
            // fails ushort.TryParse.
            bool ok = m_Tbl.DVrtFg
                ? float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f) && f != SysDef.DVRTEmptyValue && !float.IsInfinity(f) && !float.IsNaN(f)
                : ushort.TryParse(text, out us) && us != SysDef.VRTEmptyValue;
            if (!ok)
            {
                MessageBox.Show(MainData.rmLang.GetString("Exceed range"), MainData.rmLang.GetString("Input Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling keeps the cell in edit mode until its text passes or is cleared.
                e.Cancel = true;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // EndEdit commits the cell still being edited and runs its validation; false leaves
            // the table unchanged.
            if (!dgvTable.EndEdit())
            {
                return;
            }
            for (int i = 0; i < m_Tbl.TableCount; i++)
            {
                string text = Convert.ToString(dgvTable.Rows[i].Cells[colValue.Index].Value).Trim();
                if (m_Tbl.DVrtFg)
                {
                    m_Tbl.ftable[i] = (text.Length == 0) ? SysDef.DVRTEmptyValue : float.Parse(text, CultureInfo.InvariantCulture);
                }
                else
                {
                    m_Tbl.table[i] = (text.Length == 0) ? SysDef.VRTEmptyValue : ushort.Parse(text);
                }
            }
            MainData.DataChangeFg = true;
            MainData.CompileFg = false;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
