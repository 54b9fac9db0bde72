/*
 * Computes a 16-bit CRC over a byte array, most significant bit first, using polynomial 0x8005 and
 * a starting value of zero. Each call to CRC_Check or CRC_Check2 first rebuilds the 256-entry
 * lookup table in the instance field, then folds in the bytes one at a time. The result is
 * returned as the two bytes from BitConverter, in the platform's byte order.
 */
using System;
using System.Text;

namespace ParamEditor
{
    public class Crc16Ccitt
    {
        /// <summary>
        /// One precomputed 16-bit remainder per possible leading byte; each entry is stored as a
        /// long but always fits in a ushort.
        /// </summary>
        long[] Table_CRC = new long[256];

        public static ushort cnCRC_16 = 0x8005; //32773;

        public Crc16Ccitt()
        {

        }

        void BuildTable16( ushort aPoly )
        {
            ushort i;
            ushort j;
            ushort nData;
            ushort nAccum;

            for (i = 0; i < 256; i++)
            {
                // Moving the byte into the high 8 bits lets the bit-15 test handle its bits from
                // most to least significant.
                nData = (ushort)( (i) << 8) ;
                nAccum = 0;

                for ( j = 0 ; j < 8 ; j++ ) 
                {
                    if ( ( (nAccum ^ nData) & 0x8000 ) == 0x8000 ) 
                    {
                        nAccum = (ushort) ( ( nAccum << 1 ) ^ aPoly );
                    }

                    else 
                    {
                        nAccum <<= 1;
                    }

                    nData <<= 1;
                }

                Table_CRC[i] = nAccum;

            }
        }

        public byte[] CRC_Check(byte[] aData, uint aSize)
        {
            ulong nIdx;
            ushort CRC_data = 0;
            byte[] bCRC = new byte[2];

            BuildTable16(Crc16Ccitt.cnCRC_16);

            for ( nIdx = 0; nIdx < aSize; nIdx++ )
            {              
                // The top byte of the CRC XOR the next data byte picks the table entry; with CRC 0
                // and byte b the new CRC is just Table_CRC[b].
                CRC_data = (ushort) ((CRC_data << 8) ^ (ushort)Table_CRC[(CRC_data >> 8) ^ aData[nIdx]]);
            }

            bCRC = BitConverter.GetBytes(CRC_data);

            return bCRC;
        }

        public byte[] CRC_Check2(byte[] aData, uint ustart, uint aSize)
        {
            ulong nIdx;
            ushort CRC_data = 0;
            byte[] bCRC = new byte[2];

            BuildTable16(Crc16Ccitt.cnCRC_16);
            // Covers aData[ustart] through aData[ustart + aSize - 1]; a range past the array's end
            // throws IndexOutOfRangeException.
            for (nIdx = ustart; nIdx < ustart + aSize; nIdx++)
            {
                CRC_data = (ushort)((CRC_data << 8) ^ (ushort)Table_CRC[(CRC_data >> 8) ^ aData[nIdx]]);
            }

            bCRC = BitConverter.GetBytes(CRC_data);

            return bCRC;
        }



    }
}
