/*
 * Gives FormOrg four jobs: saving its data, reading and writing D variables, converting units and
 * formatting numbers. Saving passes every data list the form holds to a hidden FormInfo, which
 * writes the file. D variables are looked up in the user-variable table, then the
 * equipment-variable table, then the m_MLCHoldVar_D array. In both tables, row 0 holds records
 * whose bytes 4–5 are a device number and row 1 holds parallel records whose bytes 4–5 are the
 * value. Unit conversion scales by 25.4 whenever GlobalParam.SysUnitType is nonzero. The
 * formatters round to one extra decimal and then cut that digit off.
 */
namespace ParamEditor
{
    using System;
    using System.IO.Ports;
    using System.Text;
    using System.Windows.Forms;

    public partial class FormOrg : Form
    {
        /// <summary>
        /// A FormInfo is created, shown and then hidden, and the form's data lists are handed to it
        /// before its SaveToNCP runs. m_bChanged is cleared only after that call returns, so an
        /// exception during the save leaves the form marked as changed.
        /// </summary>
        public void SaveToNCP(string strNCP)
        {
            listView1.Focus();
            FormInfo info1 = new FormInfo();
            info1.Text = this.Text;
            info1.m_strFileName = this.Text;
            info1.Show();
            info1.Visible = false;
            info1.m_listSaveAllDataIDs = this.m_listAllDataIDs;
            info1.m_listSaveAllDataValues = this.m_listAllDataValues;
            info1.m_listServoInfo = this.m_listServoInfo;
            info1.m_listUserVar = this.m_listUserVar;
            info1.m_listEquipVar = this.m_listEquipVar;
            info1.m_listCutterInfo = this.m_listCutterInfo;
            info1.m_listGCoord = this.m_listGCoord;
            info1.m_EquipInfoList = this.m_EquipInfoList;
            info1.m_HoldVarList = this.m_HoldVarList;
            info1.m_ExtendedVarList = this.m_ExtendedVarList;
            info1.m_MLCHoldVar_D = this.m_MLCHoldVar_D;
            info1.m_MLCHoldVar_M = this.m_MLCHoldVar_M;
            info1.m_listLatheCutterOffset = this.m_listLatheCutterOffset;
            info1.m_listLatheCutterWear = this.m_listLatheCutterWear;
            info1.m_listLatheCutterPoint = this.m_listLatheCutterPoint;
            info1.SaveToNCP(strNCP);
            this.m_bChanged = false;
        }

