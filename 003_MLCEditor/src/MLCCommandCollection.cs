using System;
using System.Runtime.InteropServices;

namespace MLCEditor
{
    [Serializable]
    public class MLCCommandCollection 
    {
        /// <summary>
        /// Mnemonic table; a position here is the index used for CommandWide, CommandLen and
        /// CommandCodes, which hold one entry per name in the same order. IndexCatchFromData
        /// returns index 8 (P) and 9 (I) directly for labels. The last entry, ERROR, is the
        /// fallback for any unknown name, so it must stay last.
        /// </summary>
        public string[] CommandName = {
                                          "LD", "LDI", "AND", "ANI", "OR", "ORI", "OUT", "SET", "P", "I",
                                          "ANB", "ORB", "MPS", "MRD", "MPP", "INV", "NOP", "MC", "MCR", "END",
                                          "RST", "TMR", "CNT", "DCNT", "CJ", "CALL", "IRET", "EI", "DI", "FEND",
                                          "SRET", "FOR", "NEXT", "MOV", "DMOV", "CML", "DCML", "BCD", "DBCD", "BIN", 
                                          "DBIN", "ADD", "DADD", "SUB", "DSUB", "MUL", "DMUL", "DIV", "DDIV", "INC",
                                          "DINC", "DEC", "DDEC", "WAND", "DWAND", "WOR", "DWOR", "WXOR", "DWXOR", "NEG",
                                          "DNEG", "ROR", "DROR", "ROL", "DROL", "ZRST", "DECO", "ENCO", "BON", "DBON",
                                          "ANS", "ANR", "REF", "DHSCS", "DHSCR", "ALT", "PLS", "PLF", "LDP", "LDF",
                                          "ANDP", "ANDF", "ORP", "ORF", "LD=", "DLD=", "LD>", "DLD>","LD<", "DLD<",
                                          "LD<>", "DLD<>","LD<=", "DLD<=","LD>=", "DLD>=","AND=", "DAND=","AND>", "DAND>", 
                                          "AND<", "DAND<","AND<>", "DAND<>","AND<=", "DAND<=","AND>=", "DAND>=","OR=", "DOR=",
                                          "OR>", "DOR>", "OR<", "DOR<","OR<>", "DOR<>","OR<=", "DOR<=","OR>=", "DOR>=",
                                          "VRT", "DVRT", "WRTL", "RDTL", "FADD", "FSUB","FMUL", "FDIV", "FCMP", "FINT", 
                                          "FDOT", "FRAD", "FDEG","FMOV", 
                                          "LD_a", "LDI_a", "AND_a", "ANI_a", "OR_a", "ORI_a", "OUT_a", "SET_a", "RST_a", "PLS_a",
                                          "PLF_a",
                                          "ERROR",
                                      };
        /// <summary>
        /// Each byte packs two fields: the low nibble is one more than the operand count, and a
        /// high nibble of 1 marks a 32-bit instruction. For example, ADD is 0x04, giving 3
        /// operands, and DADD is 0x14, giving 3 operands plus the 32-bit flag.
        /// </summary>
        public byte[] CommandWide ={
                                            0x02,  0x02,  0x02, 0x02,  0x02, 0x02,  0x02,  0x02,  0x01,  0x01, 
                                            0x01,  0x01,  0x01, 0x01,  0x01, 0x01,  0x01,  0x02,  0x02,  0x01,        
                                            0x02,  0x03,  0x03, 0x13,  0x02, 0x02,  0x01,  0x01,  0x01,  0x01,
                                            0x01,  0x02,  0x01, 0x03,  0x13, 0x03,  0x13,  0x03,  0x13,  0x03, 
                                            0x13,  0x04,  0x14, 0x04,  0x14, 0x04,  0x14,  0x04,  0x14,  0x02, 
                                            0x12,  0x02,  0x12, 0x04,  0x14, 0x04,  0x14,  0x04,  0x14,  0x02,
                                            0x12,  0x03,  0x13, 0x03,  0x13, 0x03,  0x04,  0x04,  0x04,  0x14,
                                            0x04,  0x01,  0x03, 0x14,  0x14, 0x02,  0x02,  0x02,  0x02,  0x02,
                                            0x02,  0x02,  0x02, 0x02,  0x03, 0x13,  0x03,  0x13,  0x03,  0x13,
                                            0x03,  0x13,  0x03, 0x13,  0x03, 0x13,  0x03,  0x13,  0x03,  0x13, 
                                            0x03,  0x13,  0x03, 0x13,  0x03, 0x13,  0x03,  0x13,  0x03,  0x13,
                                            0x03,  0x13,  0x03, 0x13,  0x03, 0x13,  0x03,  0x13,  0x03,  0x13,
                                            0x04,  0x04,  0x03, 0x03,  0x14, 0x14,  0x14,  0x14,  0x14,  0x13,
                                            0x13,  0x13,  0x13, 0x13,
                                            0x02,  0x02,  0x02,  0x02,  0x02, 0x02, 0x02,  0x02,  0x02,  0x02,
                                            0x02,  0x01,
                                    };
        /// <summary>
        /// One entry per CommandName entry, in the same order.
        /// </summary>
        public ushort[] CommandLen ={
                                            2,  2,   2,   2,   2,   2,   2,   2,   2,   2,   2,   2,   2,   2,   2,   2,   2,   2,   2,   2,
                                            2,  6,   6,   8,   4,   4,   2,   2,   2,   2,   2,   6,   2,   8,  12,   8,  10,   8,   8,   8,
                                            8, 12,  16,  12,  16,  12,  16,  12,  16,   6,   6,   6,   6,  12,  16,  12,  16,  12,  16,   6,
                                            6,  8,   8,   8,   8,   8,  12,  12,  12,  14,  10,   2,   6,  10,  10,   6,   2,   2,   4,   4,
                                            4,  4,   4,   4,   8,  12,   8,  12,   8,  12,   8,  12,   8,  12,   8,  12,   8,  12,   8,  12,
                                            8, 12,   8,  12,   8,  12,   8,  12,   8,  12,   8,  12,   8,  12,   8,  12,   8,  12,   8,  12, 
                                           12, 12,   8,   8,  16,  16,  16,  16,  16,  10,  10,  10,  10,  12,
                                            4,  4,   4,   4,   4,   4,   4,   4,   4,   4,   4,   2
                                     };

