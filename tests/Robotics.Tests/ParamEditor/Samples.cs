/*
 * Builds parameter files for the tests with NcpFile's chained section builders. Common fills the
 * sections both series share; Mill and Lathe set Series and add their own record sections. Each
 * call builds a new NcpFile, so a test can change one sample without touching another. The private
 * helpers shape the rows the builders take: data set, ID and value triples, pairs with a zero
 * first word, and records keyed by a number packed into the upper 16 bits.
 */
using System;
using System.Collections.Generic;

namespace Robotics.Tests.ParamEditor
{
    /// <summary>
    /// A mill (series 1) and a lathe (series 2) parameter file with every kind of section the
    /// editor shows, for the IDs of the shipped definitions (002_ParamEditor/Param).
    /// </summary>
    internal static class Samples
    {
        /// <summary>
        /// The packets carry 32-bit words, so floats are given as their raw bit patterns.
        /// </summary>
        public const uint Float1_5 = 0x3FC00000;   // 1.5f
        public const uint Float5 = 0x40A00000;     // 5.0f

        /// <summary>
        /// Record section 0x10 gets five lists of four rows each.
        /// </summary>
        public static NcpFile Mill()
        {
            return Common(new NcpFile { Series = 1 })
                .Records(0x10, Rows(4, 0x42C80000), Rows(4, 0), Rows(4, 0x40A00000), Rows(4, 0), Rows(4, 7));
        }

        /// <summary>
        /// offsets replaces the tool offset lists (X, Y, Z); an empty array leaves the section out.
        /// </summary>
        public static NcpFile Lathe(uint[][][] offsets = null)
        {
            NcpFile f = Common(new NcpFile { Series = 2 });
            // Null and empty are told apart: null gives three default lists of three rows, an
            // empty array gives no lists.
            if (offsets == null)
                offsets = new[] { Rows(3, 0x41200000), Rows(3, 0), Rows(3, 0x41A00000) };
            if (offsets.Length > 0)
                f.Records(0x100, offsets);
            // Sections 0x110 and 0x120 are always written, each with three lists of three rows.
            return f.Records(0x110, Rows(3, 0), Rows(3, 0), Rows(3, 0))
                .Records(0x120, Rows(3, 0x3F000000), Rows(3, 0), Rows(3, 3));
        }

