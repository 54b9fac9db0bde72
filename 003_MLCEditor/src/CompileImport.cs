/*
 * Wraps a native PLC compile library, imported through `using static PLCCompile.PLCCompileDll`,
 * and adds a few managed string helpers. Most methods pass their arguments straight to the
 * matching `Dll_` function and return its result. Creating an instance calls `InitCompile`, so the
 * native side is set up before any checking or compiling call. `CodeTree` walks a linked list
 * built on the native side and copies each node into managed memory. `pass1` passes a two-element
 * error-location array through an unmanaged buffer and copies the values back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static PLCCompile.PLCCompileDll;

namespace MLCEditor
{
    [Serializable]
    class CompileImport
    {


        public byte[] Plccode = new byte[2];


        public CompileImport()
        {
            // Every new instance triggers the native initialization, so constructing the class is
            // enough to prepare the library for use.
            InitCompile();
        }

        /// <summary>
        /// Collects characters from `Start` up to the first `'\0'` or the end of the array, so
        /// `{'L','D','\0','X'}` with `Start` 0 gives "LD". A `Start` at or past the end gives "".
        /// </summary>
        public string CArray2String(char[] reg, int Start)
        {
            int posi;

            string regstring = "";

            for (posi = Start; posi < reg.Length; posi++)
            {
                if (reg[posi] == 0)
                    break;
                else
                    regstring = regstring + reg[posi].ToString();
            }
            return regstring;
        }
        /// <summary>
        /// The upper-cased text is copied back into the caller's own array rather than returned as
        /// a new one.
        /// </summary>
        public void ToUpper(ref char[] regtoken)
        {
            string regS = new string(regtoken);
            regS = regS.ToUpper();

            Array.Copy(regS.ToCharArray(), regtoken, regS.Length);
        }

        /// <summary>
        /// Upper-cases the text, splits it on spaces and tabs, and drops empty pieces, so "ld
        /// x0\t" gives ["LD","X0"] and a blank line gives an empty array.
        /// </summary>
        public string[] StringSplit(string source)
        {
            ArrayList list = new ArrayList();
            source = source.ToUpper();
            foreach (string s in source.Split(new char[] { ' ', '\t' }))
            {
                if (s.Trim() != "")
                    list.Add(s);
            }
            return list.ToArray(typeof(string)) as string[];
        }



        /// <summary>
        /// Each `para` wrapper forwards the operand text, and the `VZfg` flag where one is taken,
        /// unchanged to the same-named native check and returns its verdict.
        /// </summary>
        public bool para4_Single_P(string str, bool VZfg)
        {
            return(Dll_para4_Single_P(str, VZfg));
        }

        public bool para4_I_pro(string str)
        {
            return(Dll_para4_I_pro(str));
        }

        public bool para4_X(string str, bool VZfg)
        {
            return(Dll_para4_X(str,VZfg));
        }

        public bool para4_Y(string str, bool VZfg)
        {
            return (Dll_para4_Y(str, VZfg));
        }

        public bool para4_A(string str, bool VZfg)
        {
            return(Dll_para4_A(str, VZfg));
        }

        public bool para4_M(string str, bool VZfg)
        {
            return (Dll_para4_M(str, VZfg));
        }

        public bool para4_T(string str, bool VZfg)
        {
            return (Dll_para4_T(str, VZfg));
        }

        public bool para4_C(string str, bool VZfg)
        {
            return (Dll_para4_C(str, VZfg));
        }

        public bool para4_D(string str, bool VZfg)
        {
            return (Dll_para4_D(str, VZfg));
        }

        public bool para4_N(string str)
        {
            return (Dll_para4_N(str));
        }

        /// <summary>
        /// `bits32` is passed through as a byte; what its values mean is decided by the native
        /// function.
        /// </summary>
        public bool para1_K(string str,byte bits32)
        {
            return (Dll_para1_K(str,bits32));
        }

        public bool para1_DK(string str,byte bits32)
        {
            return (Dll_para1_DK(str,bits32));
        }

        public bool para1_F(string str)
        {
            return (Dll_para1_F(str));
        }

        public bool para3_KnX(string str, bool VZfg)
        {
            return (Dll_para3_KnX(str, VZfg));
        }

        public bool para3_KnY(string str, bool VZfg)
        {
            return (Dll_para3_KnY(str, VZfg));
        }

        public bool para3_KnM(string str, bool VZfg)
        {
            return (Dll_para3_KnM(str, VZfg));
        }

        public bool para3_KnA(string str, bool VZfg)
        {
            return (Dll_para3_KnA(str, VZfg));
        }

        public bool Para5_VZ(string str)
        {
            return(Dll_Para5_VZ(str));
        }

        public int IndexCatchFromCode(UInt16 Codereg,UInt16 NextCodereg)
        {
            return (Dll_IndexCatchFromCode(Codereg, NextCodereg));
        }

        /// <summary>
        /// The native call returns an integer; zero becomes false and any other value becomes true.
        /// </summary>
        public bool TestComdFromCode(byte[] CodeData,Int32 start,string Comd)
        {
            if(DLL_TestComdFromCode(CodeData, start, Comd) == 0)
                return false;
            else 
                return true;
        }

        public void InitCompile()
        {
            Dll_InitCompile();
        }

        /// <summary>
        /// Returns the nodes in native list order, or a partial or empty list if marshaling throws;
        /// `TestErrorFg` is written by the native call.
        /// </summary>
        public List<pILInf> CodeTree(byte[] rung_mem, int rung_maxlength, int start_row, int Plable, int Ilable, ref bool TestErrorFg, int ladmemline)
        {
            List<pILInf> list = new List<pILInf>();

            try
            { 
                //返回值
                IntPtr iPtr = Dll_CodeTree(rung_mem, rung_maxlength, start_row, Plable, Ilable, ref TestErrorFg, ladmemline);
                IntPtr ip = iPtr;
                pILInf pinf;

                while (ip != IntPtr.Zero)
                {
                    pinf = new pILInf();
                    // Each list cell holds a `node` pointer to the `pILInf` data and a `next`
                    // pointer; only the data is copied into the result.
                    CTRetStruct CTR_s = (CTRetStruct)Marshal.PtrToStructure(ip, typeof(CTRetStruct));

                    //从指针转换到结构体
                    pinf = (pILInf)Marshal.PtrToStructure(CTR_s.node, typeof(pILInf));
                    list.Add(pinf);

                    // The walk stops when a cell's `next` is zero.
                    ip = CTR_s.next;
                }
                if (iPtr != IntPtr.Zero)
                    Marshal.DestroyStructure(iPtr, typeof(CTRetStruct));
            }
            catch (Exception e)
            {
                // Errors are shown to the user rather than rethrown, so callers receive whatever
                // nodes were collected before the failure.
                MessageBox.Show(e.Message);
            }

            return list;
        }

        public int InputCodeTest(string inputline, ref Int32 inputlinefg, ref int codelen, ref IntPtr ptrCode, ref int cmdindex, ref bool vzfg, ref IntPtr ptrI, ref IntPtr ptrP, byte[] VrtTable)
        {
            // Results come back only through the ref parameters and the integer return value.
            return (Dll_InputCodeTest(inputline, ref inputlinefg, ref codelen, ref ptrCode, ref cmdindex, ref vzfg, ref ptrI, ref ptrP, VrtTable));
        }

        public int pass1(byte[] PassCode, UInt32 CodeEndPt, ref int[] ErrLocation, ref byte ErrorBreak, ref UInt32 ErrorCode)
        {
            // The buffer holds exactly two ints, so `ErrLocation` must have at least two elements.
            // The native call may replace `ip`, and the two values are then read back from
            // whatever pointer it returns.
            IntPtr ip = Marshal.AllocHGlobal(Marshal.SizeOf(ErrLocation[0]) * 2);

            Marshal.Copy(ErrLocation, 0, ip, 2);

            int rval = Dll_pass1(PassCode, CodeEndPt,ref ip,ref ErrorBreak, ref ErrorCode);

            Marshal.Copy(ip, ErrLocation, 0, 2);
            ip = IntPtr.Zero;

            return rval;
        }

    }
}
