/*
 * Holds the fields of a device log event packet (length, event type, timestamp, checksum, payload)
 * and has no behaviour of its own.
 */
using System.IO.Ports;
using System.Windows.Forms;
using Settings;

namespace ParamEditor
{
    public class DevLogPkt
    {
        public  ushort 	payloadLen;
        public  ushort	evtSubType;
        public  byte	evtType ;
        public  uint    year;
        public  uint    month;
        public  uint    date;
        public  uint    hour;
        public  uint    minute;
        public  uint    second;
        public byte chksum;

        /// <summary>
        /// Allocated with four bytes up front, while data stays null until it is assigned.
        /// </summary>
        public  byte[] 	dataCRC = new byte [4];
        public byte[] data;
    }
}
