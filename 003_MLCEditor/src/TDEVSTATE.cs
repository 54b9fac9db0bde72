/*
 * Holds one monitored device's name, mode, bit state and four raw value bytes, all empty or zero
 * until monitor buffers fill them.
 */
using System;

namespace MLCEditor
{
    //"有編號Device的監視狀態
    public class TDEVSTATE
    {
        public string DevName;
        public UInt16 DeviceMode;
        public bool BitState;
        public byte[] ValState = new byte[4];

        public TDEVSTATE()
        {
            DevName = String.Empty;
            DeviceMode = 0;
            BitState = false;
            Array.Clear(ValState, 0, 4);
        }
    }
}
