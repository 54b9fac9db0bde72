/*
 * Lists one grid row per entry of MainData.TblDataList, built when the form opens and again on
 * each Refresh click, with each table's values joined into one comma-separated string.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Debug viewer of the VRT/DVRT tables in MainData.TblDataList: one line per table with its
    /// ladder row, instruction row, kind, size and values (empty slots as "-").
    /// </summary>
    public partial class DebugVRTTableForm : Form
    {
        public DebugVRTTableForm()
        {
            InitializeComponent();
            ShowTables();
        }

        private void ShowTables()
        {
            // Clearing first keeps a refresh from appending a second copy of every row.
            dgvTable.Rows.Clear();
            foreach (TblDataStruct tbl in MainData.TblDataList)
            {
                StringBuilder sb = new StringBuilder();
                // A table with TableCount 0 gets an empty values column.
                for (int i = 0; i < tbl.TableCount; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(", ");
                    }
                    // DVrtFg picks the float array ftable and its empty marker; otherwise the
                    // table array and the VRT marker are used. For example, values 3, empty and 7
                    // show as "3, -, 7".
                    if (tbl.DVrtFg)
                    {
                        sb.Append(tbl.ftable[i] == SysDef.DVRTEmptyValue ? "-" : tbl.ftable[i].ToString());
                    }
                    else
                    {
                        sb.Append(tbl.table[i] == SysDef.VRTEmptyValue ? "-" : tbl.table[i].ToString());
                    }
                }
                dgvTable.Rows.Add(tbl.LadNum, tbl.InstNum, tbl.DVrtFg ? "DVRT" : "VRT", tbl.TableCount, sb.ToString());
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            ShowTables();
        }
    }
}