        private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {
        }
        /// <summary>
        /// Only stores the flag; nothing here reads it.
        /// </summary>
        public void EnableDiffOnly(bool bEnable)
        {
            this.m_bDiffOnly = bEnable;
        }
        /// <summary>
        /// Writes the value into every matching record in both the user and equipment tables, with
        /// no early exit, whatever iType is. It always returns 0, even when no device matched.
        /// </summary>
        public int SyncWriteMLC_Var_D(ushort iType, ushort iDevice, ushort iValue)
        {
            int RetStatus = 0;
            if (this.m_listUserVar.Count > 0)
            {
                for (int k = 0; k < this.m_listUserVar[0].Count; k++)
                {
                    if (iDevice == System.BitConverter.ToUInt16(this.m_listUserVar[0][k], 4))
                    {
                        Array.Copy(System.BitConverter.GetBytes(Convert.ToUInt16(iValue)), 0, this.m_listUserVar[1][k], 4, 2);
                    }
                }
            }
            if (this.m_listEquipVar.Count > 0)
            {
                for (int k = 0; k < this.m_listEquipVar[0].Count; k++)
                {
                    if (iDevice == System.BitConverter.ToUInt16(this.m_listEquipVar[0][k], 4))
                    {
                        Array.Copy(System.BitConverter.GetBytes(Convert.ToUInt16(iValue)), 0, this.m_listEquipVar[1][k], 4, 2);
                    }
                }
            }
            // Any iType other than 2 also writes the hold array, using iDevice directly as the
            // index, so the array must already be longer than iDevice.
            if (iType != 2)
            {
                if (this.m_MLCHoldVar_D.Count > 0)
                {
                    this.m_MLCHoldVar_D[(int)iDevice] = iValue;
                }
            }
            return RetStatus;
        }
        /// <summary>
        /// The search order is user table, then equipment table, then hold array, and the first hit
        /// wins. iType 0 skips the user table, 1 skips the equipment table and 2 skips the hold
        /// array.
        /// </summary>
        public int ReadMLCVar_D(ushort iType, ushort iDevice, out ushort iValue)
        {
            int RetStatus = -1;
            iValue = 0;
            // RetStatus is still -1 here, so its test always passes on this first check.
            if (((iType != 0) && (RetStatus != 0)) && (this.m_listUserVar.Count > 0))
            {
                for (int j = 0; j < this.m_listUserVar[0].Count; j++)
                {
                    if (iDevice == System.BitConverter.ToUInt16(this.m_listUserVar[0][j], 4))
                    {
                        iValue = System.BitConverter.ToUInt16(this.m_listUserVar[1][j], 4);
                        RetStatus = 0;
                        break;
                    }
                }
            }
            if (((iType != 1) && (RetStatus != 0)) && (this.m_listEquipVar.Count > 0))
            {
                for (int j = 0; j < this.m_listEquipVar[0].Count; j++)
                {
                    if (iDevice == System.BitConverter.ToUInt16(this.m_listEquipVar[0][j], 4))
                    {
                        iValue = System.BitConverter.ToUInt16(this.m_listEquipVar[1][j], 4);
                        RetStatus = 0;
                        break;
                    }
                }
            }
            // This fallback reports success even when the hold array is empty, and then iValue
            // stays 0. With iType 2 and no table match, the method returns -1.
            if ((iType != 2) && (RetStatus != 0))
            {
                if (this.m_MLCHoldVar_D.Count > 0)
                {
                    iValue = this.m_MLCHoldVar_D[(int)iDevice];
                }
                RetStatus = 0;
            }
            return RetStatus;
        }
        /// <summary>
        /// Mode 0 divides by 25.4 and Mode 1 multiplies when SysUnitType is nonzero; for example,
        /// 50.8 in Mode 0 becomes 2.0. Any other Mode returns 0 whatever the unit setting.
        /// </summary>
        public float FloatTransferUnit(float value, ushort Mode)
        {
            float RetValue = 0.0f;
            if (Mode == 0)
            {
                if (GlobalParam.SysUnitType == 0)
                {
                    RetValue = value;
                }
                else
                {
                    RetValue = (float)(value / 25.4);
                }
            }
            else if (Mode == 1)
            {
                if (GlobalParam.SysUnitType == 0)
                {
                    RetValue = value;
                }
                else
                {
                    RetValue = (float)(value * 25.4);
                }
            }
            return RetValue;
        }
        /// <summary>
        /// Same rules as FloatTransferUnit but in double precision, so 2.0 in Mode 1 with a nonzero
        /// SysUnitType gives 50.8.
        /// </summary>
        public double DoubleTransferUnit(double value, ushort Mode)
        {
            double RetValue = 0.0;
            if (Mode == 0)
            {
                if (GlobalParam.SysUnitType == 0)
                {
                    RetValue = value;
                }
                else
                {
                    RetValue = value / 25.4;
                }
            }
            else if (Mode == 1)
            {
                if (GlobalParam.SysUnitType == 0)
                {
                    RetValue = value;
                }
                else
                {
                    RetValue = value * 25.4;
                }
            }
            return RetValue;
        }
        /// <summary>
        /// Values beyond ±100000 return an empty string. Otherwise the value is formatted with one
        /// more decimal than needed and the last character is dropped, so the result is truncated
        /// rather than rounded at the shown precision.
        /// </summary>
        public string DoubleTransferToString(double value, ushort unit)
        {
            string strRet = "";
            string strCutBack = "";
            if ((value < -100000.0) || (value > 100000.0))
            {
                return strCutBack;
            }
            // Unit 3 and any unlisted unit fall to the default of four decimals, which shows three
            // after trimming.
            switch (unit)
            {
                case 0:
                    strRet = value.ToString("f1");
                    break;

                case 1:
                    strRet = value.ToString("f2");
                    break;

                case 2:
                    strRet = value.ToString("f3");
                    break;

                case 4:
                    strRet = value.ToString("f5");
                    break;

                case 5:
                    strRet = value.ToString("f6");
                    break;

                default:
                    strRet = value.ToString("f4");
                    break;
            }
            // For unit 0 both the digit and the decimal separator are removed; for example, 12.96
            // formats as "13.0" and returns "13".
            if (unit == 0)
            {
                strCutBack = strRet.Substring(0, strRet.Length - 2);
                return strCutBack;
            }
            // For every other unit only the last digit goes; for example, 1.2349 with unit 2
            // formats as "1.235" and returns "1.23".
            strCutBack = strRet.Substring(0, strRet.Length - 1);
            return strCutBack;
        }
        /// <summary>
        /// Float overload with the same range check, decimal choice and trimming, working at float
        /// precision.
        /// </summary>
        public string DoubleTransferToString(float value, ushort unit)
        {
            string strRet = "";
            string strCutBack = "";
            if ((value < -100000f) || (value > 100000f))
            {
                return strCutBack;
            }
            switch (unit)
            {
                case 0:
                    strRet = value.ToString("f1");
                    break;

                case 1:
                    strRet = value.ToString("f2");
                    break;

                case 2:
                    strRet = value.ToString("f3");
                    break;

                case 4:
                    strRet = value.ToString("f5");
                    break;

                case 5:
                    strRet = value.ToString("f6");
                    break;

                default:
                    strRet = value.ToString("f4");
                    break;
            }
            if (unit == 0)
            {
                strCutBack = strRet.Substring(0, strRet.Length - 2);
                return strCutBack;
            }
            strCutBack = strRet.Substring(0, strRet.Length - 1);
            return strCutBack;
        }

        /// <summary>
        /// Values run from OFFSET_COORD = 0 and G54–G59 = 1–6, then G54P01–G54P64 = 7–70, so G54PNN
        /// equals NN + 6.
        /// </summary>
        public enum GCoord
        {
            OFFSET_COORD,
            G54,
            G55,
            G56,
            G57,
            G58,
            G59,
            G54P01,
            G54P02,
            G54P03,
            G54P04,
            G54P05,
            G54P06,
            G54P07,
            G54P08,
            G54P09,
            G54P10,
            G54P11,
            G54P12,
            G54P13,
            G54P14,
            G54P15,
            G54P16,
            G54P17,
            G54P18,
            G54P19,
            G54P20,
            G54P21,
            G54P22,
            G54P23,
            G54P24,
            G54P25,
            G54P26,
            G54P27,
            G54P28,
            G54P29,
            G54P30,
            G54P31,
            G54P32,
            G54P33,
            G54P34,
            G54P35,
            G54P36,
            G54P37,
            G54P38,
            G54P39,
            G54P40,
            G54P41,
            G54P42,
            G54P43,
            G54P44,
            G54P45,
            G54P46,
            G54P47,
            G54P48,
            G54P49,
            G54P50,
            G54P51,
            G54P52,
            G54P53,
            G54P54,
            G54P55,
            G54P56,
            G54P57,
            G54P58,
            G54P59,
            G54P60,
            G54P61,
            G54P62,
            G54P63,
            G54P64
        }
    }
}
