/*
 * Handles OK in a dialog that writes one controller device online. The typed name is normalized
 * and checked as a plain device, and its first letter picks a bit write or a word write.
 * Unparsable input shows Input Error and a failed write shows Connect Error; in both cases the
 * dialog stays open. Only a successful write closes it with OK.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Online: writes a value to one of the devices of the instruction under the cursor
    /// (cbDeviceName). Word devices take a 16-bit, 32-bit or float value, bit devices are set ON
    /// for any value other than 0.
    /// </summary>
    public partial class EnterValueDialog : Form
    {
        private Ladder LDB;

        public EnterValueDialog(Ladder ld)
        {
            InitializeComponent();
            LDB = ld;
            lblDevice.Text = MainData.rmLang.GetString("Device Name");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Upper-casing lets "d100" pass the device check as "D100".
            string name = cbDeviceName.Text.Trim().ToUpper();
            string text = tbValue.Text.Trim();
            bool done = false;
            // valid stays false when the name is not a plain device, so that case also ends in
            // Input Error.
            bool valid = false;
            // Only a plain device (letter and number, no index register) can be written.
            if (DeviceMonitorForm.IsPlainDevice(LDB, name))
            {
                long lValue;
                float fValue;
                switch (name[0])
                {
                    case 'X':
                    case 'Y':
                    case 'M':
                    case 'A':
                        // Any nonzero integer sets the bit ON: "5" gives ON and "0" gives OFF.
                        // Text such as "1.0" fails to parse.
                        if (valid = long.TryParse(text, out lValue))
                        {
                            done = LDB.MLCMonitor.SetLadderDeviceStatus(name, lValue != 0);
                        }
                        break;
                    case 'T':
                    case 'C':
                    case 'D':
                    case 'V':
                    case 'Z':
                        // A 32-bit counter is one device of 4 bytes; other 32-bit values take two
                        // devices.
                        uint num = (name[0] == 'C' && int.Parse(name.Substring(1)) >= LDB.Device.min_C_Register_Value(true)) ? 1u : 2u;
                        if (rbFloat.Checked)
                        {
                            // The invariant culture makes "1.5" parse with a dot whatever the
                            // user's locale is.
                            if (valid = float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue))
                            {
                                done = LDB.MLCMonitor.SetLadderDeviceValue(name, num, fValue);
                            }
                        }
                        else if (rb32Bit.Checked)
                        {
                            // The range accepts both signed and unsigned 32-bit input. The
                            // unchecked cast keeps the bit pattern, so 4294967295 is sent as -1.
                            if (valid = long.TryParse(text, out lValue) && lValue >= int.MinValue && lValue <= uint.MaxValue)
                            {
                                done = LDB.MLCMonitor.SetLadderDeviceValue(name, num, unchecked((int)lValue));
                            }
                        }
                        else if (valid = long.TryParse(text, out lValue) && lValue >= short.MinValue && lValue <= ushort.MaxValue)
                        {
                            // The 16-bit range runs from -32768 to 65535, and one device is
                            // written.
                            done = LDB.MLCMonitor.SetLadderDeviceValue(name, 1, (int)lValue);
                        }
                        break;
                }
            }
            // valid is checked before done, because done also stays false whenever parsing fails.
            if (!valid)
            {
                MessageBox.Show(MainData.rmLang.GetString("Input Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!done)
            {
                MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
