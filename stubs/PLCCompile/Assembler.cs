// Part of the stand-in for the maker's native PLC compiler PLCCompile.dll: its instruction table,
// the assembler of one instruction line, the opcode lookup and the whole-program check.
using System;
using System.Collections.Generic;

namespace PLCCompile
{
    /// <summary>
    /// Code layout (16-bit words, stored low byte first):
    /// - Contacts, coils and SET/RST/PLS/PLF/MC/MCR are one word: the high byte is the command's
    ///   base plus the device class (X -2/-1, Y 0/1, T 2, C 3, M 4.., D 16.., V/Z -1 for RST), the
    ///   low byte the rest of the device number (PLS/PLF count 128 numbers per class step). A
    ///   devices use the *_a forms: opcode word, then the number big-endian.
    /// - LDP..ORF are two words: number low byte and PulseMark, then 0 and the class byte
    ///   counted from the command's own base.
    /// - Other commands: opcode word, the operand slots (2 bytes: index/Kn byte and number low
    ///   byte; 4 bytes for 32-bit values), then the type bytes (1 operand: 0,t1; 2: t2,t1;
    ///   3: t2,t1,0,t3; DMOV/FMOV: t2,t1,kn2,kn1). Constants are big-endian per word, low word
    ///   first. TMR/CNT/DCNT, CJ/CALL, ANS, REF, DHSCS/DHSCR and VRT/DVRT differ (see Encode).
    /// </summary>
    internal static class Assembler
    {
        public const int ErrorIndex = 145;
        public const byte PulseMark = 0xEB;

        public static readonly string[] Names = (
            "LD LDI AND ANI OR ORI OUT SET P I ANB ORB MPS MRD MPP INV NOP MC MCR END " +
            "RST TMR CNT DCNT CJ CALL IRET EI DI FEND SRET FOR NEXT MOV DMOV CML DCML BCD DBCD BIN " +
            "DBIN ADD DADD SUB DSUB MUL DMUL DIV DDIV INC DINC DEC DDEC WAND DWAND WOR DWOR WXOR DWXOR NEG " +
            "DNEG ROR DROR ROL DROL ZRST DECO ENCO BON DBON ANS ANR REF DHSCS DHSCR ALT PLS PLF LDP LDF " +
            "ANDP ANDF ORP ORF LD= DLD= LD> DLD> LD< DLD< LD<> DLD<> LD<= DLD<= LD>= DLD>= AND= DAND= AND> DAND> " +
            "AND< DAND< AND<> DAND<> AND<= DAND<= AND>= DAND>= OR= DOR= OR> DOR> OR< DOR< OR<> DOR<> OR<= DOR<= OR>= DOR>= " +
            "VRT DVRT WRTL RDTL FADD FSUB FMUL FDIV FCMP FINT FDOT FRAD FDEG FMOV " +
            "LD_a LDI_a AND_a ANI_a OR_a ORI_a OUT_a SET_a RST_a PLS_a PLF_a ERROR").Split(' ');

