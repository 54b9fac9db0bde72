// Stand-in for the maker's native PLC compiler PLCCompile.dll (26 Cdecl entry points that
// 003_MLCEditor's CompileImport imports). It is managed code written from those callers: each
// entry point keeps the exact signature of its extern, so CompileImport uses it through
// "using static PLCCompile.PLCCompileDll;". Like the native library it keeps its state in static
// memory (the code offset since Dll_InitCompile, the P/I label offset tables) and hands back
// unmanaged memory, which stays valid until the next call of the same entry point.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PLCCompile
{
    /// <summary>Layout of the caller's pILInf: row, col, ANSI string pointer, length.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ILInfo
    {
        public int row;
        public int col;
        public IntPtr inst_code;
        public int inst_length;
    }

    /// <summary>Layout of the caller's CTRetStruct: the pILInf record and the next node.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CTRet
    {
        public IntPtr node;
        public IntPtr next;
    }

    public static class PLCCompileDll
    {
        private const int LabelPNum = 256, LabelINum = 64;
        private static int[] m_LabelP = new int[LabelPNum];
        private static int[] m_LabelI = new int[LabelINum];
        private static int m_Offset;
        private static IntPtr m_PTab = Marshal.AllocHGlobal(LabelPNum * 4);
        private static IntPtr m_ITab = Marshal.AllocHGlobal(LabelINum * 4);
        private static IntPtr m_Code = Marshal.AllocHGlobal(16);
        private static List<IntPtr> m_Tree = new List<IntPtr>();

        static PLCCompileDll()
        {
            Dll_InitCompile();
        }

        /// <summary>
        /// The command index of a code word; the next word tells the two-word pulse contacts
        /// (LDP..ORF, which share their base codes with LD and the like) apart. Unknown code gives
        /// the index of "ERROR".
        /// </summary>
        public static int Dll_IndexCatchFromCode(UInt16 Codereg, UInt16 NextCodereg)
        {
            return Assembler.IndexOf(Codereg, NextCodereg);
        }

        /// <summary>Skips blanks from inputlinefg on and returns the new position.</summary>
        public static int Dll_spaceskip(string inputline, ref Int32 inputlinefg)
        {
            while (inputline != null && inputlinefg < inputline.Length && (inputline[inputlinefg] == ' ' || inputline[inputlinefg] == '\t'))
                inputlinefg++;
            return inputlinefg;
        }

        /// <summary>Reads the next word of the line in upper case and moves past it.</summary>
        public static string Dll_regtransfer(string regtoken, string inputline, ref Int32 inputlinefg)
        {
            int start = Dll_spaceskip(inputline, ref inputlinefg);
            while (inputline != null && inputlinefg < inputline.Length && inputline[inputlinefg] != ' ' && inputline[inputlinefg] != '\t')
                inputlinefg++;
            return inputline == null || start >= inputline.Length ? "" : inputline.Substring(start, inputlinefg - start).ToUpper();
        }

        /// <summary>1 when the command at start of the code is the one named Comd, else 0.</summary>
        public static int DLL_TestComdFromCode(byte[] CodeData, Int32 start, string Comd)
        {
            if (CodeData == null || start < 0 || start + 2 > CodeData.Length) return 0;
            ushort next = start + 4 <= CodeData.Length ? BitConverter.ToUInt16(CodeData, start + 2) : (ushort)0;
            string name = Assembler.Names[Assembler.IndexOf(BitConverter.ToUInt16(CodeData, start), next)];
            return string.Compare(name, Comd, true) == 0 ? 1 : 0;
        }

        /// <summary>Starts a compile: code offset 0, no label placed.</summary>
        public static void Dll_InitCompile()
        {
            m_Offset = 0;
            for (int i = 0; i < LabelPNum; i++) m_LabelP[i] = -1;
            for (int i = 0; i < LabelINum; i++) m_LabelI[i] = -1;
            Marshal.Copy(m_LabelP, 0, m_PTab, LabelPNum);
            Marshal.Copy(m_LabelI, 0, m_ITab, LabelINum);
        }

        /// <summary>
        /// Assembles one instruction line; 1 when it is valid. The code (Len bytes) and the label
        /// tables (word offsets of the P and I labels assembled since Dll_InitCompile, -1 where
        /// none) are handed back as pointers; CodeIndex is the command, EFflag tells whether an
        /// operand is indexed by V/Z and instlinefg is 0, or 1 when the line was refused. table
        /// holds the values of a VRT/DVRT line.
        /// </summary>
        public static int Dll_InputCodeTest(string instline, ref Int32 instlinefg, ref int Len, ref IntPtr CodeDataptr, ref Int32 CodeIndex, ref bool EFflag, ref IntPtr IOffTab, ref IntPtr POffTab, byte[] table)
        {
            int index;
            bool vz;
            byte[] code = Assembler.Encode(instline, table, out index, out vz);
            CodeIndex = index;
            EFflag = vz;
            Len = code == null ? 0 : code.Length;
            instlinefg = code == null ? 1 : 0;
            if (code != null)
            {
                if (index == 8) m_LabelP[code[0]] = m_Offset / 2;
                if (index == 9) m_LabelI[code[0]] = m_Offset / 2;
                m_Offset += code.Length;
                Marshal.FreeHGlobal(m_Code);
                m_Code = Marshal.AllocHGlobal(Math.Max(code.Length, 16));
                Marshal.Copy(code, 0, m_Code, code.Length);
                Marshal.Copy(m_LabelP, 0, m_PTab, LabelPNum);
                Marshal.Copy(m_LabelI, 0, m_ITab, LabelINum);
            }
            CodeDataptr = m_Code;
            IOffTab = m_ITab;
            POffTab = m_PTab;
            return code == null ? 0 : 1;
        }

        /// <summary>
        /// The instruction lines of one ladder network (ladmemline rows of rung_maxlength bytes,
        /// starting on ladder row start_row, with the P/I label numbers of that row or -1) as a
        /// chain of CTRetStruct nodes, each pointing to a pILInf record. A network that can't be
        /// compiled gives no chain and sets TestErrorFg.
        /// </summary>
        public static IntPtr Dll_CodeTree(byte[] rung_mem, Int32 rung_maxlength, Int32 start_row, Int32 Plable, Int32 Ilable, ref bool TestErrorFg, Int32 ladmemline)
        {
            foreach (IntPtr p in m_Tree) Marshal.FreeHGlobal(p);
            m_Tree.Clear();
            List<ILLine> lines = LadderToIL.Convert(rung_mem, rung_maxlength, ladmemline, start_row, Plable, Ilable);
            TestErrorFg = lines == null;
            IntPtr head = IntPtr.Zero;
            for (int i = lines == null ? -1 : lines.Count - 1; i >= 0; i--)
            {
                ILInfo info = new ILInfo { row = lines[i].Row, col = lines[i].Col, inst_length = lines[i].Length };
                info.inst_code = Marshal.StringToHGlobalAnsi(lines[i].Text);
                IntPtr node = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(ILInfo)));
                Marshal.StructureToPtr(info, node, false);
                IntPtr link = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CTRet)));
                Marshal.StructureToPtr(new CTRet { node = node, next = head }, link, false);
                m_Tree.Add(info.inst_code);
                m_Tree.Add(node);
                m_Tree.Add(link);
                head = link;
            }
            return head;
        }

        /// <summary>
        /// Checks the whole program: every command known (else errorbreak 1), each P and I label
        /// placed once, every CJ/CALL target placed and FOR/NEXT paired (else errorcode). The
        /// word offset and command index of the faulty command are written to ErrLocation.
        /// Returns 1 when the program passes.
        /// </summary>
        public static int Dll_pass1(byte[] PassCode, UInt32 CodeEndPt, ref IntPtr ErrLocation, ref byte errorbreak, ref UInt32 errorcode)
        {
            int end = (int)Math.Min(CodeEndPt, PassCode == null ? 0 : (uint)PassCode.Length), pos = 0, depth = 0, index = 0;
            bool[] placedP = new bool[LabelPNum], placedI = new bool[LabelINum];
            List<int> jumps = new List<int>();
            errorbreak = 0;
            errorcode = 0;
            while (pos < end && errorbreak == 0 && errorcode == 0)
            {
                int len = Assembler.Length(PassCode, pos, end);
                index = len == 0 || pos + len > end ? Assembler.ErrorIndex
                      : Assembler.IndexOf(BitConverter.ToUInt16(PassCode, pos), pos + 4 <= end ? BitConverter.ToUInt16(PassCode, pos + 2) : (ushort)0);
                if (index == Assembler.ErrorIndex)
                    errorbreak = 1;
                else if (index == 8 || index == 9)
                {
                    bool[] placed = index == 8 ? placedP : placedI;
                    int n = PassCode[pos];
                    if (n >= placed.Length || placed[n]) errorcode = index == 8 ? 0xC403u : 0xC404u;
                    else placed[n] = true;
                }
                else if ((index == 24 || index == 25) && PassCode[pos + 2] < 0x80)
                    jumps.Add(pos);
                else if (index == 31 || index == 32)
                {
                    depth += index == 31 ? 1 : -1;
                    if (depth < 0) errorcode = 0xC406;
                }
                if (errorbreak == 0 && errorcode == 0) pos += len;
            }
            if (errorbreak == 0 && errorcode == 0)
            {
                foreach (int j in jumps)
                {
                    if (!placedP[PassCode[j + 3]])
                    {
                        pos = j;
                        index = Assembler.IndexOf(BitConverter.ToUInt16(PassCode, j), 0);
                        errorcode = 0xC405;
                        break;
                    }
                }
                if (errorcode == 0 && depth != 0) errorcode = 0xC406;
            }
            if (ErrLocation != IntPtr.Zero && (errorbreak != 0 || errorcode != 0))
            {
                Marshal.WriteInt32(ErrLocation, 0, pos / 2);
                Marshal.WriteInt32(ErrLocation, 4, index);
            }
            return errorbreak == 0 && errorcode == 0 ? 1 : 0;
        }

        public static bool Dll_para4_Single_P(string parareg, bool isVZSet) { return Devices.Check(parareg, 'P', false, isVZSet, false); }
        public static bool Dll_para4_I_pro(string parareg) { return Devices.Check(parareg, 'I', false, false, false); }
        public static bool Dll_para4_X(string parareg, bool isVZSet) { return Devices.Check(parareg, 'X', false, isVZSet, false); }
        public static bool Dll_para4_Y(string parareg, bool isVZSet) { return Devices.Check(parareg, 'Y', false, isVZSet, false); }
        public static bool Dll_para4_M(string parareg, bool isVZSet) { return Devices.Check(parareg, 'M', false, isVZSet, false); }
        public static bool Dll_para4_A(string parareg, bool isVZSet) { return Devices.Check(parareg, 'A', false, isVZSet, false); }
        public static bool Dll_para4_T(string parareg, bool isVZSet) { return Devices.Check(parareg, 'T', false, isVZSet, false); }
        public static bool Dll_para4_C(string parareg, bool isVZSet) { return Devices.Check(parareg, 'C', false, isVZSet, false); }
        public static bool Dll_para4_D(string parareg, bool isVZSet) { return Devices.Check(parareg, 'D', false, isVZSet, false); }
        /// <summary>K constant; isBit32 nonzero allows the 32-bit range.</summary>
        public static bool Dll_para1_K(string parareg, byte isBit32) { return Devices.Check(parareg, 'K', false, false, isBit32 != 0); }
        public static bool Dll_para1_DK(string parareg, byte isBit32) { return Devices.Check(parareg, 'K', false, false, isBit32 != 0); }
        public static bool Dll_para1_F(string parareg) { return Devices.Check(parareg, 'F', false, false, false); }
        public static bool Dll_para3_KnX(string parareg, bool isVZSet) { return Devices.Check(parareg, 'X', true, isVZSet, false); }
        public static bool Dll_para3_KnY(string parareg, bool isVZSet) { return Devices.Check(parareg, 'Y', true, isVZSet, false); }
        public static bool Dll_para3_KnM(string parareg, bool isVZSet) { return Devices.Check(parareg, 'M', true, isVZSet, false); }
        public static bool Dll_para3_KnA(string parareg, bool isVZSet) { return Devices.Check(parareg, 'A', true, isVZSet, false); }
        public static bool Dll_para4_N(string parareg) { return Devices.Check(parareg, 'N', false, false, false); }
        public static bool Dll_Para5_VZ(string regtoken) { return Devices.Check(regtoken, 'V', false, false, false); }
    }
}