        /// <summary>
        /// Axes X, Y, Z; data set 0 holds the machine's parameters, data sets 1-3 the axes'.
        /// </summary>
        private static NcpFile Common(NcpFile f)
        {
            // Data set 0 packets; ID 10030 is given twice with two different values.
            List<uint[]> packets = new List<uint[]>
            {
                P(0, 10, 1), P(0, 37, 0xFFFF), P(0, 307, 0), P(0, 316, 500), P(0, 399, 0x40), P(0, 409, 6500),
                P(0, 10000, 5), P(0, 10030, 0x4843414D), P(0, 10030, 0x31454E49), P(0, 2000, 12000),
                P(0, 2001, Float1_5), P(0, 3000, 0x0A00A8C0), P(0, 3001, 0xF800), P(0, 3002, 60),
                P(0, 2024, 3), P(0, 2025, 1), P(0, 2026, 5), P(0, 2030, 0x12), P(0, 2031, 0x34), P(0, 2040, 1),
            };
            // Each axis a from 1 to 3 gets the same five IDs, with 1200 and 1201 scaled by a, e.g.
            // axis 2 has 2 and 20000.
            for (uint a = 1; a <= 3; a++)
            {
                packets.Add(P(a, 1200, a));
                packets.Add(P(a, 1201, 10000 * a));
                packets.Add(P(a, 1202, 0xFFFFFFFF));
                packets.Add(P(a, 4000, Float5));
                packets.Add(P(a, 4001, Float1_5));
            }
            // Two 64-entry tables whose first four entries hold addresses 512 to 515 and values
            // 100 to 103; every other entry is 65535.
            ushort[] addr = new ushort[64], value = new ushort[64];
            for (int k = 0; k < 64; k++)
            {
                addr[k] = k < 4 ? (ushort)(512 + k) : (ushort)65535;
                value[k] = k < 4 ? (ushort)(100 + k) : (ushort)65535;
            }
            // Sections are added in this order; the 0x09 section takes copies of the tables so its
            // two halves share no arrays.
            f.Ports(0, 1, 2)
                .Params(0x02, packets.ToArray())
                .Records(0x0C00, Servo(0))
                .Records(0x0C01, Servo(100))
                .Records(0x0C02, Servo(200))
                .Vars(0x09, new[] { addr, value, (ushort[])addr.Clone(), (ushort[])value.Clone() })
                .Vars(0x0A, new[] { new ushort[] { 520, 521, 65535, 65535 }, new ushort[] { 7, 8, 65535, 65535 } })
                .Doubles(0x3000, new Dictionary<int, double> { { 100, 1.5 }, { 101, 2.5 } }, new Dictionary<int, double> { { 200, 3.5 } })
                .Doubles(0x3001, new Dictionary<int, double> { { 500, -4.25 } })
                .GCoord(new[] { 0.0, 0, 0 }, new[] { 10.0, 20, 30 }, new[] { 1.0, 2, 3 }, new[] { 0.0, 0, 0 }, new[] { 0.0, 0, 0 }, new[] { 0.0, 0, 0 }, new[] { 0.0, 0, 0 })
                .Records(0x12, MlcD(), MlcM())
                .Raw(0x2001, 40, s =>
                {
                    // Put16 and Put32 write into the raw section buffer s at the given byte
                    // offsets.
                    NcpFile.Put16(s, 6, 2);
                    NcpFile.Put16(s, 16, 2016);
                    NcpFile.Put16(s, 0x100, 0x1E05);
                    // Packs five small numbers into one 32-bit word at bit positions 26, 22, 17,
                    // 12 and 6; each fits below the next field, e.g. 14 takes bits 17 to 20, under
                    // the field at 22.
                    NcpFile.Put32(s, 0x102, (6u << 26) | (3u << 22) | (14u << 17) | (9u << 12) | (30u << 6));
                    NcpFile.Put16(s, 0x114, 0x2001);
                })
                .Raw(0x0B, 2 * 7 * 8, s =>
                {
                    // Each text is split into seven 4-byte chunks; a shorter text leaves the rest
                    // of its 28 bytes zero.
                    string[] text = { "Machine A", "Line 3" };
                    NcpFile.Put16(s, 6, 2);
                    for (int j = 0; j < 2; j++)
                    {
                        // Count 7 for each text, at offsets 32 and 36.
                        NcpFile.Put16(s, 32 + 4 * j, 7);
                        byte[] chars = new byte[28];
                        System.Text.Encoding.ASCII.GetBytes(text[j], 0, text[j].Length, chars, 0);
                        for (int k = 0; k < 7; k++)
                        {
                            // Each chunk gets an 8-byte slot from 0x100 holding text index, chunk
                            // index, then four characters; text 1 chunk 0 is slot 7, at 0x138.
                            NcpFile.Put16(s, 0x100 + (j * 7 + k) * 8, j);
                            NcpFile.Put16(s, 0x102 + (j * 7 + k) * 8, k);
                            Array.Copy(chars, 4 * k, s, 0x104 + (j * 7 + k) * 8, 4);
                        }
                    }
                })
                .Version(new object[] { 1, "V1.2" }, new object[] { 1, ".3  " }, new object[] { 2, "MLC1" });
            // The builders change f in place, so f is returned rather than the chain's result.
            return f;
        }

        private static uint[] P(uint set, uint id, uint value)
        {
            return new[] { set, id, value };
        }

        public static uint[][] Rows(int n, uint value)
        {
            // Each row is a new pair with first word 0 and the given value, so rows share no
            // arrays.
            uint[][] rows = new uint[n][];
            for (int i = 0; i < n; i++)
                rows[i] = new[] { 0u, value };
            return rows;
        }

        /// <summary>
        /// One record for every drive parameter of Servo.xml (key Group | No &lt;&lt; 16).
        /// </summary>
        private static uint[][] Servo(uint offset)
        {
            // Seven Group and No pairs; No is shifted into the upper 16 bits, e.g. {1, 2} becomes
            // 0x20001.
            uint[][] keys = { new uint[] { 0, 0 }, new uint[] { 0, 1 }, new uint[] { 0, 2 }, new uint[] { 1, 0 }, new uint[] { 1, 1 }, new uint[] { 1, 2 }, new uint[] { 2, 1 } };
            uint[][] rows = new uint[keys.Length][];
            for (int i = 0; i < keys.Length; i++)
                rows[i] = new[] { keys[i][0] | keys[i][1] << 16, offset + (uint)i };
            return rows;
        }

        /// <summary>
        /// MLC hold records hold the number at +2 and the value at +4 (2 bytes each).
        /// </summary>
        private static uint[][] MlcD()
        {
            uint[][] rows = new uint[4][];
            for (uint i = 0; i < 4; i++)
                rows[i] = new[] { (512 + i) << 16, 10 * i };
            return rows;
        }

        private static uint[][] MlcM()
        {
            uint[][] rows = new uint[32][];
            for (uint i = 0; i < 32; i++)
                rows[i] = new[] { (512 + 16 * i) << 16, i == 0 ? 5u : 0u };
            return rows;
        }
    }
}