        public static readonly ushort[] Codes = {
            0x0300, 0x1500, 0x2700, 0x3900, 0x4B00, 0x5D00, 0x6D00, 0x7B00, 0xE800, 0xE900,
            0xE100, 0xE200, 0xE300, 0xE400, 0xE500, 0xE600, 0xE700, 0xDF00, 0xE000, 0xEA00,
            0x8A00, 0xD900, 0xDB00, 0xDD00, 0x0001, 0x0002, 0x0004, 0x0005, 0x0006, 0x0007,
            0x0003, 0x0008, 0x0009, 0x0010, 0x0050, 0x0011, 0x0051, 0x0012, 0x0052, 0x0013,
            0x0053, 0x0014, 0x0054, 0x0015, 0x0055, 0x0016, 0x0056, 0x0017, 0x0057, 0x0018,
            0x0058, 0x0019, 0x0059, 0x001A, 0x005A, 0x001B, 0x005B, 0x001C, 0x005C, 0x001D,
            0x005D, 0x001E, 0x005E, 0x001F, 0x005F, 0x0022, 0x0023, 0x0024, 0x0025, 0x0060,
            0x0026, 0x0027, 0x0028, 0x0029, 0x002A, 0x002C, 0xA100, 0xBD00, 0x0300, 0x2300,
            0x4300, 0x6300, 0x8300, 0xA300, 0x002D, 0x0061, 0x002E, 0x0062, 0x002F, 0x0063,
            0x0030, 0x0064, 0x0031, 0x0065, 0x0032, 0x0066, 0x0033, 0x0067, 0x0034, 0x0068,
            0x0035, 0x0069, 0x0036, 0x006A, 0x0037, 0x006B, 0x0038, 0x006C, 0x0039, 0x006D,
            0x003A, 0x006E, 0x003B, 0x006F, 0x003C, 0x0070, 0x003D, 0x0071, 0x003E, 0x0072,
            0x003F, 0x0073, 0x0041, 0x0042, 0x0080, 0x0081, 0x0082, 0x0083, 0x0084, 0x0085,
            0x0086, 0x0087, 0x0088, 0x008A, 0x0090, 0x0091, 0x0092, 0x0093, 0x0094, 0x0095,
            0x0096, 0x0097, 0x0098, 0x0099, 0x009A, 0x00FF };

        /// <summary>
        /// Operands of the other commands: first '.' (16-bit) or 'D' (32-bit), then one letter per
        /// operand. b bit (XYMATC), o bit output (YMA), s/d word source/destination, S 32-bit
        /// source slot of 4 bytes, R 32-bit register slot of 2 bytes, g = b or s, h = o or d,
        /// n count (K or D), k positive K, K preset (K or D), f float (F, K or D), p P label,
        /// t T, c C, x X or Y. "B" marks the one-word bit commands, "L" the labels.
        /// </summary>
        private static readonly string[] Specs = (
            "B B B B B B B B L L . . . . . . . B B . " +
            "B .tK .cK DcK .p .p . . . . . .s . .sd DSR .sd DSR .sd DRR .sd " +
            "DRR .ssd DSSR .ssd DSSR .ssd DSSR .ssd DSSR .d DR .d DR .ssd DSSR .ssd DSSR .ssd DSSR .d " +
            "DR .dn DRn .dn DRn .hh .ghn .ghn .son DSon .tko . .xk DSco DSco .o B B B B " +
            "B B B B .ss DSS .ss DSS .ss DSS .ss DSS .ss DSS .ss DSS .ss DSS .ss DSS " +
            ".ss DSS .ss DSS .ss DSS .ss DSS .ss DSS .ss DSS .ss DSS .ss DSS .ss DSS .ss DSS " +
            ".bkd .bkd .sd .sd DffR DffR DffR DffR Dffo DfR DfR DfR DfR DfR " +
            "B B B B B B B B B B B X").Split(' ');

        // Commands that stand alone in their network, with no contact before them.
        public static bool IsUnconditional(int index)
        {
            return index == 18 || index == 19 || (index >= 26 && index <= 32);
        }

        /// <summary>Operand count of a command, and whether its operands take 32 bits.</summary>
        public static int OperandCount(int index, out bool bits32)
        {
            string spec = Specs[index];
            bits32 = spec.Length > 0 && spec[0] == 'D';
            if (spec == "B") return 1;
            return spec.Length > 1 ? spec.Length - 1 : 0;
        }

        public static int IndexOfName(string name)
        {
            int i = Array.IndexOf(Names, name);
            return i < 0 || i == ErrorIndex ? -1 : i;
        }

