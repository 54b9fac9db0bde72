using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Robotics.Tests.ParamEditor
{
    /// <summary>
    /// Writes small .ncp parameter files for the tests: a 128-byte header, section 0 with the
    /// directory, then the sections; each region ends in its CRC-16 (poly 0x8005, init 0).
    /// </summary>
    internal class NcpFile
    {
        public byte Series = 1;
        public byte Unit = 0;
        public byte Decimals = 3;
        private readonly List<KeyValuePair<ushort, byte[]>> m_sections = new List<KeyValuePair<ushort, byte[]>>();

        /// <summary>
        /// A section with the usual layout: block count at +6, the count of block j at +32+4j,
        /// data from +0x100.
        /// </summary>
        public NcpFile Blocks(ushort id, int[] counts, byte[] data)
        {
            return Raw(id, data.Length, s =>
            {
                Put16(s, 6, counts.Length);
                for (int j = 0; j < counts.Length; j++)
                    Put16(s, 32 + 4 * j, counts[j]);
                Array.Copy(data, 0, s, 0x100, data.Length);
            });
        }

        public NcpFile Raw(ushort id, int dataLength, Action<byte[]> fill)
        {
            byte[] s = new byte[0x100 + dataLength + 2];
            Put16(s, 0, id);
            fill(s);
            m_sections.Add(new KeyValuePair<ushort, byte[]>(id, s));
            return this;
        }

        /// <summary>
        /// Parameter packets (data set, ID, value), all in one block.
        /// </summary>
        public NcpFile Params(ushort id, params uint[][] packets)
        {
            List<byte> data = new List<byte>();
            foreach (uint[] p in packets)
            {
                data.AddRange(BitConverter.GetBytes((ushort)p[0]));
                data.AddRange(BitConverter.GetBytes((ushort)p[1]));
                data.AddRange(BitConverter.GetBytes(p[2]));
            }
            return Blocks(id, new[] { packets.Length }, data.ToArray());
        }

        /// <summary>
        /// One NC port per axis letter index (0 = X): port j is "j,0,axis,1,0".
        /// </summary>
        public NcpFile Ports(params int[] axes)
        {
            return Raw(0x01, 0x10 * (axes.Length + 1), s =>
            {
                Put16(s, 6, axes.Length);
                for (int j = 1; j <= axes.Length; j++)
                {
                    Put16(s, 0x10 * j, j - 1);
                    Put16(s, 0x10 * j + 4, axes[j - 1]);
                    Put16(s, 0x10 * j + 6, 1);
                }
            });
        }

        /// <summary>
        /// User (0x09) or equipment (0x0A) variables: lists of 8-byte records, the u16 value at +4.
        /// </summary>
        public NcpFile Vars(ushort id, ushort[][] lists)
        {
            int count = lists[0].Length;
            byte[] data = new byte[lists.Length * count * 8];
            for (int j = 0; j < lists.Length; j++)
                for (int k = 0; k < count; k++)
                    Put16(data, (j * count + k) * 8 + 4, lists[j][k]);
            return Raw(id, data.Length, s =>
            {
                Put16(s, 6, lists.Length);
                Put16(s, 32, count);
                Array.Copy(data, 0, s, 0x100, data.Length);
            });
        }

        /// <summary>
        /// Hold (0x3000) or extended (0x3001) variables, one block per dictionary.
        /// </summary>
        public NcpFile Doubles(ushort id, params Dictionary<int, double>[] blocks)
        {
            List<byte> data = new List<byte>();
            List<int> counts = new List<int>();
            foreach (Dictionary<int, double> block in blocks)
            {
                counts.Add(block.Count);
                foreach (KeyValuePair<int, double> pair in block)
                {
                    data.AddRange(new byte[2]);
                    data.AddRange(BitConverter.GetBytes((ushort)pair.Key));
                    data.AddRange(BitConverter.GetBytes(pair.Value));
                }
            }
            return Blocks(id, counts.ToArray(), data.ToArray());
        }

        /// <summary>
        /// Lists of 8-byte records with a 4-byte value at +4, back to back (cutter, lathe, servo).
        /// </summary>
        public NcpFile Records(ushort id, params uint[][][] lists)
        {
            List<byte> data = new List<byte>();
            List<int> counts = new List<int>();
            foreach (uint[][] list in lists)
            {
                counts.Add(list.Length);
                foreach (uint[] r in list)
                {
                    data.AddRange(BitConverter.GetBytes(r[0]));
                    data.AddRange(BitConverter.GetBytes(r[1]));
                }
            }
            return Blocks(id, counts.ToArray(), data.ToArray());
        }

        /// <summary>
        /// G coordinates: rows of 12-byte records (4 bytes, then the double).
        /// </summary>
        public NcpFile GCoord(params double[][] rows)
        {
            int perRow = rows[0].Length;
            return Raw(0x3100, rows.Length * perRow * 12, s =>
            {
                Put16(s, 6, perRow);
                Put16(s, 32, rows.Length);
                for (int j = 0; j < rows.Length; j++)
                    for (int k = 0; k < perRow; k++)
                        Array.Copy(BitConverter.GetBytes(rows[j][k]), 0, s, 0x100 + (j * perRow + k) * 12 + 4, 8);
            });
        }

        /// <summary>
        /// Version records: (group number, four characters).
        /// </summary>
        public NcpFile Version(params object[][] records)
        {
            return Raw(0xF000, records.Length * 8, s =>
            {
                Put16(s, 6, 1);
                Put16(s, 32, records.Length);
                for (int k = 0; k < records.Length; k++)
                {
                    Put16(s, 0x102 + 8 * k, (int)records[k][0]);
                    Encoding.ASCII.GetBytes((string)records[k][1], 0, 4, s, 0x104 + 8 * k);
                }
            });
        }

        public byte[] ToBytes()
        {
            int dirSize = 16 + 16 * m_sections.Count + 2;
            int offset = 128 + dirSize;
            byte[] buf = new byte[offset + TotalLength()];
            buf[4] = Series;
            buf[25] = Unit;
            buf[26] = Decimals;
            Put16(buf, 128, 0);
            Put32(buf, 130, (uint)dirSize);
            Put16(buf, 134, m_sections.Count);
            for (int i = 0; i < m_sections.Count; i++)
            {
                byte[] s = m_sections[i].Value;
                Put32(s, 2, (uint)s.Length);
                SetCrc(s, 0, s.Length);
                Array.Copy(s, 0, buf, offset, s.Length);
                Put16(buf, 144 + 16 * i, m_sections[i].Key);
                Put32(buf, 146 + 16 * i, (uint)offset);
                Put32(buf, 150 + 16 * i, (uint)s.Length);
                offset += s.Length;
            }
            SetCrc(buf, 128, dirSize);
            SetCrc(buf, 0, 128);
            return buf;
        }

        public string Save(string path)
        {
            File.WriteAllBytes(path, ToBytes());
            return path;
        }

        private int TotalLength()
        {
            int n = 0;
            foreach (KeyValuePair<ushort, byte[]> s in m_sections)
                n += s.Value.Length;
            return n;
        }

        /// <summary>
        /// The file as it must read after parameter id of data set 'set' became value: the packet's
        /// value and its section's CRC change, nothing else.
        /// </summary>
        public static byte[] WithValue(byte[] file, uint set, ushort id, uint value)
        {
            byte[] expected = (byte[])file.Clone();
            for (int i = 0; i < BitConverter.ToUInt16(file, 134); i++)
            {
                int start = (int)BitConverter.ToUInt32(file, 146 + 16 * i);
                int size = (int)BitConverter.ToUInt32(file, 150 + 16 * i);
                if (BitConverter.ToUInt16(file, 144 + 16 * i) != 0x02)
                    continue;
                for (int p = start + 0x100; p < start + size - 2; p += 8)
                    if (BitConverter.ToUInt16(file, p) == set && BitConverter.ToUInt16(file, p + 2) == id)
                        Put32(expected, p + 4, value);
                expected[start + size - 2] = expected[start + size - 1] = 0;
                Put16(expected, start + size - 2, Crc16(expected, start, size));
            }
            return expected;
        }

        public static ushort Crc16(byte[] buf, int start, int length)
        {
            ushort crc = 0;
            for (int i = start; i < start + length; i++)
            {
                crc ^= (ushort)(buf[i] << 8);
                for (int b = 0; b < 8; b++)
                    crc = (ushort)((crc & 0x8000) != 0 ? (crc << 1) ^ 0x8005 : crc << 1);
            }
            return crc;
        }

        /// <summary>
        /// True when the region's last two bytes hold the CRC of the region with them zeroed.
        /// </summary>
        public static bool CrcOk(byte[] buf, int start, int length)
        {
            byte[] copy = (byte[])buf.Clone();
            copy[start + length - 2] = 0;
            copy[start + length - 1] = 0;
            return Crc16(copy, start, length) == BitConverter.ToUInt16(buf, start + length - 2);
        }

        private static void SetCrc(byte[] buf, int start, int length)
        {
            buf[start + length - 2] = 0;
            buf[start + length - 1] = 0;
            Put16(buf, start + length - 2, Crc16(buf, start, length));
        }

        public static void Put16(byte[] buf, int at, int value)
        {
            Array.Copy(BitConverter.GetBytes((ushort)value), 0, buf, at, 2);
        }

        public static void Put32(byte[] buf, int at, uint value)
        {
            Array.Copy(BitConverter.GetBytes(value), 0, buf, at, 4);
        }
    }
}
