using System;
using System.IO;
using System.Windows.Forms;

namespace ParamEditor
{
    /// <summary>
    /// The compensation table made from the inputs of FormDataCompInput: one row per point from
    /// the start to the end point, where the measured compensation is entered. FormNetwork checks
    /// it with CheckInputData and uploads the file SaveToNCP writes.
    /// </summary>
    public partial class FormDataComp : Form
    {
        private float m_fRefPoint;
        private float m_fStartPoint;
        private float m_fEndPoint;
        private float m_fStep;
        private float m_fInterval;
        private short m_iComputeDirect;
        private int m_iDecPoint;

        public FormDataComp(FormDataCompInput frmInput)
        {
            InitializeComponent();
            m_fRefPoint = frmInput.fRefPoint;
            m_fStartPoint = frmInput.fStartPoint;
            m_fEndPoint = frmInput.fEndPoint;
            m_fStep = frmInput.m_fStep;
            m_fInterval = frmInput.fInterval;
            m_iComputeDirect = frmInput.iComputeDirect;
            m_iDecPoint = frmInput.iDecPoint;
            // The points run from the start towards the end point, whichever is larger.
            float fStep = (m_fEndPoint < m_fStartPoint) ? -Math.Abs(m_fStep) : Math.Abs(m_fStep);
            for (int i = 0; i < frmInput.iTargetCounts; i++)
            {
                dataGridView1.Rows.Add((i + 1).ToString(), (m_fStartPoint + i * fStep).ToString(), (0.0).ToString("F" + m_iDecPoint));
            }
        }

        /// <summary>
        /// Index of the axis in X, Y, Z, A, B, C, U, V, W.
        /// </summary>
        public int AxisID
        {
            get
            {
                return comboBoxAxis.SelectedIndex;
            }
        }

        private void FormDataComp_Load(object sender, EventArgs e)
        {
            comboBoxAxis.SelectedIndex = 0;
            InitializeFont();
        }

        public void InitializeFont()
        {
            this.Font = GlobalParam.font;
            foreach (Control control in this.Controls)
                control.Font = this.Font;
            this.Text = CLangGlobal.m_dictLanguage["17"];
            labelAxis.Text = CLangGlobal.m_dictLanguage["18"];
            ColumnNo.HeaderText = CLangGlobal.m_dictLanguage["19"];
            ColumnPosition.HeaderText = CLangGlobal.m_dictLanguage["20"];
            ColumnValue.HeaderText = CLangGlobal.m_dictLanguage["22"];
        }

        /// <summary>
        /// True when an axis is chosen and every compensation value is a number.
        /// </summary>
        public bool CheckInputData()
        {
            float fValue;
            if (AxisID < 0)
                return false;
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.IsNewRow)
                    continue;
                if (row.Cells[2].Value == null || !float.TryParse(row.Cells[2].Value.ToString(), out fValue))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the table for the upload. A 128-byte header as in a parameter file (series at 4,
        /// screw type at 24, unit at 25, decimals at 26, CRC-16 in bytes 126-127), with the
        /// table's own fields from 32: reference, start, end point, step and interval as floats,
        /// the point count (u32 at 52), the axis (u16 at 56) and the compute mode (u16 at 58). Then
        /// one 8-byte record per point: position and compensation as floats.
        /// </summary>
        public void SaveToNCP(string strFile)
        {
            int nCount = dataGridView1.Rows.Count - (dataGridView1.AllowUserToAddRows ? 1 : 0);
            byte[] buff = new byte[128 + nCount * 8];
            buff[4] = (byte)GlobalParam.SeriesType;
            buff[24] = (byte)GlobalParam.ScrewType;
            buff[25] = (byte)GlobalParam.SysUnitType;
            buff[26] = (byte)m_iDecPoint;
            Array.Copy(BitConverter.GetBytes(m_fRefPoint), 0, buff, 32, 4);
            Array.Copy(BitConverter.GetBytes(m_fStartPoint), 0, buff, 36, 4);
            Array.Copy(BitConverter.GetBytes(m_fEndPoint), 0, buff, 40, 4);
            Array.Copy(BitConverter.GetBytes(m_fStep), 0, buff, 44, 4);
            Array.Copy(BitConverter.GetBytes(m_fInterval), 0, buff, 48, 4);
            Array.Copy(BitConverter.GetBytes((uint)nCount), 0, buff, 52, 4);
            Array.Copy(BitConverter.GetBytes((ushort)AxisID), 0, buff, 56, 2);
            Array.Copy(BitConverter.GetBytes((ushort)m_iComputeDirect), 0, buff, 58, 2);
            byte[] crc = new Crc16Ccitt().CRC_Check2(buff, 0, 128);
            buff[126] = crc[0];
            buff[127] = crc[1];
            for (int i = 0; i < nCount; i++)
            {
                Array.Copy(BitConverter.GetBytes(Convert.ToSingle(dataGridView1.Rows[i].Cells[1].Value)), 0, buff, 128 + i * 8, 4);
                Array.Copy(BitConverter.GetBytes(Convert.ToSingle(dataGridView1.Rows[i].Cells[2].Value)), 0, buff, 132 + i * 8, 4);
            }
            File.WriteAllBytes(strFile, buff);
        }
    }
}