        /// <summary>
        /// The command index of the code word (with the word after it for the two-word pulse
        /// contacts); ErrorIndex when the word is no command.
        /// </summary>
        public static int IndexOf(ushort code, ushort next)
        {
            int hi = code >> 8, lo = code & 0xFF;
            if (hi == 0)
            {
                for (int i = 0; i < ErrorIndex; i++)
                {
                    if (Codes[i] == code) return i;
                }
                return ErrorIndex;
            }
            if (hi == PulseMark)
            {
                int cls = next >> 8;
                int i = 78 + ((cls + 2) >> 5);
                int rel = i <= 83 ? (byte)(cls - (Codes[i] >> 8)) : 100;
                return rel <= 17 || rel >= 254 ? i : ErrorIndex;
            }
            int[] ends = { 0x12, 0x24, 0x36, 0x48, 0x5A, 0x6C, 0x7A, 0x88, 0x9F, 0xA0, 0xBC, 0xD8, 0xDA, 0xDC, 0xDE, 0xDF, 0xE0 };
            int[] idx = { 0, 1, 2, 3, 4, 5, 6, 7, 20, ErrorIndex, 76, 77, 21, 22, 23, 17, 18 };
            for (int i = 0; i < ends.Length; i++)
            {
                if (hi <= ends[i]) return idx[i];
            }
            int[] words = { 10, 11, 12, 13, 14, 15, 16, 8, 9, 19 };
            if (hi <= 0xEA && (lo == 0 || hi == 0xE8 || hi == 0xE9))
                return words[hi - 0xE1];
            return ErrorIndex;
        }

        /// <summary>
        /// Length in bytes of the command at pos (VRT/DVRT with their table), or 0 when the code
        /// there is no command.
        /// </summary>
        public static int Length(byte[] code, int pos, int end)
        {
            if (pos + 2 > end) return 0;
            ushort w = BitConverter.ToUInt16(code, pos);
            ushort n = pos + 4 <= end ? BitConverter.ToUInt16(code, pos + 2) : (ushort)0;
            int index = IndexOf(w, n);
            if (index == ErrorIndex) return 0;
            int len = index == 21 || index == 22 || index == 72 ? 6 : index == 23 ? 8 : index == 24 || index == 25 ? 4 :
                      index == 70 || index == 73 || index == 74 ? 10 : index == 120 || index == 121 ? 12 : 0;
            if (len == 0)
            {
                bool bits32;
                int count = OperandCount(index, out bits32);
                string spec = Specs[index];
                if (spec == "B")
                    return (index >= 78 && index <= 83) || index >= 134 ? 4 : 2;
                if (count == 0)
                    return 2;
                len = 2 + (count == 3 ? 4 : 2) + ((index == 34 || index == 133) ? 2 : 0);
                for (int i = 1; i < spec.Length; i++) len += SlotSize(spec[i], bits32);
            }
            else if ((index == 120 || index == 121) && pos + 6 <= end)
            {
                len += (1 << ((code[pos + 4] << 8) | code[pos + 5])) * (index == 120 ? 2 : 4);
            }
            return len;
        }

        /// <summary>
        /// Assembles one instruction line. Returns the code, or null when the line is no valid
        /// instruction; index is the command found (ErrorIndex when none) and vz tells whether an
        /// operand carries an index register. table holds the VRT/DVRT values (little-endian, as
        /// the editor keeps them); it is appended big-endian when given.
        /// </summary>
        public static byte[] Encode(string line, byte[] table, out int index, out bool vz)
        {
            index = ErrorIndex;
            vz = false;
            string[] tok = (line ?? "").ToUpper().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (tok.Length == 0) return null;
            Operand[] ops = new Operand[tok.Length - 1];
            for (int i = 1; i < tok.Length; i++)
            {
                if ((ops[i - 1] = Devices.Parse(tok[i])) == null) return null;
                vz |= ops[i - 1].VZ >= 0;
            }
            if (tok.Length == 1)
            {
                Operand label = Devices.Parse(tok[0]);
                if (label != null && label.Dev == 'P' && label.VZ < 0 && label.Num < 256)
                {
                    index = 8;
                    return Word(0xE800 | label.Num);
                }
                if (label != null && label.Dev == 'I' && label.Num < 64)
                {
                    index = 9;
                    return Word(0xE900 | label.Num);
                }
            }
            index = IndexOfName(tok[0]);
            if (index < 0)
            {
                index = ErrorIndex;
                return null;
            }
            bool bits32;
            if (OperandCount(index, out bits32) != ops.Length || Specs[index] == "L") return null;
            if (Specs[index] == "B")
                return ops.Length == 0 ? Word(Codes[index]) : EncodeBit(ref index, ops[0]);
            return EncodeApp(index, ops, table);
        }