        /// <summary>
        /// One entry per CommandName entry, in the same order.
        /// </summary>
        public ushort[] CommandCodes = {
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
                                           0x0096, 0x0097, 0x0098, 0x0099, 0x009A, 0x00FF
                                     };
        /// <summary>
        /// Helper that does the code-to-index lookup and the line compilation; its InputCodeTest
        /// hands back unmanaged buffers that this class copies out.
        /// </summary>
        CompileImport Import = new CompileImport();

        DeviceCollection Device;

        public MLCCommandCollection(DeviceCollection devCollec)
        {
            Device = devCollec;
        }

        /// <summary>
        /// The lookup is done entirely in CompileImport, which gets the following code word as well
        /// as the current one; a negative result is treated as no match by CommandCatchFormCode.
        /// </summary>
        public int IndexCatchFromCode(ushort code, ushort nextcode)
        {
            return Import.IndexCatchFromCode(code, nextcode);
        }

        public string inputline;
        public int inputlinefg =0;
        public bool EFfg = false;
        public bool InputCodeTest(string inputline, ref byte[] CodeData, ref int CmdIndex, ref bool VZfg, byte[] VrtTable,ref int[] Ladder_LABEL_P ,ref  int[] Ladder_LABEL_I)
        {
            IntPtr ptr = IntPtr.Zero;
            IntPtr ptr2 = IntPtr.Zero;
            IntPtr ptr3 = IntPtr.Zero;

            int func_ret = 0;
            int Result_Code = 0;
            int Code_Length = 0;
            
            func_ret = Import.InputCodeTest(inputline, ref Result_Code, ref Code_Length, ref ptr, ref CmdIndex, ref VZfg, ref ptr2, ref ptr3, VrtTable);

            // Resizing first gives Marshal.Copy exactly Code_Length bytes of room, whatever size
            // CodeData had, or if it was null; a length of 0 leaves an empty array and copies
            // nothing.
            Array.Resize(ref CodeData, Code_Length);
            Marshal.Copy(ptr, CodeData, 0, Code_Length);
            Marshal.Copy(ptr2, Ladder_LABEL_I, 0, Ladder_LABEL_I.Length);
            Marshal.Copy(ptr3, Ladder_LABEL_P, 0, Ladder_LABEL_P.Length);

            ptr = IntPtr.Zero;
            ptr2 = IntPtr.Zero;
            ptr3 = IntPtr.Zero;

            if (func_ret == 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The text is upper-cased first. Label checks then run before the name search, so text
        /// that passes Validate_Label_P or Validate_Label_I maps to 8 or 9 even if it also equals a
        /// mnemonic. Any other text must match a CommandName entry exactly, and no match yields the
        /// last index (ERROR), so the result is never negative. For example, "mov" becomes "MOV"
        /// and returns 33.
        /// </summary>
        public int IndexCatchFromData(string CmdStr)
        {
            int index;
            CmdStr = CmdStr.ToUpper();

            if (Device.Validate_Label_P(CmdStr, false))
            {
                index = 8; // P
            }
            else if (Device.Validate_Label_I(CmdStr))
            {
                index = 9; // I
            }
            else
            {
                index = -1;
                for (int i = 0; i < CommandName.Length; i++)
                {
                    if (string.Compare(CmdStr, CommandName[i]) == 0)
                    {
                        index = i;
                        break;
                    }
                }
                if (index < 0)
                {
                    index = CommandName.Length - 1;
                }
            }
            return index;
        }

        /// <summary>
        /// Converts a code pair to its mnemonic through IndexCatchFromCode; a negative index gives
        /// an empty string instead of a table lookup.
        /// </summary>
        public string CommandCatchFormCode(ushort code, ushort nextcode)
        {
            String CmdStr;

            int index = IndexCatchFromCode(code, nextcode);
            if (index >= 0)
            {
                CmdStr = CommandName[index];
            }
            else
            {
                CmdStr = string.Empty;
            }

            return CmdStr;
        }

        /// <summary>
        /// The operand count is the low nibble of CommandWide minus one: END (0x01) gives 0 and MOV
        /// (0x03) gives 2. An index outside the table also gives 0, so the result alone cannot tell
        /// a bad index from an instruction with no operands.
        /// </summary>
        public int getParameterNumberformIndex(int index)
        {
            if (index >= 0 && index < CommandWide.Length)
            {
                return (int)(CommandWide[index] & 0x0F) - 1;
            }

            return 0;
        }

        /// <summary>
        /// True only when the high nibble of CommandWide is exactly 1, as in DMOV (0x13); 16-bit
        /// entries such as MOV (0x03) and any out-of-range index give false.
        /// </summary>
        public bool is32BitInstruction(int index)
        {
            if (index >= 0 && index < CommandWide.Length)
            {
                if ((CommandWide[index] & 0xF0) == 0x10)
                    return true;
                else
                    return false;
            }

            return false;
        }
    }
}
