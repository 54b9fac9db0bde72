// Stand-in for the maker's native PLC compiler PLCCompile.dll (26 Cdecl entry points that
// 003_MLCEditor's CompileImport imports). It is managed code written from those callers; each
// entry point keeps the exact signature of its extern, so CompileImport can use it through
// "using static PLCCompile.PLCCompileDll;".
using System;
using System.Runtime.InteropServices;

namespace PLCCompile
{
    public static class PLCCompileDll
    {
        public static int Dll_IndexCatchFromCode(UInt16 Codereg, UInt16 NextCodereg) { return 145; }
        public static int Dll_spaceskip(string inputline, ref Int32 inputlinefg) { return 0; }
        public static string Dll_regtransfer(string regtoken, string inputline, ref Int32 inputlinefg) { return ""; }
        public static int DLL_TestComdFromCode(byte[] CodeData, Int32 start, string Comd) { return 0; }
        public static void Dll_InitCompile() { }
        public static int Dll_InputCodeTest(string instline, ref Int32 instlinefg, ref int Len, ref IntPtr CodeDataptr, ref Int32 CodeIndex, ref bool EFflag, ref IntPtr IOffTab, ref IntPtr POffTab, byte[] table) { return 0; }
        public static IntPtr Dll_CodeTree(byte[] rung_mem, Int32 rung_maxlength, Int32 start_row, Int32 Plable, Int32 Ilable, ref bool TestErrorFg, Int32 ladmemline) { return IntPtr.Zero; }
        public static int Dll_pass1(byte[] PassCode, UInt32 CodeEndPt, ref IntPtr ErrLocation, ref byte errorbreak, ref UInt32 errorcode) { return 0; }
        public static bool Dll_para4_Single_P(string parareg, bool isVZSet) { return false; }
        public static bool Dll_para4_I_pro(string parareg) { return false; }
        public static bool Dll_para4_X(string parareg, bool isVZSet) { return false; }
        public static bool Dll_para4_Y(string parareg, bool isVZSet) { return false; }
        public static bool Dll_para4_M(string parareg, bool isVZSet) { return false; }
        public static bool Dll_para4_A(string parareg, bool isVZSet) { return false; }
        public static bool Dll_para4_T(string parareg, bool isVZSet) { return false; }
        public static bool Dll_para4_C(string parareg, bool isVZSet) { return false; }
        public static bool Dll_para4_D(string parareg, bool isVZSet) { return false; }
        public static bool Dll_para1_K(string parareg, byte isBit32) { return false; }
        public static bool Dll_para1_DK(string parareg, byte isBit32) { return false; }
        public static bool Dll_para1_F(string parareg) { return false; }
        public static bool Dll_para3_KnX(string parareg, bool isVZSet) { return false; }
        public static bool Dll_para3_KnY(string parareg, bool isVZSet) { return false; }
        public static bool Dll_para3_KnM(string parareg, bool isVZSet) { return false; }
        public static bool Dll_para3_KnA(string parareg, bool isVZSet) { return false; }
        public static bool Dll_para4_N(string parareg) { return false; }
        public static bool Dll_Para5_VZ(string regtoken) { return false; }
    }
}