        private static byte[] Word(int w)
        {
            return new byte[] { (byte)w, (byte)(w >> 8) };
        }

        // One-word bit commands, the pulse contacts and the *_a forms for A devices.
        private static byte[] EncodeBit(ref int index, Operand op)
        {
            int b = Codes[index] >> 8, n = op.Num, hi = -1, lo = n & 0xFF;
            if (op.Kn > 0 || op.VZ >= 0) return null;
            if (index == 17 || index == 18)
                return op.Dev == 'N' && n < 256 ? Word(Codes[index] | n) : null;
            bool contact = index <= 5 || (index >= 78 && index <= 83);
            bool pulse = index == 76 || index == 77;
            switch (op.Dev)
            {
                case 'X':
                    if (contact && n < 512) hi = b - 2 + (n >> 8);
                    break;
                case 'Y':
                    if (n < 512) hi = pulse ? b + (n >> 7) : b + (n >> 8);
                    break;
                case 'T':
                case 'C':
                    if ((contact || index == 20) && n < 256) hi = b + (op.Dev == 'T' ? 2 : 3);
                    break;
                case 'M':
                    if (n < 3072) hi = pulse ? b + 4 + (n >> 7) : b + (index == 6 || index == 7 ? 2 : 4) + (n >> 8);
                    break;
                case 'D':
                    if (index == 20 && n < 1536) hi = b + 16 + (n >> 8);
                    break;
                case 'V':
                case 'Z':
                    if (index == 20 && n < 128)
                    {
                        hi = b - 1;
                        lo = n * 2 + (op.Dev == 'Z' ? 1 : 0);
                    }
                    break;
                case 'A':
                    if (index >= 78 && index <= 83)
                    {
                        if (n < 512) hi = b + 16 + (n >> 8);
                    }
                    else if (n < 65536)
                    {
                        index = 134 + (index <= 7 ? index : index == 20 ? 8 : index - 67);
                        return new byte[] { (byte)Codes[index], 0, (byte)(n >> 8), (byte)n };
                    }
                    break;
            }
            if (hi < 0) return null;
            if (pulse) lo = n & 0x7F;
            if (index >= 78 && index <= 83) return new byte[] { (byte)lo, PulseMark, 0, (byte)hi };
            return new byte[] { (byte)lo, (byte)hi };
        }

        /// <summary>
        /// Whether an operand fits an operand kind of Specs; kn32 allows bit groups up to K8.
        /// </summary>
        private static bool Fits(Operand op, char kind, bool kn32)
        {
            char d = op.Dev;
            bool word = op.Kn == 0 && "TCDVZ".IndexOf(d) >= 0;
            bool kn = op.Kn > 0 && op.Kn <= (kn32 ? 8 : 4);
            bool k16 = d == 'K' && op.Num >= short.MinValue && op.Num <= short.MaxValue;
            switch (kind)
            {
                case 'b': return op.IsBit;
                case 'o': return op.Kn == 0 && "YMA".IndexOf(d) >= 0;
                case 's': return word || k16 || kn;
                case 'd': return word || (kn && d != 'X');
                case 'S': return word || d == 'K' || kn;
                case 'R': return word || kn;
                case 'g': return op.IsBit || word || k16 || kn;
                case 'h': return (op.Kn == 0 && "YMA".IndexOf(d) >= 0) || word || (kn && d != 'X');
                case 'n': return (d == 'K' && op.Num >= 0 && op.Num <= short.MaxValue) || (d == 'D' && op.Kn == 0);
                case 'k': return d == 'K' && op.Num >= 0 && op.Num <= short.MaxValue;
                case 'K': return (d == 'K' && (kn32 || k16)) || (d == 'D' && op.Kn == 0 && op.VZ < 0);
                case 'f': return d == 'F' || d == 'K' || (d == 'D' && op.Kn == 0);
                case 'p': return d == 'P' && op.Num < 256;
                case 't': return d == 'T' && op.Kn == 0 && op.Num < 256;
                case 'c': return d == 'C' && op.Kn == 0 && op.Num < 256;
                case 'x': return (d == 'X' || d == 'Y') && op.Kn == 0 && op.VZ < 0;
            }
            return false;
        }

        /// <summary>
        /// Type byte of an operand; the device number above 255 is counted in steps of 4.
        /// </summary>
        private static int TypeCode(Operand op)
        {
            int step = (op.Num >> 8) * 4;
            switch (op.Dev)
            {
                case 'X': return op.Num < 512 ? 132 + step : -1;
                case 'Y': return op.Num < 512 ? 140 + step : -1;
                case 'M': return op.Num < 3072 ? 148 + step : -1;
                case 'A': return op.Num < 512 ? 204 + step : -1;
                case 'T': return op.Num < 256 ? 4 : -1;
                case 'C': return op.Num < 256 ? 8 : -1;
                case 'D': return op.Num < 1536 ? 12 + step : -1;
                case 'V':
                case 'Z': return op.Num < 128 ? 36 : -1;
                case 'K': return 1;
                case 'F': return 5;
                case 'P': return 255;
            }
            return -1;
        }

        // Index/Kn byte: 0x80 + register * 0x10 (+8 for Z) when indexed, Kn in the low 3 bits.
        private static byte VZByte(Operand op, bool withKn)
        {
            int b = op.VZ < 0 ? 0 : 0x80 | ((op.VZ >> 1) << 4) | ((op.VZ & 1) << 3);
            return (byte)(withKn ? b | op.Kn : b);
        }

        // The operand's slot: constants big-endian per word, low word first; devices the
        // index/Kn byte and the number's low byte (V/Z: number * 2, +1 for Z).
        private static void Slot(byte[] code, int pos, Operand op, int size, bool withKn)
        {
            if (op.Dev == 'K' || op.Dev == 'F')
            {
                code[pos] = (byte)(op.Num >> 8);
                code[pos + 1] = (byte)op.Num;
                if (size == 4)
                {
                    code[pos + 2] = (byte)(op.Num >> 24);
                    code[pos + 3] = (byte)(op.Num >> 16);
                }
            }
            else
            {
                code[pos] = VZByte(op, withKn);
                code[pos + 1] = (byte)(op.Dev == 'V' ? op.Num * 2 : op.Dev == 'Z' ? op.Num * 2 + 1 : op.Num);
            }
        }

        private static int SlotSize(char kind, bool d32)
        {
            return kind == 'S' || kind == 'f' || (kind == 'K' && d32) ? 4 : 2;
        }

        private static byte[] EncodeApp(int index, Operand[] ops, byte[] table)
        {
            string spec = Specs[index];
            bool d32 = spec[0] == 'D';
            int[] type = new int[ops.Length];
            for (int i = 0; i < ops.Length; i++)
            {
                if (!Fits(ops[i], spec[i + 1], d32) || (type[i] = TypeCode(ops[i])) < 0) return null;
                // A 2-byte slot of a 32-bit command keeps only the low word of a constant.
                if (d32 && SlotSize(spec[i + 1], d32) == 2 && ops[i].Dev == 'K' && (ops[i].Num < 0 || ops[i].Num > short.MaxValue))
                    return null;
                if (ops[i].Kn > 7 && index != 34 && index != 133) return null;
            }
            ushort opc = Codes[index];
            byte[] code;
            switch (index)
            {
                case 21:
                case 22:
                case 23:
                    // TMR/CNT/DCNT: the T/C number in the low byte, K or register form in the high
                    // byte, then the preset (K, or type byte and number).
                    if (ops[0].VZ >= 0) return null;
                    code = new byte[index == 23 ? 8 : 6];
                    code[0] = (byte)ops[0].Num;
                    code[1] = (byte)((opc >> 8) + (ops[1].Dev == 'K' ? 0 : 1));
                    if (ops[1].Dev == 'K')
                        Slot(code, 2, ops[1], index == 23 ? 4 : 2, false);
                    else
                    {
                        code[2] = (byte)type[1];
                        code[3] = (byte)ops[1].Num;
                    }
                    return code;
                case 24:
                case 25:
                    code = new byte[4];
                    Slot(code, 2, ops[0], 2, false);
                    break;
                case 70:
                    // ANS: T (index byte, number), K, then type byte and number of the output bit.
                    if (ops[2].VZ >= 0) return null;
                    code = new byte[10];
                    Slot(code, 2, ops[0], 2, false);
                    Slot(code, 4, ops[1], 2, false);
                    code[6] = (byte)type[2];
                    code[7] = (byte)ops[2].Num;
                    break;
                case 72:
                    // REF: type byte and number of the X/Y device, then K.
                    code = new byte[6];
                    code[2] = (byte)type[0];
                    code[3] = (byte)ops[0].Num;
                    Slot(code, 4, ops[1], 2, false);
                    break;
                case 73:
                case 74:
                    // DHSCS/DHSCR: the 32-bit value, its type byte and the C number, then the type
                    // byte and number of the output.
                    if (ops[1].VZ >= 0 || ops[2].VZ >= 0) return null;
                    code = new byte[10];
                    Slot(code, 2, ops[0], 4, false);
                    code[6] = (byte)type[0];
                    code[7] = (byte)ops[1].Num;
                    code[8] = (byte)type[2];
                    code[9] = (byte)ops[2].Num;
                    break;
                default:
                    {
                        // Slots, then the type bytes, then a VRT/DVRT table.
                        bool kntail = index == 34 || index == 133;
                        int pos = 2, tail = ops.Length == 3 || kntail ? 4 : ops.Length > 0 ? 2 : 0, tlen = 0;
                        if (index == 120 || index == 121)
                        {
                            if (ops[1].Num < 1 || ops[1].Num > 6 || ops[0].VZ >= 0) return null;
                            tlen = (1 << ops[1].Num) * (index == 120 ? 2 : 4);
                            if (table == null) tlen = 0;
                            else if (table.Length != tlen) return null;
                        }
                        for (int i = 1; i < spec.Length; i++) pos += SlotSize(spec[i], d32);
                        code = new byte[pos + tail + tlen];
                        pos = 2;
                        for (int i = 0; i < ops.Length; i++)
                        {
                            Slot(code, pos, ops[i], SlotSize(spec[i + 1], d32), !kntail);
                            pos += SlotSize(spec[i + 1], d32);
                        }
                        if (ops.Length == 1)
                            code[pos + 1] = (byte)type[0];
                        else if (ops.Length >= 2)
                        {
                            code[pos] = (byte)type[1];
                            code[pos + 1] = (byte)type[0];
                            if (ops.Length == 3)
                                code[pos + 3] = (byte)type[2];
                            if (kntail)
                            {
                                code[pos + 2] = (byte)ops[1].Kn;
                                code[pos + 3] = (byte)ops[0].Kn;
                            }
                        }
                        int w = index == 120 ? 2 : 4;
                        for (int i = 0; i < tlen; i++)
                            code[pos + tail + i] = table[i - i % w + (w - 1 - i % w)];
                    }
                    break;
            }
            code[0] = (byte)opc;
            code[1] = (byte)(opc >> 8);
            return code;
        }
    }
}
