/*
 * Declares the token layout of the ladder row buffer and the compiler's shared state, and decodes
 * emitted controller code back into ladder rows. A row is linesize bytes in tokens of tokenlen
 * bytes: byte 0 row kind, byte 1 element and corner nibbles, byte 2 link or index and device type,
 * bytes 3-4 a 16-bit number. Read_Code walks MLCCode network by network: getNetworkAreaFormCode
 * finds each byte range and row width, token_translate draws every instruction into a scratch
 * buffer while a stack of block ranges tracks the branch, and the rows land in a fresh
 * LadderDataStruct that replaces LdData only if every network decodes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using System.Windows.Forms;
using System.Drawing;
using CNCNetLib;

namespace MLCEditor
{
    public partial class MLCCompile
    {
        /// <summary>
        /// Byte offsets inside one token; several names share an offset because the byte is read
        /// differently by context. Byte 0 is the row kind, byte 1 holds the element in its high
        /// nibble and the corner in its low nibble, byte 2 holds the link flag or V/Z code high and
        /// the device type low, and bytes 3 and 4 a little-endian 16-bit number.
        /// </summary>
        private const int tokenstate = 0;
        private const int ladstate = 0;
        private const int cornorstate = 1;
        private const int relaystate = 1;
        private const int relayvline = 2;
        private const int relayname = 2;
        private const int relaylownum = 3;
        private const int relayhighnum = 4;

        private const byte ladpass = 1;
        private const byte ladunpass = 0;
        private const byte D_Hex = 0x10;
        private const int SpecTkVZ = 2;
        private const int SpecTkVZ7 = 0;
        private const int SpecTk_K = 1;

        public const int SpecFunTkSt = 0;
        public const int SpecTkDH = 0;
        
        /// <summary>
        /// Values of the high nibble of byte 0 in a row's first token: an ordinary ladder row, a
        /// segment comment row, or a table row written by TBLFillinLadmem; revisecornor and
        /// GetNetworkArea stop at comment and table rows.
        /// </summary>
        public const byte ladderState = 0;
        public const byte ladcmtState = 0x10;
        public const byte ladtblState = 0x20;

        /// <summary>
        /// Values for the high nibble of byte 2. Dcorvline marks a link leaving the cell downward;
        /// the Sptk codes mark an index register on an operand token. SptkV7 and SptkZ7 reuse the
        /// codes of V1 and V3 and are told apart by a low nibble of 1 in VZNum, which makes
        /// FillinLadmem store them in byte 0 instead.
        /// </summary>
        public const byte Dcorvline = 0x10;
        public const byte tokenunvline = 0x00;
        public const byte SptkV0 = 0x20;
        public const byte SptkZ0 = 0x30;
        public const byte SptkV1 = 0x40;
        public const byte SptkZ1 = 0x50;
        public const byte SptkV2 = 0x60;
        public const byte SptkZ2 = 0x70;
        public const byte SptkV3 = 0x80;
        public const byte SptkZ3 = 0x90;
        public const byte SptkV4 = 0xA0;
        public const byte SptkZ4 = 0xB0;
        public const byte SptkV5 = 0xC0;
        public const byte SptkZ5 = 0xD0;
        public const byte SptkV6 = 0xE0;
        public const byte SptkZ6 = 0xF0;
        public const byte SptkV7 = 0x40;
        public const byte SptkZ7 = 0x80;

        /// <summary>
        /// Kn count values that FillinLadmem writes into the low nibble of an operand token's
        /// relaystate byte; K0 and K8 also serve as type codes in AppCmdCodetoElementTokenState.
        /// </summary>
        public const byte SptokenK0 = 0x00;
        public const byte SptokenK1 = 0x01;
        public const byte SptokenK2 = 0x02;
        public const byte SptokenK3 = 0x03;
        public const byte SptokenK4 = 0x04;
        public const byte SptokenK5 = 0x05;
        public const byte SptokenK6 = 0x06;
        public const byte SptokenK7 = 0x07;
        public const byte SptokenK8 = 0x08;

        /// <summary>
        /// Element codes kept in the high nibble of relaystate; the corner tests in revisecornor
        /// and the line tests in IsSegEmptyRelaySign compare against these after masking with 0xf0.
        /// </summary>
        private const byte OpenRy = 0x10;
        private const byte CloseRy = 0x20;
        private const byte OutRy = 0x30;
        private const byte SpecFun = 0x40;
        private const byte Hline = 0x50;
        private const byte Vline = 0x60;
        private const byte Reline = 0x70;
        private const byte Spectoken = 0x80;
        private const byte Token32bs = 0x90;
        private const byte StateRy = 0xa0;
        private const byte LdtuRy = 0xb0;
        private const byte LdtdRy = 0xc0;
        private const byte InvRy = 0xd0;
        private const byte CmpRy = 0xe0;
        private const byte TBL = 0xF0;
        
        /// <summary>
        /// Corner codes kept in the low nibble of relaystate; revisecornor picks one from which
        /// neighbours carry a line.
        /// </summary>
        private const byte Cornor_vl = 0x01;
        private const byte Cornor_hl = 0x02;
        private const byte Cornor_LU = 0x03;
        private const byte Cornor_UhDv = 0x04;
        private const byte Cornor_RU = 0x05;
        private const byte Cornor_LvRh = 0x06;
        private const byte Cornor_Cros = 0x07;
        private const byte Cornor_LhRv = 0x08;
        private const byte Cornor_LD = 0x09;
        private const byte Cornor_UvDh = 0x0A;
        private const byte Cornor_RD = 0x0B;

        private const byte Relay_c = 0x01;
        private const byte Relay_d = 0x02;
        private const byte Relay_f = 0x03;
        private const byte Relay_k = 0x04;
        private const byte Relay_m = 0x05;
        private const byte Relay_a = 0x06;
        private const byte Relay_t = 0x07;
        private const byte Relay_v = 0x08;
        private const byte Relay_x = 0x09;
        private const byte Relay_y = 0x0A;
        private const byte Relay_z = 0x0B;
        private const byte Relay_p = 0x0C;
        private const byte Relay_n = 0x0D;
        private const byte Relay_i = 0x0e;
        /// <summary>
        /// MAXLDCMDTIME sizes the three block arrays in getNetworkAreaFormCode, and MAXMPSCMDTIME
        /// caps the MPS list in token_translate, which refuses a push once it already holds more
        /// than nine entries.
        /// </summary>
        private const int MAXLDCMDTIME = 9;
        private const int MAXMPSCMDTIME = 9;

        /// <summary>
        /// A row of 50 bytes holds linesize / tokenlen = 10 tokens.
        /// </summary>
        private int LadMaxLine = 10000;
        private int tokenlen = 5;
        private int linesize = 50;

        private Ladder LDB;
        private LadderDataStruct LdData;
        private Instruction INST;
        private CompileImport Import;
        private MLCCommandCollection CmdInfo;
        /// <summary>
        /// Row numbers while compiling, byte offsets into MLCCode while Read_Code decodes.
        /// </summary>
        private int netStart; 
        private int netEnd;
        private uint LadderLineEnd;
        /// <summary>
        /// Compiled code, grown instruction by instruction by Convert_To_Code; null until the first
        /// instruction is appended.
        /// </summary>
        private Byte[] MLCCode;
        private int[] Label_P_Offset;
        private int[] Label_I_Offset;
        public Byte ErrorBreak; 
        public UInt32 ErrorCode; 
        private Point ErrorLocation;
        /// <summary>
        /// Segment comment rows captured during compile with the code offset they precede;
        /// AddSegmentComment removes each one as it is placed back.
        /// </summary>
        private List<SegmentCommentReocrd> SegInfoList;
        
        /// <summary>
        /// The ladder data and command table come from the given Ladder, so rows read and written
        /// through LdData and command codes from CmdInfo are the editor's own.
        /// </summary>
        public MLCCompile(Ladder Ld, Instruction Inst)
        {
            Import = new CompileImport();
            LDB = Ld;
            LdData = LDB.LdData;
            INST = Inst;
            CmdInfo = LDB.CmdInfo;
            SegInfoList = new List<SegmentCommentReocrd>();
            ErrorLocation = new Point();
            Label_P_Offset = new int[256];
            Label_I_Offset = new int[64];
        }
        ~MLCCompile()
        {
            Import = null;
            CmdInfo = null;
        }
        /// <summary>
        /// Runs a query against the application's command database and returns its first table. It
        /// returns null after showing the message if the database cannot be opened or the query
        /// fails, so callers must test for null. The database is built in memory from the SQL
        /// script the program carries (Resources/AppCmdDB.sql).
        /// </summary>
        internal static DataTable GetDataTable(string selectCmd, string paramValue)
        {
            DataSet data = new DataSet();
            SqliteConnectionStringBuilder StrBuilder = new SqliteConnectionStringBuilder();
            // Each call builds a fresh in-memory database by running the embedded script, so
            // nothing persists between lookups and every query runs the whole script first.
            StrBuilder.DataSource = ":memory:";
            data.Clear();
            try
            {
                using (SqliteConnection con = new SqliteConnection(StrBuilder.ConnectionString))
                {
                    con.Open();
                    using (Stream stream = typeof(MLCCompile).Assembly.GetManifestResourceStream("MLCEditor.Resources.AppCmdDB.sql"))
                    using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                    using (SqliteCommand build = new SqliteCommand(reader.ReadToEnd(), con))
                    {
                        build.ExecuteNonQuery();
                    }
                    using (SqliteDataAdapter adapter = new SqliteDataAdapter(selectCmd, con))
                    {
                        // The query text uses a single positional "?" placeholder, bound by
                        // position, so the parameter name is never matched.
                        if (paramValue != null)
                        {
                            adapter.SelectCommand.Parameters.AddWithValue("@p1", paramValue);
                        }
                        adapter.Fill(data);
                    }
                }
                // DataAdapter.Fill names its first result table "Table", which is the one
                // returned.
                return data.Tables["Table"];
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Get the command length from the specified byte array in position start.
        /// </summary>
        /// <param name="Code">The specified byte array.</param>
        /// <param name="start">The current decoded position in Code</param>
        /// <param name="CmdIndex">The index of mpl command </param>
        /// <returns></returns>
        private int GetCommandLenFromCode(byte[] Code, int start, int CmdIndex)
        {
            // Returns the byte length of the instruction at start: the fixed length from
            // CommandLen plus, for VRT and DVRT, the table that follows (2 and 4 bytes per entry).
            // For example a VRT whose count field is 3 has 1 << 3 = 8 entries and adds 16 bytes.
            // An index at or past MaxMplInstructionNum gives 0.
            int length = 0;
            int vrtlen = 0;

            if (CmdIndex >= Convert.ToInt32(TCmdSet.MaxMplInstructionNum))
            {
                return length;
            }
            length = CmdInfo.CommandLen[CmdIndex];

            if (CmdIndex == (int)TCmdSet.VRT || CmdIndex == (int)TCmdSet.DVRT)
            {
                vrtlen = GetVrtTableCountFromCode(Code, start, CmdIndex);
                if (CmdIndex == (int)TCmdSet.VRT)
                {
                    length = length + vrtlen * 2;
                }
                else
                {
                    length = length + vrtlen * 4;
                }
            }
            else if (CmdIndex == (int)TCmdSet.REF && Code[start + 1] == 222)
            {
                length = length - 2;
            }
            return length;
        }

        /// <summary>
        /// Get the size of table count from the specified byte array in position start.
        /// </summary>
        /// <param name="Code">The specified byte array.</param>
        /// <param name="start">The current decoded position in Code</param>
        /// <param name="CmdIndex">The index of mpl command </param>
        /// <returns></returns>
        private int GetVrtTableCountFromCode(byte[] Code, int start, int CmdIndex)
        {
            int count = 0;
            byte[] countbyte = new byte[2];
            if (CmdIndex >= Convert.ToInt32(TCmdSet.MaxMplInstructionNum))
            {
                return count;
            }
            if (CmdIndex == (int)TCmdSet.VRT || CmdIndex == (int)TCmdSet.DVRT)
            {
                // The count field is the 16-bit value at start + 4, stored high byte first;
                // reversing the two bytes before ToInt16 reads it correctly on a little-endian
                // host. The result is 2 to that power, so bytes 0x00 0x04 give 16 entries.
                Array.Copy(Code, start + 4, countbyte, 0, 2);
                Array.Reverse(countbyte, 0, 2);
                count = 1 << BitConverter.ToInt16(countbyte, 0);
            }
            return count;
        }
        /// <summary>
        /// Get the command index of MLCCommand-instance from Code
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="start"></param>
        /// <returns></returns>
        public int GetCommandIndexFromCode(byte[] Code, int start)
        {
            byte[] cmdcode = new byte[4];
            Array.Clear(cmdcode, 0, 4);
            int cmdindex;
            // The first word is always read when two bytes remain; the second word is read only
            // when start + 4 is less than the code length and otherwise stays zero. With fewer
            // than two bytes left, the MaxMplInstructionNum sentinel is returned, for which
            // GetCommandLenFromCode gives a length of 0.
            if (start + 2 <= Code.Length)
            {
                Array.Copy(Code, start, cmdcode, 0, 2);
                if (start + 4 < Code.Length)
                {
                    Array.Copy(Code, start + 2, cmdcode, 2, 2);
                }
                cmdindex = CmdInfo.IndexCatchFromCode(BitConverter.ToUInt16(cmdcode, 0),
                                                                                BitConverter.ToUInt16(cmdcode, 2));
            }
            else
            {
                cmdindex = (int)TCmdSet.MaxMplInstructionNum;
            }
            return cmdindex;
        }

        /// <summary>
        /// Get the cmdtoken length for MLCCommand-instance from Ladder in specified CmdIndex
        /// </summary>
        /// <param name="CmdIndex"></param>
        /// <returns></returns>
        private int GetCommandTokenLenFormIndex(int CmdIndex)
        {
            // The local tokenlen is a token count and hides the field of the same name. Indices
            // 0-6, 78-83 and 134-140 always take one token; others take the low nibble of
            // CommandWide, and with bit 0x10 set the count becomes 2n - 1 because each operand
            // after the first needs a second token for its upper 16 bits. For example a width of
            // 0x13 gives 5 tokens.
            int tokenlen;
            if ((CmdIndex >= 0 && CmdIndex <= 6) || (CmdIndex >= 78 && CmdIndex <= 83) ||
                (CmdIndex >= 134 && CmdIndex <= 140))
            {
                tokenlen = 1;
            }
            else
            {
                tokenlen = CmdInfo.CommandWide[CmdIndex] & 0x0f;
            }
            if ((CmdInfo.CommandWide[CmdIndex] & 0x10) == 0x10)
            {
                tokenlen = (tokenlen * 2) - 1;
            }
            return tokenlen;
        }
        /// <summary>
        /// Get the Relay's locate of token-element
        /// </summary>
        /// <param name="CmdIndex"></param>
        /// <returns></returns>
        private byte GetRelaySignFormIndex(int CmdIndex)
        {
            // Maps an instruction to the element code drawn in its first token: contacts, outputs,
            // edge contacts and INV get their own codes, the comparison range LDe..DORge gets
            // CmpRy, labels, block merges, MPS-family and NOP get 0 (nothing drawn), and every
            // other instruction is a function block.
            switch ((TCmdSet)CmdIndex)
            {
                case TCmdSet.BLD:
                case TCmdSet.BAND:
                case TCmdSet.BOR:
                case TCmdSet.BLD_A:
                case TCmdSet.BAND_A:
                case TCmdSet.BOR_A:
                    return OpenRy;
                case TCmdSet.BLDI:
                case TCmdSet.BANI:
                case TCmdSet.BORI:
                case TCmdSet.BLDI_A:
                case TCmdSet.BANI_A:
                case TCmdSet.BORI_A:
                    return CloseRy;
                case TCmdSet.BOUT:
                case TCmdSet.BOUT_A:
                    return OutRy;
                case TCmdSet.LDP:
                case TCmdSet.ANDP:
                case TCmdSet.ORP:
                    return LdtuRy;
                case TCmdSet.LDF:
                case TCmdSet.ANDF:
                case TCmdSet.ORF:
                    return LdtdRy;
                case TCmdSet.INV:
                    return InvRy;
                default:
                    if (CmdIndex >= Convert.ToInt32(TCmdSet.LDe) && CmdIndex <= Convert.ToInt32(TCmdSet.DORge))
                    {
                        return CmpRy;
                    }
                    break;
            }
            if (CmdIndex == (int)TCmdSet.LBLP || CmdIndex == (int)TCmdSet.LBLI || CmdIndex == (int)TCmdSet.ANB ||
                CmdIndex == (int)TCmdSet.ORB || CmdIndex == (int)TCmdSet.BMPS || CmdIndex == (int)TCmdSet.BMRD ||
                CmdIndex == (int)TCmdSet.BMPP || CmdIndex == (int)TCmdSet.NOP)
            {
                return 0;
            }
            else
            {
                return SpecFun;
            }
        }
        /// <summary>
        /// Get the compare's locate of token-element
        /// </summary>
        /// <param name="CmdIndex"></param>
        /// <returns></returns>
        private short GetCompareRyIndexFormIndex(int CmdIndex)
        {
            // Comparison contacts store this small index in place of a command code: 0 to 11 in
            // pairs for the six relations, the even value for the 16-bit form and the odd one for
            // the D form; -1 for anything else.
            switch ((TCmdSet)CmdIndex)
            {
                case TCmdSet.LDe:
                case TCmdSet.ANDe:
                case TCmdSet.ORe:
                    return (short)0;
                case TCmdSet.DLDe:
                case TCmdSet.DANDe:
                case TCmdSet.DORe:
                    return (short)1;
                case TCmdSet.LDg:
                case TCmdSet.ANDg:
                case TCmdSet.ORg:
                    return (short)2;
                case TCmdSet.DLDg:
                case TCmdSet.DANDg:
                case TCmdSet.DORg:
                    return (short)3;
                case TCmdSet.LDl:
                case TCmdSet.ANDl:
                case TCmdSet.ORl:
                    return (short)4;
                case TCmdSet.DLDl:
                case TCmdSet.DANDl:
                case TCmdSet.DORl:
                    return (short)5;
                case TCmdSet.LDn:
                case TCmdSet.ANDn:
                case TCmdSet.ORn:
                    return (short)6;
                case TCmdSet.DLDn:
                case TCmdSet.DANDn:
                case TCmdSet.DORn:
                    return (short)7;
                case TCmdSet.LDle:
                case TCmdSet.ANDle:
                case TCmdSet.ORle:
                    return (short)8;
                case TCmdSet.DLDle:
                case TCmdSet.DANDle:
                case TCmdSet.DORle:
                    return (short)9;
                case TCmdSet.LDge:
                case TCmdSet.ANDge:
                case TCmdSet.ORge:
                    return (short)10;
                case TCmdSet.DLDge:
                case TCmdSet.DANDge:
                case TCmdSet.DORge:
                    return (short)11;
                default:
                    return (short)-1;
            }
        }

        /// <summary>
        /// Initionlize all temporary data which relative with ladder compiling
        /// </summary>
        private void InstCompileInit()
        {
            // Read_Code resets these again itself; here they go back to zero before being used as
            // byte offsets into the code.
            netStart = 0;
            netEnd = 0;
        }

        /// <summary>
        /// Transform MLCCommand from MLCCommand-Instance.Code to editorload.Ladder
        /// </summary>
        public void Code_to_Ladder()
        {
            InstCompileInit();            
            // Read_Code returns true on failure, in which case LdData is left untouched and only
            // this message appears.
            if (Read_Code())
            {
                MessageBox.Show("Code to Ladder Error !!");
            }
        }
        /// <summary>
        /// If the the end of MLCCode was not command 19, add command 19 to it
        /// </summary>
        private void EndCmdAdd()
        {
            // The last two bytes are read as a little-endian word and compared with the END code;
            // when they differ two bytes are added holding END. Code shorter than two bytes is
            // left unchanged, so a 10-byte program not ending in END becomes 12 bytes.
            if (MLCCode != null && MLCCode.Length >= 2)
            {
                byte[] cmdbt = new byte[2];
                Array.Copy(MLCCode, MLCCode.Length - 2, cmdbt, 0, 2);
                if (BitConverter.ToUInt16(cmdbt, 0) != CmdInfo.CommandCodes[(int)TCmdSet.END])
                {
                    Array.Resize<byte>(ref  MLCCode, MLCCode.Length + 2);
                    cmdbt = BitConverter.GetBytes(CmdInfo.CommandCodes[(int)TCmdSet.END]);
                    Array.Copy(cmdbt, 0, MLCCode, MLCCode.Length - 2, 2);
                }
            }
        }
        /// <summary>
        /// Read decoded Code to editorLadder
        /// </summary>
        /// <returns></returns>
        private bool Read_Code()
        {
            int linelength = 0;
            Boolean GetErr = false;
            Boolean isLabel = false;
            int codestart = 0;
            int CmdIndex;

            // All rows are built in this separate structure; LdData is replaced only after every
            // network decodes, so a failure leaves the editor's rows as they were.
            LadderDataStruct CompileData = new LadderDataStruct();
            List<LadBlockRange> listNetRange = new List<LadBlockRange>();
            List<LadBlockRange> listSegCommRng = new List<LadBlockRange>();
            List<int[]> listMPS = new List<int[]>();      //MPS type:start locate(byte),start locate(bit)
            byte[] LadNetMem = new byte[linesize];         //copy networkarea of ladderdata by line length

            CompileData.Init();
            netStart = netEnd = 0;
            // When no compile has produced code, the stored program in INST.InsData is decoded
            // instead; its whole array is copied, but only the first MainData.MLCCodeSize bytes
            // are walked by the loop below.
            if (MLCCode == null)
            {
                MLCCode = new byte[INST.InsData.MLCCode.Length];
                Array.Copy(INST.InsData.MLCCode, MLCCode, MLCCode.Length);
            }
            while (netStart < MainData.MLCCodeSize && !GetErr)
            {
                // ladderrange moves netStart past NOP words and sets netEnd to the offset just
                // after the network and linelength to its row width; segment comments recorded at
                // or before netStart are then placed ahead of the network's rows.
                GetErr = ladderrange(ref netStart, ref netEnd, ref linelength);
                AddSegmentComment(netStart, ref listSegCommRng, ref CompileData);    //Segmenty comment 
                listNetRange.Clear();
                isLabel = false;
                if (!GetErr)
                {
                    codestart = netStart;
                    // The scratch buffer gets one row per two code bytes of the network. For
                    // example a 12-byte network at width 50 gets 6 rows, 300 bytes.
                    Array.Resize<byte>(ref LadNetMem, ((netEnd - netStart) / 2) * linelength);
                    Array.Clear(LadNetMem, 0, LadNetMem.Length);
                    while (netEnd > 0 && (codestart < netEnd && !GetErr))
                    {
                        CmdIndex = GetCommandIndexFromCode(MLCCode, codestart);
                        if (CmdIndex == (int)TCmdSet.LBLP || CmdIndex == (int)TCmdSet.LBLI)
                        {
                            // A label draws nothing; it records the row after the last placed
                            // block as the label's row, using the code's first byte as the label
                            // number, and fails on a duplicate.
                            isLabel = true;
                            GetErr = SetCompileLabelLine(CmdIndex, MLCCode[codestart], listSegCommRng, ref CompileData);
                        }
                        else if (CmdIndex == (int)TCmdSet.VRT || CmdIndex == (int)TCmdSet.DVRT)
                        {
                            if (!(GetErr = token_translate(codestart, linelength, CmdIndex, 
                                ref listNetRange, ref listMPS, ref LadNetMem)))
                            {
                                int LadStartX;
                                if (listSegCommRng.Count > 0)
                                {
                                    // The table's editor row is the row after the last placed
                                    // block plus the network's first scratch row; when nothing is
                                    // placed yet only the scratch row is used.
                                    LadStartX = listSegCommRng[0].DL_x + 1 + listNetRange[0].UR_x;
                                }
                                else
                                {
                                    LadStartX = listNetRange[0].UR_x;
                                }
                                ReviseVRTTable(codestart, LadStartX, CmdIndex);
                            }
                        }
                        else
                        {
                            GetErr = token_translate(codestart, linelength, CmdIndex, ref listNetRange,
                                                                     ref listMPS, ref LadNetMem);
                        }
                        // Advancing by the decoded length moves past any VRT table too; a length
                        // of 0 would leave codestart where it is.
                        codestart = codestart + GetCommandLenFromCode(MLCCode, codestart, CmdIndex);
                    }
                    if (!GetErr)
                    {
                        if (!isLabel)
                        {
                            // The network's rows are trimmed and placed after the previous block,
                            // then its rows from UR_x to DL_x are copied into the output at the
                            // first row of the block just added.
                            OrganizeNetwork(linelength, ref listNetRange, ref LadNetMem);
                            AddBlocktoNetworkRange(ref listSegCommRng, listNetRange[0]);
                            Array.Copy(LadNetMem, listNetRange[0].UR_x * linesize, CompileData.LdMem,
                                       (listSegCommRng[0].UR_x) * linesize, (listNetRange[0].DL_x - listNetRange[0].UR_x + 1) * linesize);
                        }
                        // netEnd is the byte offset after the network, so the next pass starts
                        // there; a label network only records its row.
                        netStart = netEnd;
                    }
                }
            }
            if (!GetErr)
            {
                // LdData is reset and then given the rebuilt rows and both label tables in one
                // step, after the loop has succeeded.
                LdData.Init();
                Array.Copy(CompileData.LdMem, LdData.LdMem, CompileData.LdMem.Length);
                Array.Copy(CompileData.Ladder_LABEL_P, LdData.Ladder_LABEL_P, LdData.Ladder_LABEL_P.Length);
                Array.Copy(CompileData.Ladder_LABEL_I, LdData.Ladder_LABEL_I, LdData.Ladder_LABEL_I.Length);
            }
            listNetRange.Clear();
            listNetRange = null;
            listSegCommRng.Clear();
            listSegCommRng = null;
            return GetErr;
        }

        /// <summary>
        /// Set parameter start and end to include all commands of a network
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private bool ladderrange(ref int start, ref int end, ref int linelength)
        {
            byte[] cmdcode = new byte[2];
            //step 1 skip command 16(NOP)
            while (start + 2 <= MLCCode.Length)
            {
                // NOP words between networks are skipped two bytes at a time, so start points at
                // the first real instruction or at the end of the code.
                Array.Copy(MLCCode, start, cmdcode, 0, 2);
                if (BitConverter.ToUInt16(cmdcode, 0) != CmdInfo.CommandCodes[(int)TCmdSet.NOP])
                {
                    break;
                }
                start = start + 2;
            }
            return getNetworkAreaFormCode(start, ref end, ref linelength);
        }
        /// <summary>
        /// To arrange the commands from input for all ladder-input details
        /// </summary>
        /// <param name="start">The decode start point of input</param>
        /// <param name="linelength">The linelength in LadNetMem of networking</param>
        /// <param name="CmdIndex">The index of MLCCommand-instance of CmdInfo</param>
        /// <param name="listBlockRange">Using in LadderCompile or calibration to edit range. Insert the ending location of line for level up/down applying</param>
        /// <param name="listMPS">Using in JMP MPP or MPS's location collect</param>
        /// <param name="LadNetMem">the networking's ladderinf element</param>
        /// <returns></returns>
        private bool token_translate(int start, int linelength, int CmdIndex ,
                                                  ref List<LadBlockRange> listBlockRange,
                                                  ref List<int[]> listMPS, ref byte[] LadNetMem)
        {
            // Decodes the instruction at start and draws it into LadNetMem, whose rows are
            // linelength bytes. listBlockRange is a stack with the newest block at index 0:
            // LD-type instructions push a block, AND and output draw at its cursor (Cur_x row,
            // Cur_y byte column), OR draws on a new row under it, and ANB and ORB merge the top
            // two. Returns true when a needed block or MPS entry is missing.
            ElementState cmdElemt = new ElementState();
            int[] MPS;
            LadBlockRange br;
            bool GetErr = false;
            switch ((TCmdSet)CmdIndex)
            {
                case TCmdSet.BLD: case TCmdSet.BLDI: case TCmdSet.LDP:
                case TCmdSet.LDF: case TCmdSet.BLD_A : case TCmdSet.BLDI_A:			   /* LD */
                    // An LD starts a block on the row below the current top block and advances
                    // that block's cursor and right edge by one token.
                    br = newLadBlock(ref listBlockRange);
                    BasicCmdCodetoElementState(MLCCode, start, CmdIndex, ref cmdElemt);
                    FillinLadmem(br.Cur_x, br.Cur_y, linelength, CmdIndex, cmdElemt, ref LadNetMem);
                    br.Cur_y = br.Cur_y + tokenlen;
                    br.UR_y = br.UR_y + tokenlen;
                    break;
                case TCmdSet.BAND: case TCmdSet.BANI: case TCmdSet.INV: 
                case TCmdSet.ANDP: case TCmdSet.ANDF: case TCmdSet.BAND_A: case TCmdSet.BANI_A:	   /* AND */
                    if (listBlockRange.Count <= 0)
                    {
                        GetErr = true;
                        break;
                    }
                    br = listBlockRange[0];

                    BasicCmdCodetoElementState(MLCCode, start, CmdIndex, ref cmdElemt);
                    // ReviseMultiOut runs first: when the rest of the cursor row already holds an
                    // element, the cursor drops one row and a vertical link is drawn, so the
                    // contact goes on a branch instead of over existing cells.
                    ReviseMultiOut(ref br, linelength, ref LadNetMem);
                    FillinLadmem(br.Cur_x, br.Cur_y, linelength, CmdIndex, cmdElemt, ref LadNetMem);
                    br.Cur_y = br.Cur_y + tokenlen;
                    br.UR_y = br.UR_y + tokenlen;
                    break;
                case TCmdSet.BOR: case TCmdSet.BORI: case TCmdSet.ORP: case TCmdSet.ORF: case TCmdSet.BOR_A: case TCmdSet.BORI_A:			   /* OR */
                    if (listBlockRange.Count <= 0)
                    {
                        GetErr = true;
                        break;
                    }
                    br = listBlockRange[0];
                    // An OR adds a row under the block: the contact goes at the block's left
                    // column DL_y, Hline fills up to the right edge UR_y, and AddORVline joins the
                    // rows at both columns. For example with DL_y 0, UR_y 15 and a one-token
                    // contact, Hline fills columns 5 and 10.
                    br.DL_x = br.DL_x + 1;
                    BasicCmdCodetoElementState(MLCCode, start, CmdIndex, ref cmdElemt);
                    FillinLadmem(br.DL_x, br.DL_y, linelength, CmdIndex, cmdElemt, ref LadNetMem);
                    HlineFillin(br.DL_x, br.DL_y + cmdElemt.TokenNum * tokenlen, linelength, br.UR_y - (br.DL_y + cmdElemt.TokenNum * tokenlen), ref LadNetMem);
                    AddORVline(listBlockRange, linelength, CmdIndex, ref LadNetMem);
                    break;
                case TCmdSet.BOUT: case TCmdSet.BSET: case TCmdSet.MC: case TCmdSet.RST:
                case TCmdSet.PLS: case TCmdSet.PLF: case TCmdSet.BOUT_A: case TCmdSet.BSET_A: 
                case TCmdSet.RST_A: case TCmdSet.PLS_A: case TCmdSet.PLF_A: /* OUT */
                    if (listBlockRange.Count <= 0)
                    {
                        GetErr = true;
                        break;
                    }
                    br = listBlockRange[0];
                    // Outputs do not move the cursor; FillinLadmem right-aligns them and fills the
                    // gap with Hline, so several outputs from one block stack downward through
                    // ReviseMultiOut.
                    BasicCmdCodetoElementState(MLCCode, start, CmdIndex, ref cmdElemt);
                    ReviseMultiOut(ref br, linelength, ref LadNetMem);
                    FillinLadmem(br.Cur_x, br.Cur_y, linelength, CmdIndex, cmdElemt, ref LadNetMem);
                    break;
                case TCmdSet.MCR: /* MCR */
                    // MCR starts a new block but does not advance its cursor.
                    br = newLadBlock(ref listBlockRange);
                    BasicCmdCodetoElementState(MLCCode, start, CmdIndex, ref cmdElemt);
                    FillinLadmem(br.Cur_x, br.Cur_y, linelength, CmdIndex, cmdElemt, ref LadNetMem);
                    break;
                case TCmdSet.LDe: case TCmdSet.DLDe: case TCmdSet.LDg: case TCmdSet.DLDg: case TCmdSet.LDl:
                case TCmdSet.DLDl: case TCmdSet.LDn: case TCmdSet.DLDn: case TCmdSet.LDle:
                case TCmdSet.DLDle: case TCmdSet.LDge: case TCmdSet.DLDge:  /* Contact-type comparison Start-LD  */
                    // A comparison LD spans TokenNum tokens, so the cursor and right edge advance
                    // by that many tokens rather than one.
                    br = newLadBlock(ref listBlockRange);
                    AppCmdCodetoElementState(MLCCode, start, CmdIndex, ref cmdElemt);
                    FillinLadmem(br.Cur_x, br.Cur_y, linelength, CmdIndex, cmdElemt, ref LadNetMem);
                    br.Cur_y = br.Cur_y + (cmdElemt.TokenNum) * tokenlen;
                    br.UR_y = br.UR_y + (cmdElemt.TokenNum) * tokenlen;
                    break;
                case TCmdSet.ANDe: case TCmdSet.DANDe: case TCmdSet.ANDg: case TCmdSet.DANDg: case TCmdSet.ANDl: case TCmdSet.DANDl:   /* Contact-type comparison  AND */
                case TCmdSet.ANDn: case TCmdSet.DANDn: case TCmdSet.ANDle: case TCmdSet.DANDle: case TCmdSet.ANDge: case TCmdSet.DANDge:
                    if (listBlockRange.Count <= 0)
                    {
                        GetErr = true;
                        break;
                    }
                    br = listBlockRange[0];
                    AppCmdCodetoElementState(MLCCode, start, CmdIndex, ref cmdElemt);
                    ReviseMultiOut(ref br, linelength, ref LadNetMem);
                    FillinLadmem(br.Cur_x, br.Cur_y, linelength, CmdIndex, cmdElemt, ref LadNetMem);
                    br.UR_y = br.UR_y + (cmdElemt.TokenNum * tokenlen);
                    br.Cur_y = br.Cur_y + (cmdElemt.TokenNum * tokenlen);
                    break;
                case TCmdSet.ORe: case TCmdSet.DORe: case TCmdSet.ORg: case TCmdSet.DORg: case TCmdSet.ORl: case TCmdSet.DORl:  /* Contact-type comparison  OR */
                case TCmdSet.ORn: case TCmdSet.DORn: case TCmdSet.ORle: case TCmdSet.DORle: case TCmdSet.ORge: case TCmdSet.DORge:
                    if (listBlockRange.Count <= 0)
                    {
                        GetErr = true;
                        break;
                    }
                    br = listBlockRange[0];
                    // As for a plain OR, plus the block's right edge widens when the comparison is
                    // wider than the block, so the next AND starts past it.
                    br.DL_x = br.DL_x + 1;
                    AppCmdCodetoElementState(MLCCode, start, CmdIndex, ref cmdElemt);
                    FillinLadmem(br.DL_x, br.DL_y, linelength, CmdIndex, cmdElemt, ref LadNetMem);
                    HlineFillin(br.DL_x, br.DL_y + cmdElemt.TokenNum * tokenlen, linelength, br.UR_y - (br.DL_y + cmdElemt.TokenNum * tokenlen), ref LadNetMem);
                    if (br.UR_y < (br.DL_y + cmdElemt.TokenNum * tokenlen))
                    {
                        br.UR_y = br.DL_y + (cmdElemt.TokenNum * tokenlen);
                    }
                    AddORVline(listBlockRange, linelength, CmdIndex, ref LadNetMem);
                    break;
                case TCmdSet.ANB: /* Branch */
                    if (listBlockRange.Count <= 1)
                    {
                        GetErr = true;
                        break;
                    }
                    // ANB needs two blocks; the lower one (index 1) may first move its cursor
                    // down, then the newest block is moved to sit after its cursor and the two
                    // merge.
                    br = listBlockRange[1];
                    //Add multi out-line
                    ReviseMultiOut(ref br, linelength, ref LadNetMem);
                    ANBBlockRange(linelength, ref listBlockRange, ref LadNetMem);
                    break;
                case TCmdSet.ORB: /* Branch */
                    if (listBlockRange.Count <= 1)
                    {
                        GetErr = true;
                        break;
                    }
                    // ORB needs two blocks and joins them in parallel, padding the narrower one to
                    // the wider right edge.
                    ORBBlockRange(linelength, ref listBlockRange, ref LadNetMem);
                    break;
                case TCmdSet.BMPS: /* MPS */
                    if (listBlockRange.Count <= 0 || listMPS.Count > MAXMPSCMDTIME)
                    {
                        GetErr = true;
                        break;
                    }
                    // MPS saves the current cursor row and column; MRD and MPP later draw a
                    // vertical line down from that saved point.
                    br = listBlockRange[0];
                    MPS = new int[2];
                    MPS[0] = br.Cur_x;
                    MPS[1] = br.Cur_y;
                    listMPS.Add(MPS);
                    break;
                case TCmdSet.BMRD: case TCmdSet.BMPP: /* MRD、MPP */
                    if (listBlockRange.Count <= 0 || listMPS.Count <= 0)
                    {
                        GetErr = true;
                        break;
                    }
                    br = listBlockRange[0];
                    // MRD and MPP use the most recent saved point; only MPP removes it.
                    MPS = listMPS[listMPS.Count - 1];
                    AddMPSVline(ref br, MPS, linelength, ref LadNetMem);
                    if (CmdIndex == (int)TCmdSet.BMPP)
                    {
                        listMPS.Remove(MPS);
                    }
                    break;
                case TCmdSet.END:
                case TCmdSet.IRET:
                case TCmdSet.EI:
                case TCmdSet.DI:
                case TCmdSet.FEND:
                case TCmdSet.SRET:
                case TCmdSet.FOR:
                case TCmdSet.NEXT:
                    // These instructions get a block of their own and are drawn on row Cur_x -
                    // UR_x, which is zero for a block set up by newLadBlock over an existing
                    // block.
                    br = newLadBlock(ref listBlockRange);
                    AppCmdCodetoElementState(MLCCode, start, CmdIndex, ref cmdElemt);
                    FillinLadmem(br.Cur_x - br.UR_x, br.Cur_y, linelength, CmdIndex, cmdElemt, ref LadNetMem);
                    break;
                case TCmdSet.VRT://VRT / DVRT
                case TCmdSet.DVRT:
                    br = newLadBlock(ref listBlockRange);
                    AppCmdCodetoElementState(MLCCode, start, CmdIndex, ref cmdElemt);
                    // A table instruction is drawn as several rows, one per table entry, and the
                    // block is stretched to cover token[1].DevNum rows so the next block starts
                    // below it.
                    TBLFillinLadmem(br.UR_x, br.UR_y, linelength, CmdIndex, start, cmdElemt, ref LadNetMem);
                    br.SetData(br.UR_x, br.UR_y, br.DL_x + BitConverter.ToInt32(cmdElemt.token[1].DevNum, 0) - 1, br.DL_y,
                                 br.DL_x + BitConverter.ToInt32(cmdElemt.token[1].DevNum, 0) - 1, br.DL_y);
                    break;
                case TCmdSet.BP:
                    break;
                case TCmdSet.BI:
                    break;
                default:
                    // Any other application instruction is drawn as a function block at the cursor
                    // of the top block, after the same multi-output check as AND; a block is
                    // expected to be on the stack here.
                    br = listBlockRange[0];
                    AppCmdCodetoElementState(MLCCode, start, CmdIndex, ref cmdElemt);
                    ReviseMultiOut(ref br, linelength, ref LadNetMem);
                    FillinLadmem(br.Cur_x, br.Cur_y, linelength, CmdIndex, cmdElemt, ref LadNetMem);
                    break;
            }
            return GetErr;
        }
        /// <summary>
        /// Transform the BasicCodedata to ElementState instance for compile in ladder Memory 
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="start"></param>
        /// <param name="CmdIndex"></param>
        /// <param name="elemt"></param>
        private void BasicCmdCodetoElementState(byte[] Code, int start, int CmdIndex,
                                                                        ref ElementState elemt)
        {
            // Basic instructions carry their device inside the two-byte code: the high-byte
            // difference from the base code selects the device type, and subtracting the base,
            // with its high byte moved to the start of that range, gives the number. For example
            // base 0x1000 and code 0x1225: the difference 2 gives type 7, base becomes 0x1200,
            // number 0x25 = 37.
            byte[] CmdByte = BitConverter.GetBytes(CmdInfo.CommandCodes[CmdIndex]);
            byte[] CodeData = new byte[4];
            
            Array.Clear(CodeData, 0, 4);

            elemt.TokenNum = GetCommandTokenLenFormIndex(CmdIndex);
            elemt.CmdCode = CmdInfo.CommandCodes[CmdIndex];

            // INV has no device; only its element code and command code are set.
            if (CmdIndex == (int)TCmdSet.INV)
            {
                elemt.RelaySign = InvRy;
                elemt.token.Initialize();
            }
            else if (CmdIndex >= 0 && CmdIndex <= 5)
            {
                elemt.RelaySign = OpenRy;

                Array.Copy(Code, start , CodeData, 0, 2);//0:devNum 1:basic index
                byte reftemp = (byte)(CodeData[1] - CmdByte[1]);
                switch (reftemp)
                {
                    case 0: case 1:
                        elemt.token[0].DevType = 10;
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    case 2:
                        elemt.token[0].DevType = 7;
                        CmdByte[1] = (byte)(CmdByte[1] + 2);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    case 3:
                        elemt.token[0].DevType = 1;
                        CmdByte[1] = (byte)(CmdByte[1] + 3);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    case 4: case 5: case 6: case 7: case 8:
                    case 9: case 10: case 11: case 12: case 13:
                    case 14: case 15:
                        elemt.token[0].DevType = 5;
                        CmdByte[1] = (byte)(CmdByte[1] + 4);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    // Codes whose high byte lies one or two below the base (difference 254 or 255
                    // as a byte) take the base lowered by 2 in its high byte.
                    case 254: case 255:
                        elemt.token[0].DevType = 9;
                        CmdByte[1] = (byte)(CmdByte[1] - 2);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                }
            }
            else if (CmdIndex == 6 || CmdIndex == 7)
            {
                if (CmdIndex == 6)
                {
                    elemt.RelaySign = OutRy;
                }
                else
                {
                    elemt.RelaySign = SpecFun;
                }
                Array.Copy(Code, start, CodeData, 0, 2);

                byte reftemp = (byte)(CodeData[1] - CmdByte[1]);
                // Indices 6 and 7 use two ranges: difference 0 or 1 gives type 10, and 2 to 13
                // gives type 5 counted from base + 2.
                if (reftemp <= 1)
                {				//0:devNum 1:basic index
                    elemt.token[0].DevType = 10;
                    Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                }
                else if (reftemp >= 2 && reftemp <= 13)
                {
                    elemt.token[0].DevType = 5;
                    CmdByte[1] = (byte)(CmdByte[1] + 2);
                    Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                }
            }
            else if (CmdIndex == 76 || CmdIndex == 77)
            {
                elemt.RelaySign = SpecFun;
                Array.Copy(Code, start, CodeData, 0, 2);
                byte reftemp = (byte)(CodeData[1] - CmdByte[1]);
                if (reftemp >= 0 && reftemp <= 3)
                {
                    //0:devNum 1:HIBYTE
                    elemt.token[0].DevType = 10;
                    // Indices 76 and 77 scale the high-byte difference by 128, not 256, then add
                    // the low byte. For example a difference of 1 with low byte 5 gives 1 * 128 +
                    // 5 = 133; the type 5 range first moves the base up by 4.
                    Array.Copy(BitConverter.GetBytes(((CodeData[1] - CmdByte[1]) * 128) + CodeData[0]),
                        elemt.token[0].DevNum, 4);
                }
                else if (reftemp >= 4 && reftemp <= 187)
                {
                    //0:devNum 1:basicindex
                    elemt.token[0].DevType = 5;
                    CmdByte[1] = (byte)(CmdByte[1] + 4);
                    Array.Copy(BitConverter.GetBytes(((CodeData[1] - CmdByte[1]) * 128) + CodeData[0]),
                        elemt.token[0].DevNum, 4);
                }
            }
            else if (CmdIndex == 17 || CmdIndex == 18)
            {
                Array.Copy(Code, start, CodeData, 0, 2);
                elemt.RelaySign = SpecFun;
                elemt.CmdCode = CmdInfo.CommandCodes[CmdIndex];
                //0:devNum 1:basic index
                elemt.token[0].DevType = 13;
                // For indices 17 and 18 the device number is simply the low byte of the code, with
                // type 13.
                Array.Copy(BitConverter.GetBytes((int)CodeData[0]), elemt.token[0].DevNum, 4);
            }
            else if (CmdIndex >= 134 && CmdIndex <= 144)
            {
                if (CmdIndex >= 134 && CmdIndex <= 139)
                {
                    elemt.RelaySign = OpenRy;
                }
                else if (CmdIndex == 140)
                {
                    elemt.RelaySign = OutRy;
                }
                else
                {
                    elemt.RelaySign = SpecFun;
                }
                // Indices 134 to 144 are four bytes long and hold the device number in bytes 2 and
                // 3, high byte first, always with type 6.
                Array.Copy(Code, start, CodeData, 0, 4);
                elemt.token[0].DevType = 6;

                Array.Reverse(CodeData, 2, 2);
                Array.Copy(BitConverter.GetBytes((int)BitConverter.ToUInt16(CodeData, 2))
                                  , elemt.token[0].DevNum, 4);
            }
            else if (CmdIndex == 20)
            {
                elemt.RelaySign = SpecFun;
                Array.Copy(Code, start, CodeData, 0, 2);

                byte reftemp = (byte)(CodeData[1] - CmdByte[1]);
                switch (reftemp)
                {
                    case 0: case 1:
                        elemt.token[0].DevType = 10;
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    case 2:
                        elemt.token[0].DevType = 7;
                        CmdByte[1] = (byte)(CmdByte[1] + 2);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    case 3:
                        elemt.token[0].DevType = 1;
                        CmdByte[1] = (byte)(CmdByte[1] + 3);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    case 4: case 5: case 6: case 7: case 8:
                    case 9: case 10: case 11: case 12: case 13:
                    case 14: case 15:
                        elemt.token[0].DevType = 5;
                        CmdByte[1] = (byte)(CmdByte[1] + 4);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    case 16: case 17: case 18: case 19: case 20: case 21:
                        elemt.token[0].DevType = 2;
                        CmdByte[1] = (byte)(CmdByte[1] + 16);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    // A difference of 255 uses the base lowered by 1 and splits by parity: an even
                    // result gives type 8 and an odd one type 11, and the number is halved. For
                    // example a result of 7 gives type 11, number 3.
                    case 255:
                        {
                            CmdByte[1] = (byte)(CmdByte[1] - 1);
                            int devnum = BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0);
                            if (devnum % 2 == 0)
                            {
                                elemt.token[0].DevType = 8;
                            }
                            else
                            {
                                elemt.token[0].DevType = 11;
                            }
                            Array.Copy(BitConverter.GetBytes(devnum / 2), elemt.token[0].DevNum, 4);
                        }
                        break;
                }
            }
            else if (CmdIndex >= 78 && CmdIndex <= 83)
            {
                elemt.RelaySign = OpenRy;
                Array.Copy(Code, start, CodeData, 0, 4);
                // Indices 78 to 83 are four bytes long and carry the range byte in byte 3; copying
                // it into byte 1 lets the same 16-bit subtraction as the two-byte forms be used.
                CodeData[1] = CodeData[3];

                byte reftemp = (byte)(CodeData[3] - CmdByte[1]);
                switch (reftemp)
                {
                    case 0: case 1:
                        elemt.token[0].DevType = 10;
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    case 2:
                        elemt.token[0].DevType = 7;
                        CmdByte[1] = (byte)(CmdByte[1] + 2);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    case 3:
                        elemt.token[0].DevType = 1;
                        CmdByte[1] = (byte)(CmdByte[1] + 3);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    case 4: case 5: case 6: case 7: case 8:
                    case 9: case 10: case 11: case 12: case 13:
                    case 14: case 15:
                        elemt.token[0].DevType = 5;
                        CmdByte[1] = (byte)(CmdByte[1] + 4);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    case 16: case 17:
                        elemt.token[0].DevType = 6;
                        CmdByte[1] = (byte)(CmdByte[1] + 16);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                    case 254: case 255:
                        elemt.token[0].DevType = 9;
                        CmdByte[1] = (byte)(CmdByte[1] - 2);
                        Array.Copy(BitConverter.GetBytes((BitConverter.ToUInt16(CodeData, 0) - BitConverter.ToUInt16(CmdByte, 0))), elemt.token[0].DevNum, 4);
                        break;
                }
            }
        }

        /// <summary>
        /// Transform the Codedata to ElementState instance for compile in ladder Memory 
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="start"></param>
        /// <param name="CmdIndex"></param>
        /// <param name="elemt"></param>
        private void AppCmdCodetoElementState(byte[] Code, int start, int CmdIndex,
                                                                         ref ElementState elemt)
        {
            // Only the fixed part of the instruction is copied (CommandLen bytes), so a VRT table
            // that follows is not part of CmdByte.
            byte[] CmdByte = new byte[CmdInfo.CommandLen[CmdIndex]];
            int MplTokenNum = CmdInfo.CommandWide[CmdIndex] & 0x0f;
            int hint_pt, tokenbyte;
            
            // Operand sizes come from the hint table rows for this instruction name, in ID order,
            // ParaLen being counted in 16-bit words; there must be at least MplTokenNum - 1 rows.
            DataRow[] Rows = LDB.dtAppHint.Select("INST='" + CmdInfo.CommandName[CmdIndex] + "'", "ID ASC");

            elemt.TokenNum = GetCommandTokenLenFormIndex(CmdIndex);
            elemt.RelaySign = GetRelaySignFormIndex(CmdIndex);
            if (elemt.RelaySign == CmpRy)
            {
                elemt.CmdCode = (ushort)GetCompareRyIndexFormIndex(CmdIndex);
            }
            else
            {
                elemt.CmdCode = CmdInfo.CommandCodes[CmdIndex];
            }
	
	        Array.Copy(Code, start, CmdByte, 0, CmdByte.Length);
	
            // Operands start after the 2-byte opcode and follow one another. For example ParaLen
            // values 2 and 2 put the first operand at bytes 2-5 and the second at 6-9; item 0 is
            // the instruction itself, so the loop runs from 1.
            hint_pt = 2;//command
            for (int i = 1; i < MplTokenNum; i++)
            {
                tokenbyte = Convert.ToInt32(Rows[i - 1]["ParaLen"]) * 2;
                if (CmdIndex == (int)TCmdSet.REF && CmdByte[1] == 222 && i == 2)
                {
                    tokenbyte = tokenbyte - 2;
                }
                AppCmdCodetoElementTokenState(CmdByte, hint_pt, tokenbyte, i, 
                                          CmdIndex, ref elemt.token[i - 1]);
                hint_pt = hint_pt + tokenbyte;
            }
        }
        /// <summary>
        /// Transform the Codedata to ElementTokenState instance for compile in ladder Memory 
        /// </summary>
        /// <param name="CodeData"></param>
        /// <param name="start"></param>
        /// <param name="tokensize"></param>
        /// <param name="widept"></param>
        /// <param name="CmdIndex"></param>
        /// <param name="token"></param>
        private void AppCmdCodetoElementTokenState(byte[] CodeData, int start, int tokensize,
                                                                            int widept, int CmdIndex, ref TokenState token)
        {
            // copysize picks which byte, counted back from the end of the fixed code, holds the
            // operand's type code: with four or more items operands 1, 2 and 3 use the bytes at
            // Length-3, Length-4 and Length-1; otherwise operand 1 uses Length-1 and operand 2
            // Length-2.
            int MplTokenNum = CmdInfo.CommandWide[CmdIndex] & 0x0f;
            byte typecode;
            byte[] KnData = new byte[4];
            int copysize = 0;
            
            token.D_Hex = (byte)(CmdInfo.CommandWide[CmdIndex] & 0x10);
            if (MplTokenNum >= 4)
            {
                switch (widept)
                {
                    case 1:
                        copysize = 3;
                        break;
                    case 2:
                        copysize = 4;
                        break;
                    case 3:
                        copysize = 1;
                        break;
                }
            }
            else
            {
                switch (widept)
                {
                    case 1:
                        copysize = 1;
                        break;
                    case 2:
                        copysize = 2;
                        break;
                }
            }
            // For indices 34 and 133 the type codes sit two bytes further back.
            if (CmdIndex == 34 || CmdIndex == 133)
            {
                typecode = CodeData[CodeData.Length - copysize - 2];
            }
            else
            {
                typecode = CodeData[CodeData.Length - copysize];
            }
        	
#region "32bs_append_code"
            // Instructions with bit 0x10 in CommandWide have 32-bit operands; they are decoded
            // here and the method returns before the 16-bit branch below.
            if (token.D_Hex == 0x10)
            {
                switch ((TCmdSet)CmdIndex)
                {
                    case TCmdSet.DHSCS:
                    case TCmdSet.DHSCR:
                        switch (widept)
                        {
                            case 1:
                                typecode = CodeData[CodeData.Length - 4];
                                // For these instructions the type code position depends on the
                                // operand, and for the second operand the fixed K8 type is used
                                // with the first data byte cleared.
                                Array.Copy(CodeData, start, KnData, 0, tokensize);
                                break;
                            case 2:
                                typecode = SptokenK8;
                                Array.Copy(CodeData, start, KnData, 0, tokensize);
                                KnData[0] = 0x00;
                                break;
                            case 3:
                                typecode = CodeData[CodeData.Length - 2];
                                Array.Copy(CodeData, start, KnData, 0, tokensize);
                                KnData[0] = 0x00;
                                break;
                        }
                        CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                        break;
                    case TCmdSet.DMOV:
                    case TCmdSet.FMOV:
                        switch (widept)
                        {
                            case 1:
                                Array.Copy(CodeData, start, KnData, 0, tokensize);
                                // For DMOV and FMOV the Kn count is read straight from the last or
                                // second-to-last byte of the code, depending on the operand.
                                token.KnNum = CodeData[CodeData.Length - 1];
                                break;
                            case 2:
                                Array.Copy(CodeData, start, KnData, 0, tokensize);
                                token.KnNum = CodeData[CodeData.Length - 2];
                                break;
                        }
                        CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                        break;
                    case TCmdSet.DCNT:
                        switch (widept)
                        {
                            case 1:
                                typecode = SptokenK8;
                                KnData[0] = 0x00;
                                KnData[1] = CodeData[0];
                                CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                                break;
                            case 2:
                                // The second DCNT operand is either a constant (byte 1 equal to
                                // 221, read from byte 2 with type K1) or a device (byte 1 equal to
                                // 222, whose type code is byte 2).
                                if (CodeData[1] == 221)
                                {
                                    typecode = SptokenK1;
                                    Array.Copy(CodeData, 2, KnData, 0, tokensize);
                                }
                                else if (CodeData[1] == 222)
                                {
                                    typecode = CodeData[2];
                                    Array.Copy(CodeData, 2, KnData, 0, tokensize);
                                    KnData[0] = 0x00;
                                }
                                CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                                break;
                        }
                        break;
                    default:
                        Array.Copy(CodeData, start, KnData, 0, tokensize);
                        CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                        break;
                }
                return;
            }
#endregion
#region "BaseIndex_append_code" 
            switch ((TCmdSet)CmdIndex)
            {
                // TMR and CNT store their first operand as a single byte (byte 0 of the code,
                // decoded with type K4 for TMR and K8 for CNT); their second operand is told apart
                // by the value of byte 1 in the same way as DCNT.
                case TCmdSet.TMR:
                    switch (widept)
                    {
                        case 1:
                            typecode = SptokenK4;
                            KnData[0] = 0x00;
                            KnData[1] = CodeData[0];
                            CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                            break;
                        case 2:
                            if (CodeData[1] == 217)
                            {
                                typecode = SptokenK1;
                                Array.Copy(CodeData, 2, KnData, 0, tokensize);
                            }
                            else if (CodeData[1] == 218)
                            {
                                typecode = CodeData[2];
                                Array.Copy(CodeData, 2, KnData, 0, tokensize);
                                KnData[0] = 0x00;
                            }
                            CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                            break;
                    }
                    break;
                case TCmdSet.CNT:
                    switch (widept)
                    {
                        case 1:
                            typecode = SptokenK8;
                            KnData[0] = 0x00;
                            KnData[1] = CodeData[0];
                            CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                            break;
                        case 2:
                            if (CodeData[1] == 219)
                            {
                                typecode = SptokenK1;
                                Array.Copy(CodeData, 2, KnData, 0, tokensize);
                            }
                            else if (CodeData[1] == 220)
                            {
                                typecode = CodeData[2];
                                Array.Copy(CodeData, 2, KnData, 0, tokensize);
                                KnData[0] = 0x00;
                            }
                            CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                            break;
                    }
                    break;
                case TCmdSet.ANS:
                     switch (widept)
                     {
                        case 1:
                            typecode = SptokenK4;
                            Array.Copy(CodeData, start, KnData, 0, tokensize);
                            break;
                        case 2:
                            typecode = SptokenK1;
                            Array.Copy(CodeData, start, KnData, 0, tokensize);
                            break;
                        case 3:
                            typecode = CodeData[start];
                            Array.Copy(CodeData, start, KnData, 0, tokensize);
                            KnData[0] = 0x00;
                            break;
                     }
                     CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                     break;
                case TCmdSet.REF:
                    switch (widept)
                    {
                        case 1:
                            typecode = CodeData[start];
                            Array.Copy(CodeData, start, KnData, 0, tokensize);
                            KnData[0] = 0x00;
                            break;
                        case 2:
                            typecode = SptokenK1;
                            Array.Copy(CodeData, start, KnData, 0, tokensize);
                            break;
                    }
                    CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                    break;
                // Jump and call targets take the fixed type code 0xFF, which
                // CodeTypetoElementTokenState maps to device type 12.
                case TCmdSet.CJ:
                case TCmdSet.CALL:
                    typecode = 0xFF;
                    Array.Copy(CodeData, start, KnData, 0, tokensize);
                    CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                    break;
                default:
                    Array.Copy(CodeData, start, KnData, 0, tokensize);
                    CodeTypetoElementTokenState(CmdIndex, typecode, KnData, ref token);
                    break;
            }
#endregion
        }
        /// <summary>
        /// Transform the typecode and datecode for tokenstate process.
        /// </summary>
        /// <param name="CmdIndex">The command index for MLCCommand-instance</param>
        /// <param name="typecode">The typecode from MLCCommand-instance</param>
        /// <param name="datacode">The datacode from MLCCommand-instance</param>
        /// <param name="token"></param>
        private void CodeTypetoElementTokenState(int CmdIndex, byte typecode, byte[] datacode, ref TokenState token)
        {
            // Type codes in steps of 4 map to a device type, and (typecode - base) / 4 becomes the
            // high byte of the number with data byte 1 as the low byte. For example 156 with data
            // byte 0x20 gives type 5 and 2 * 256 + 32 = 544. A type code outside the cases leaves
            // DevType as it was and DevNum zero.
            byte[] CodeNum = new byte[4];
            Array.Clear(CodeNum, 0, 4);

            switch (typecode)
            {
                case 132: case 136:
                    token.DevType = 9;
                    CodeNum[1] = (byte)((typecode - 132) / 4);
                    CodeNum[0] = datacode[1];
                    break;
                case 140: case 144:
                    token.DevType = 10;
                    CodeNum[1] = (byte)((typecode - 140) / 4);
                    CodeNum[0] = datacode[1];
                    break;
                case 148: case 152: case 156: case 160: case 164: case 168:
                case 172: case 176: case 180: case 184: case 188: case 192:
                    token.DevType = 5;
                    CodeNum[1] = (byte)((typecode - 148) / 4);
                    CodeNum[0] = datacode[1];
                    break;
                case 204: case 208:
                    token.DevType = 6;
                    CodeNum[1] = (byte)((typecode - 204) / 4);
                    CodeNum[0] = datacode[1];
                    break;
                case 4: case 196:
                    token.DevType = 7;
                    CodeNum[0] = datacode[1];
                    break;
                case 8: case 200:
                    token.DevType = 1;
                    CodeNum[0] = datacode[1];
                    break;
                case 12: case 16: case 20: case 24: case 28: case 32:
                    token.DevType = 2;
                    CodeNum[1] = (byte)((typecode - 12) / 4);
                    CodeNum[0] = datacode[1];
                    break;
                case 1:
                    token.DevType = 4;

                    // A constant is stored high byte first: a 16-bit one has its two bytes swapped
                    // and a 32-bit one has each half swapped. For example data 12 34 56 78 becomes
                    // 34 12 78 56, read as 0x56781234 on a little-endian host.
                    if (token.D_Hex != 0x10)
                    {
                        Array.Copy(datacode, CodeNum, 2);
                        Array.Reverse(CodeNum, 0, 2);
                    }
                    else
                    {
                        Array.Copy(datacode, CodeNum, 4);
                        Array.Reverse(CodeNum, 0, 2);
                        Array.Reverse(CodeNum, 2, 2);
                    }
                    break;
                case 5:
                    token.DevType = 3;
                    Array.Copy(datacode, CodeNum, 4); 
                    Array.Reverse(CodeNum, 0, 2);
                    Array.Reverse(CodeNum, 2, 2);
                    break;
                case 0:
                    token.DevType = 14;
                    CodeNum[0] = datacode[1];
                    break;
                case 255:
                    token.DevType = 12;
                    CodeNum[0] = datacode[1];
                    break;
                // Type 36 splits by parity of data byte 1, even giving type 8 and odd type 11, and
                // the number is half of that byte.
                case 36:
                    if (datacode[1] % 2 == 0)
                    {
                        token.DevType = 8;
                    }
                    else
                    {
                        token.DevType = 11;
                    }
                    CodeNum[0] = (byte)(datacode[1] / 2);
                    break;
            }
            Array.Copy(CodeNum, token.DevNum, 4);
            // Data byte 0 carries the index register and Kn count, decoded for every type code.
            VZTypetoElementTokenState(CmdIndex, datacode[0], ref token);
        }
        /// <summary>
        /// Revice the VZ values for ElementState.tokenNum.VZNum[]
        /// </summary>
        /// <param name="CmdIndex">The command index for MLCCommand-instance</param>
        /// <param name="code">The command code for mlc code</param>
        /// <param name="token"></param>
        private void VZTypetoElementTokenState(int CmdIndex, byte code, ref TokenState token)
        {   
            //for V0~7 and Z0~7
            if (token.DevType != 4 && token.DevType != 3 &&
                token.DevType != 8 && token.DevType != 11)
            {
                // For device types other than 4, 3, 8 and 11, the high nibble of the code selects
                // register number 0 to 7 (0x80 to 0xf0) and a low nibble below 8 means V, 8 and
                // above means Z. For example 0x9A gives Z1. A high nibble below 0x80 leaves VZNum
                // unchanged.
                if ((code & 0x0F) < 8)//V0 ~ V7
                {
                    switch (code & 0xf0)
                    {
                        case 0x80:
                            token.VZNum = SptkV0;
                            break;
                        case 0x90:
                            token.VZNum = SptkV1;
                            break;
                        case 0xa0:
                            token.VZNum = SptkV2;
                            break;
                        case 0xb0:
                            token.VZNum = SptkV3;
                            break;
                        case 0xc0:
                            token.VZNum = SptkV4;
                            break;
                        case 0xd0:
                            token.VZNum = SptkV5;
                            break;
                        case 0xe0:
                            token.VZNum = SptkV6;
                            break;
                        case 0xf0:
                            token.VZNum = (byte)(SptkV7 | 0x01);
                            break;
                    }
                }
                else //Z0 ~ Z7
                {
                    switch (code & 0xf0)
                    {
                        case 0x80:
                            token.VZNum = SptkZ0;
                            break;
                        case 0x90:
                            token.VZNum = SptkZ1;
                            break;
                        case 0xa0:
                            token.VZNum = SptkZ2;
                            break;
                        case 0xb0:
                            token.VZNum = SptkZ3;
                            break;
                        case 0xc0:
                            token.VZNum = SptkZ4;
                            break;
                        case 0xd0:
                            token.VZNum = SptkZ5;
                            break;
                        case 0xe0:
                            token.VZNum = SptkZ6;
                            break;
                        case 0xf0:
                            token.VZNum = (byte)(SptkZ7 | 0x01);
                            break;
                    }
                }
            }
            //Using KNumber of index set
            switch (CmdIndex)
            {
                case 34: case 133:
                    break;
                default:
                    if (token.DevType == 9 || token.DevType == 10 ||
                         token.DevType == 5 || token.DevType == 6)
                    {
                        if ((code & 0x0F) != SptokenK0 || (code & 0x0F) != SptokenK8)
                        {
                            // The Kn count is the low 3 bits of the code, so 1 and 9 both give K1.
                            // For example 0x9A gives K2; a low nibble of 0 or 8 leaves KnNum
                            // unchanged, and only device types 9, 10, 5 and 6 outside indices 34
                            // and 133 get one.
                            switch (code & 0x0f)
                            {
                                case 1: case 9:
                                    token.KnNum = SptokenK1;
                                    break;
                                case 2: case 10:
                                    token.KnNum = SptokenK2;
                                    break;
                                case 3: case 11:
                                    token.KnNum = SptokenK3;
                                    break;
                                case 4: case 12:
                                    token.KnNum = SptokenK4;
                                    break;
                                case 5: case 13:
                                    token.KnNum = SptokenK5;
                                    break;
                                case 6: case 14:
                                    token.KnNum = SptokenK6;
                                    break;
                                case 7: case 15:
                                    token.KnNum = SptokenK7;
                                    break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Revinse the BlockRange items for multi-input context.
        /// </summary>
        /// <param name="maxlength"></param>
        /// <param name="blocklist"></param>
        /// <param name="LdMem"></param>
        /// <returns></returns>
        private void OrganizeNetwork(int maxlength, ref List<LadBlockRange> blocklist, ref byte[] LdMem)
        {
            if (blocklist.Count > 0)
            {
			    int offset;
                // Rows are indexed relative to the block, since UR_x - UR_x is 0.
                // RecoveryRelineNetwork returns the row count it produced; the scan then walks
                // back from its last row and sets DL_x to the last non-empty one. For example a
                // count of 4 with row 3 empty and row 2 used gives DL_x = UR_x + 2. With all rows
                // empty DL_x stays.
                offset = LDB.LadderEdit.RecoveryRelineNetwork(
                    blocklist[0].UR_x, blocklist[0].DL_x, maxlength, ref LdMem);
                int stline = blocklist[0].UR_x - blocklist[0].UR_x + offset - 1;
                for (; stline >= blocklist[0].UR_x - blocklist[0].UR_x; stline--)
                {
                    if (!isEmptyLine(LdMem, stline))
                    {
                        blocklist[0].DL_x = stline + blocklist[0].UR_x;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Add a new line in List<LadBlockRange> for setting a new ldLocation
        /// </summary>
        /// <param name="listBlockRange"></param>
        /// <returns></returns>
        private LadBlockRange newLadBlock(ref List<LadBlockRange> listBlockRange)
        {
            LadBlockRange LadBlockRangeItem = new LadBlockRange();
            if (listBlockRange.Count > 0)
            {
                // The new block starts at column 0 on the row below the current top block's lowest
                // row, with its cursor and both corners there; it is inserted at index 0 so it
                // becomes the block that AND and OR work on.
                LadBlockRangeItem.SetData(listBlockRange[0].DL_x + 1, 0, listBlockRange[0].DL_x + 1, 0,
                               listBlockRange[0].DL_x + 1, 0);
            }
            listBlockRange.Insert(0, LadBlockRangeItem);
            return (LadBlockRangeItem);
        }
        /// <summary>
        /// fillin the ldmem.ldtoken for a network
        /// </summary>
        /// <param name="memx">The start x location in ldmem for Output for ElementState</param>
        /// <param name="memy">The start y location in ldmem for Output for ElementState</param>
        /// <param name="linelength"></param>
        /// <param name="CmdIndex">For recognize type of relay</param>
        /// <param name="elemt"></param>
        /// <param name="LdMem"></param>
        private void FillinLadmem(int memx, int memy, int linelength, int CmdIndex,
                                            ElementState elemt, ref byte[] LdMem)
        {
            int j = 0;//for Increasing array of CommandPara
            
            // The original column is kept because memy is moved to the right edge for outputs and
            // functions, and the corner revision must start where drawing began.
            int SegmentLen = memy;
            byte RelayLocate;
            RelayLocate = GetRelaySignFormIndex(CmdIndex);

            if (elemt.RelaySign == OpenRy || elemt.RelaySign == OutRy || elemt.RelaySign == InvRy)
            {
                if (elemt.RelaySign == OutRy)
                {
                    // An output is right-aligned: Hline fills from the cursor to the output token.
                    // For example with a 50-byte row, a one-token output and the cursor at 15,
                    // Hline fills columns 15 to 40 and the output goes at 45.
                    HlineFillin(memx, memy, linelength, linelength - elemt.TokenNum * tokenlen - memy, ref LdMem);
                    memy = linelength - elemt.TokenNum * tokenlen;
                    if (isLdMemType(memx, memy, relaystate, 0x0f, 0, linelength, LdMem))
                    {
                        SetLdMemType(memx, memy, relaystate, 0xf0, Cornor_hl, linelength, ref LdMem);
                    }
                }
                // The element code is added above the existing corner nibble, the device type goes
                // into the low nibble of byte 2, and the low 16 bits of the device number into
                // bytes 3 and 4.
                SetLdMemType(memx, memy, relaystate, 0x0f, RelayLocate, linelength, ref LdMem);
                SetLdMemType(memx, memy, relayname, 0xf0, elemt.token[0].DevType, linelength, ref LdMem);
                Array.Copy(elemt.token[0].DevNum, 0,
                                LdMem, memx * linelength + memy + relaylownum, 2);
                revisecornor(memx, SegmentLen, linelength, ref LdMem, true);
            }
            else if (elemt.RelaySign == CmpRy)
            {
                // A comparison writes its relation index in place of a command code, then one
                // Spectoken per operand; a 32-bit operand takes one more Token32bs token holding
                // its upper 16 bits.
                SetLdMemType(memx, memy, relaystate, 0x0f, RelayLocate, linelength, ref LdMem);
                Array.Copy(BitConverter.GetBytes(elemt.CmdCode), 0, LdMem,
                    memx * linelength + memy + relaylownum, 2);
                j = 0;
                for (int i = 1; i < elemt.TokenNum; i++)
                {
                    SetLdMemType(memx, memy + i * tokenlen, relaystate, 0x0f, Spectoken, linelength, ref LdMem);
                    SetLdMemType(memx, memy + i * tokenlen, relayname, 0xf0, elemt.token[j].DevType, linelength, ref LdMem);
                    // A VZNum or KnNum of 0xFF is skipped. A VZNum with low nibble 1 (V7 or Z7)
                    // goes into the high nibble of byte 0; others go into the high nibble of byte
                    // 2.
                    if (elemt.token[j].VZNum != 0xFF)
                    {
                        if ((elemt.token[j].VZNum & 0x0f) == 0x01)
                        {
                            LdMem[memx * linelength + memy + i * tokenlen] &= 0x0f;
                            LdMem[memx * linelength + memy + i * tokenlen] |=
                                                        (byte)(elemt.token[j].VZNum & 0xf0);
                        }
                        else
                        {
                            LdMem[memx * linelength + memy + i * tokenlen + relayname] &= 0x0f;
                            LdMem[memx * linelength + memy + i * tokenlen + relayname] |= elemt.token[j].VZNum;
                        }
                    }
                    if (elemt.token[j].KnNum != 0xFF)
                    {
                        // The Kn count replaces the low nibble of relaystate, so operand tokens
                        // carry a count there rather than a corner.
                        LdMem[memx * linelength + memy + i * tokenlen + relaystate] &= 0xf0;
                        LdMem[memx * linelength + memy + i * tokenlen + relaystate] |= elemt.token[j].KnNum;
                    }
                    Array.Copy(elemt.token[j].DevNum, 0, LdMem,
                                    memx * linelength + memy + i * tokenlen + relaylownum, 2);

                    if (elemt.token[0].D_Hex == 0x10)
                    {
                        i = i + 1;
                        SetLdMemType(memx, memy + i * tokenlen, relaystate, 0x0f, Token32bs, linelength, ref LdMem);
                        Array.Copy(elemt.token[j].DevNum, 2, LdMem,
                                    memx * linelength + memy + i * tokenlen + relaylownum, 2);
                    }
                    j++;
                }
                revisecornor(memx, SegmentLen, linelength, ref LdMem, true);
            }
            else if (elemt.RelaySign == SpecFun)
            {
                // A function block is right-aligned like an output: the command code goes in its
                // first token and the operands fill the tokens after it, so the block ends at the
                // row's right edge.
                HlineFillin(memx, memy, linelength, linelength - elemt.TokenNum * tokenlen - memy, ref LdMem);
                memy = linelength - elemt.TokenNum * tokenlen;
                LdMem[memx * linelength + memy + relaystate] &= 0x0f;
                LdMem[memx * linelength + memy + relaystate] |= RelayLocate;
                Array.Copy(BitConverter.GetBytes(elemt.CmdCode), 0, LdMem,
                            memx * linelength + memy + relaylownum, 2);
                // Corners are revised from the original cursor column before operands are written,
                // and again at the function column afterwards.
                revisecornor(memx, SegmentLen, linelength, ref LdMem, true);//for order line up
                for (int j1 = 1; j1 < elemt.TokenNum; j1++)
                {
                    LdMem[memx * linelength + memy + j1 * tokenlen + relaystate] &= 0x0f;
                    LdMem[memx * linelength + memy + j1 * tokenlen + relaystate] |= Spectoken;
                    LdMem[memx * linelength + memy + j1 * tokenlen + relayname] &= 0xf0;
                    LdMem[memx * linelength + memy + j1 * tokenlen + relayname] |= elemt.token[j].DevType;
                    if (elemt.token[j].VZNum != 0xFF)
                    {
                        if ((elemt.token[j].VZNum & 0x0f) == 0x01)
                        {
                            LdMem[memx * linelength + memy + j1 * tokenlen] &= 0x0f;
                            LdMem[memx * linelength + memy + j1 * tokenlen] |=
                                                        (byte)(elemt.token[j].VZNum & 0xf0);
                        }
                        else
                        {
                            LdMem[memx * linelength + memy + j1 * tokenlen + relayname] &= 0x0f;
                            LdMem[memx * linelength + memy + j1 * tokenlen + relayname] |= elemt.token[j].VZNum;
                        }
                    }
                    if (elemt.token[j].KnNum != 0xFF)
                    {
                        LdMem[memx * linelength + memy + j1 * tokenlen + relaystate] &= 0xf0;
                        LdMem[memx * linelength + memy + j1 * tokenlen + relaystate] |= elemt.token[j].KnNum;
                    }
                    Array.Copy(elemt.token[j].DevNum, 0,
                                LdMem, memx * linelength + memy + j1 * tokenlen + relaylownum, 2);
                    if (elemt.token[j].D_Hex == 0x10)
                    {
                        j1 = j1 + 1;
                        LdMem[memx * linelength + memy + j1 * tokenlen + relaystate] &= 0x0f;
                        LdMem[memx * linelength + memy + j1 * tokenlen + relaystate] |= Token32bs;
                        Array.Copy(elemt.token[j].DevNum, 2,
                                    LdMem, memx * linelength + memy + j1 * tokenlen + relaylownum, 2);
                    }
                    j++;
                }
                revisecornor(memx, memy, linelength, ref LdMem, true);//for order line up
            }
        }

        /// <summary>
        /// For recording VRT/DVRT codepoint/ladline to match recode
        /// </summary>
        /// <param name="codept"></param>
        /// <param name="LadStartX"></param>
        /// <param name="CmdIndex"></param>
        private void ReviseVRTTable(int codept, int LadStartX, int CmdIndex)
        {
            ElementState cmdElemt = new ElementState();
            AppCmdCodetoElementState(MLCCode, codept, CmdIndex, ref cmdElemt);
            // Tables are keyed by the instruction's word address codept / 2; an existing entry
            // only gets its editor row updated.
            TblDataStruct TblDataItem = MainData.TblDataList.GetItem(codept / 2, false);
            int tblcount = BitConverter.ToInt32(cmdElemt.token[1].DevNum, 0);
            if (TblDataItem != null)
            {
                TblDataItem.LadNum = LadStartX;
            }
            else
            {
                TblDataItem = new TblDataStruct();
                if (CmdIndex == (int)TCmdSet.VRT)
                {
                    // A new VRT table has 2^count 16-bit entries, each stored high byte first
                    // after the fixed part of the instruction; for example a count of 2 reads 4
                    // entries from codept + CommandLen.
                    ushort[] vrtAry = new ushort[(int)Math.Pow(2,tblcount)];
                    byte[] tempbs = new byte[2];
                    for (int i = 0; i < vrtAry.Length; i++)
                    {
                        Array.Copy(MLCCode, codept + CmdInfo.CommandLen[CmdIndex] + i * 2, tempbs, 0, 2);
                        Array.Reverse(tempbs);
                        vrtAry[i] = BitConverter.ToUInt16(tempbs, 0);
                    }
                    TblDataItem.SetData<ushort>(vrtAry, LadStartX, codept / 2);
                }
                else
                {
                    // DVRT entries are 4-byte floats stored high byte first, reversed before
                    // BitConverter reads them on a little-endian host.
                    float[] vrtAry = new float[(int)Math.Pow(2, tblcount)];
                    byte[] tempbs = new byte[4];
                    for (int i = 0; i < vrtAry.Length; i++)
                    {
                        Array.Copy(MLCCode, codept + CmdInfo.CommandLen[CmdIndex] + i * 4, tempbs, 0, 4);
                        Array.Reverse(tempbs);
                        vrtAry[i] = BitConverter.ToSingle(tempbs, 0);
                    }
                    TblDataItem.SetData<float>(vrtAry, LadStartX, codept / 2);
                }
                MainData.TblDataList.Add(TblDataItem);
            }
        }
        /// <summary>
        /// fillin the ldmem.ldtoken for table in a network
        /// </summary>
        /// <param name="memx">The start x location in ldmem for Output for ElementState</param>
        /// <param name="memy">The start y location in ldmem for Output for ElementState</param>
        /// <param name="linelength"></param>
        /// <param name="CmdIndex">For recognize type of relay</param>
        /// <param name="codestart"></param>
        /// <param name="elemt"></param>
        /// <param name="LdMem"></param>
        private void TBLFillinLadmem(int memx, int memy, int linelength, int CmdIndex, int codestart,
                                             ElementState elemt, ref byte[] LdMem)
        {
            // tblcount rows are drawn: the first row gets the table row kind, a contact for the
            // device in token[0], Hline across the middle and two TBL tokens at the end.
            int tblcount = BitConverter.ToInt32(elemt.token[1].DevNum, 0);

            //First line
            SetLdMemType(memx, 0, ladstate, 0x0f, ladtblState, linelength, ref LdMem);
            SetLdMemType(memx, 0, relaystate, 0x0f, OpenRy, linelength, ref LdMem);
            SetLdMemType(memx, 0, relayname, 0xf0, elemt.token[0].DevType, linelength, ref LdMem);
            Array.Copy(elemt.token[0].DevNum, 0,
                                LdMem, memx * linelength + relaylownum, 2);

            HlineFillin(memx, tokenlen, linelength, linelength - 2 * tokenlen, ref LdMem);

            //Last line ladder for VRT_Relay
            SetLdMemType(memx, linelength - 2 * tokenlen, relaystate, 0x0f, TBL, linelength, ref LdMem);

            //Last line ladder for VRT_DEVICE
            SetLdMemType(memx, linelength - tokenlen, relaystate, 0x0f, TBL, linelength, ref LdMem);

            //middle line for VRT device
            for (ushort i = 1; i < tblcount; i++)
            {
                ushort vrtdevice;
                vrtdevice = (ushort)(BitConverter.ToUInt16(elemt.token[0].DevNum, 0) + i);
                // Each later row copies the first row as it stands so far and raises the device
                // number by its row index. For example device 100 with three rows gives 100, 101
                // and 102.
                Array.Copy(LdMem, memx * linelength, LdMem, (memx + i) * linelength, linelength);
                Array.Copy(BitConverter.GetBytes(vrtdevice), 0, LdMem,
                    (memx + i) * linelength + relaylownum, 2);
            }
            //Device
            SetLdMemType(memx, linelength - 2 * tokenlen, relaystate, 0xf, elemt.RelaySign, linelength, ref LdMem);
            Array.Copy(BitConverter.GetBytes(elemt.CmdCode), 0, LdMem,
                memx * linelength + linelength - 2 * tokenlen + relaylownum, 2);
            //Operate-Register
            SetLdMemType(memx, linelength - tokenlen, relaystate, 0xf, Spectoken, linelength, ref LdMem);
            SetLdMemType(memx, linelength - tokenlen, relayname, 0xf0, elemt.token[2].DevType, linelength, ref LdMem);
            Array.Copy(elemt.token[2].DevNum, 0,
                                LdMem, memx * linelength + linelength - tokenlen + relaylownum, 2);
        }
        /// <summary>
        /// function for ANB parameter in /Blockrange/ladder networking
        /// </summary>
        /// <param name="linelength"></param>
        /// <param name="listBlockRange"></param>
        /// <param name="LdMem"></param>
        private void ANBBlockRange(int linelength, ref List<LadBlockRange> listBlockRange, ref byte[] LdMem)
        {
            int newdl_x;
            int newcur_y;
            // Moves the newest block so it continues from the cursor of the block below it, row by
            // row, then merges the two. The rows are saved in tempBD and cleared first, because
            // the destination can overlap the source rows.
            byte[] tempBD = new byte[(listBlockRange[0].DL_x - listBlockRange[0].UR_x + 1) * linelength];

            newdl_x = listBlockRange[1].Cur_x;
            newcur_y = listBlockRange[1].Cur_y;
            //Copy the branch to a temporary array to prepare the insertion,
            //while clearing the part of branch
            Array.Copy(LdMem, listBlockRange[0].UR_x * linelength,
                tempBD, 0,
                (listBlockRange[0].DL_x - listBlockRange[0].UR_x + 1) * linelength);
            Array.Clear(LdMem, listBlockRange[0].UR_x * linelength,
                (listBlockRange[0].DL_x - listBlockRange[0].UR_x + 1) * linelength);
            for (int i = listBlockRange[0].UR_x - listBlockRange[0].UR_x;
                     i <= listBlockRange[0].DL_x - listBlockRange[0].UR_x; i++)
            {
                if (i == listBlockRange[0].DL_x - listBlockRange[0].UR_x)
                {
                    // On the block's last row the corner and link at the destination are kept
                    // across the copy, so the lower block's existing wiring survives.
                    byte rstore = catchcornor(newdl_x, listBlockRange[1].Cur_y, linelength, LdMem);
                    Array.Copy(tempBD, i * linelength + listBlockRange[0].DL_y, LdMem, newdl_x * linelength + newcur_y, listBlockRange[0].UR_y);
                    reloadcornor(newdl_x, newcur_y, linelength, ref LdMem, rstore);
                }
                else
                {
                    Array.Copy(tempBD, i * linelength + listBlockRange[0].DL_y, LdMem, newdl_x * linelength + newcur_y, listBlockRange[0].UR_y);
                }

                //Check multiOut condition
                if (listBlockRange[0].UR_y + tokenlen < linelength)
                {
                    if (isLdMemType(i, listBlockRange[0].UR_y, relaystate, 0xf0, Vline, linelength, tempBD))
                    {
                        SetLdMemType(newdl_x, listBlockRange[1].Cur_y + listBlockRange[0].UR_y, relaystate,
                                      0x0f, Vline, linelength, ref LdMem);
                        tempBD[i * linelength + listBlockRange[0].UR_y + relaystate] &= 0;
                    }
                    if (isLdMemType(i, listBlockRange[0].UR_y, relayname, 0xf0, Dcorvline, linelength, tempBD))
                    {
                        SetLdMemType(newdl_x, listBlockRange[1].Cur_y + listBlockRange[0].UR_y, relayname,
                                      0x0f, Dcorvline, linelength, ref LdMem);
                        tempBD[i * linelength + listBlockRange[0].UR_y + relayname] &= 0x0f;
                    }
                }
                newdl_x++;
            }
            newdl_x = listBlockRange[1].Cur_x;
            newcur_y = listBlockRange[1].Cur_y;
            //Revise cornors of blocks' range
            for (int i = listBlockRange[0].UR_x; i <= listBlockRange[0].DL_x; i++)
            {
                revisecornor(newdl_x, newcur_y, linelength, ref LdMem, true);
                revisecornor(newdl_x, listBlockRange[1].Cur_y + listBlockRange[0].UR_y, linelength, ref LdMem, true);
                newdl_x++;
            }
            //Assign the block range line
            listBlockRange[1].UR_y = listBlockRange[1].UR_y + listBlockRange[0].UR_y;
            listBlockRange[1].Cur_y = listBlockRange[1].Cur_y + listBlockRange[0].UR_y;
            // When the cursor is below the lower block's last row, the block grows by the moved
            // height minus one; otherwise it ends at the cursor plus the larger of the two heights
            // minus one. For example cursor row 0, a 2-row lower block and a 3-row moved block
            // give DL_x = 0 + 3 - 1 = 2.
            if (listBlockRange[1].Cur_x >= listBlockRange[1].DL_x)
            {
                listBlockRange[1].DL_x = listBlockRange[1].DL_x + (listBlockRange[0].DL_x - listBlockRange[0].UR_x);
            }
            else
            {
                listBlockRange[1].DL_x = listBlockRange[1].Cur_x + Math.Max(listBlockRange[0].DL_x - listBlockRange[0].UR_x + 1,
                    listBlockRange[1].DL_x - listBlockRange[1].UR_x + 1) - 1;
            }
            //Delete the BlockRange of branch
            listBlockRange.RemoveAt(0);
        }
        /// <summary>
        /// function for ORB parameter in block range /ladder networking
    	/// </summary>
        /// <param name="linelength"></param>
        /// <param name="listBlockRange"></param>
        /// <param name="LdMem"></param>
        private void ORBBlockRange(int linelength, ref List<LadBlockRange> listBlockRange, 
                                                           ref byte[] LdMem)
        {
            LadBlockRange brmainline, brsetline;
            // The block reaching further right (larger UR_y) is the main line; the other one is
            // padded out to its right edge.
            if (listBlockRange[0].UR_y > listBlockRange[1].UR_y)
            {
                brmainline = listBlockRange[0];
                brsetline = listBlockRange[1];
            }
            else
            {
                brmainline = listBlockRange[1];
                brsetline = listBlockRange[0];
            }
            for (int i = brsetline.UR_x; i <= brsetline.DL_x; i++)
            {
                // A link flag at the narrower block's right edge moves to the main block's right
                // edge, where AddORVline joins the rows.
                if (isLdMemType(i, brsetline.UR_y, relayname, 0xf0, Dcorvline, linelength, LdMem))
                {
                    SetLdMemType(i, brmainline.UR_y, relayname, 0x0f, Dcorvline, linelength, ref LdMem);
                }
                //Clear lines except reline in the line
                for (int j = brsetline.UR_y; j < brmainline.UR_y; j = j + tokenlen)
                {
                    if (j < tokenlen)
                    {
                        continue;
                    }
                    //check whether the ladderitme is Relays|OpenClose|Specs|LDs
                    if (isLdMemType(i, j - tokenlen, relaystate, 0xf0, OpenRy, linelength, LdMem) || 
                        isLdMemType(i, j - tokenlen, relaystate, 0xf0, CloseRy, linelength, LdMem) ||
                        isLdMemType(i, j - tokenlen, relaystate, 0xf0, LdtuRy, linelength, LdMem) ||
                        isLdMemType(i, j - tokenlen, relaystate, 0xf0, LdtdRy, linelength, LdMem) ||
                        isLdMemType(i, j - tokenlen, relaystate, 0xf0, InvRy, linelength, LdMem) ||
                        isLdMemType(i, j - tokenlen, relaystate, 0xf0, Hline, linelength, LdMem) ||
                        isLdMemType(i, j - tokenlen, relaystate, 0xf0, Spectoken, linelength, LdMem) ||
                        isLdMemType(i, j - tokenlen, relaystate, 0xf0, Token32bs, linelength, LdMem))
                    {
                       
                        SetLdMemType(i, j, relaystate, 0x0f, Hline, linelength, ref LdMem);
                        SetLdMemType(i, j, relaystate, 0xf0, Cornor_hl, linelength, ref LdMem);
                        SetLdMemType(i, j, relayname, 0x0f, 0x00, linelength, ref LdMem);
                    }
                    else
                    {
                        Array.Clear(LdMem, i * linelength + j, tokenlen);
                    }
                }
            }
            AddORVline(listBlockRange, linelength, (int)TCmdSet.ORB, ref LdMem);
            // The merged block keeps the upper block's top, takes the lower block's bottom-left
            // corner and the main block's width for both its right edge and cursor, and the newer
            // block is removed.
            listBlockRange[1].DL_x = listBlockRange[0].DL_x;
            listBlockRange[1].DL_y = listBlockRange[0].DL_y;
            listBlockRange[1].UR_y = brmainline.UR_y;
            listBlockRange[1].Cur_y = brmainline.UR_y;
            listBlockRange.RemoveAt(0);
        }
        /// <summary>
        /// function for AND/OR parameter add vline in block range 
        /// </summary>
        /// <param name="listBlockRange"></param>
        /// <param name="linelength"></param>
        /// <param name="CmdIndex"></param>
        /// <param name="LdMem"></param>
        private void AddORVline(List<LadBlockRange> listBlockRange, int linelength, int CmdIndex,
                                  ref byte[] LdMem)
        {
            // Draws vertical links at columns x and y on every row from stx - 1 up to row line,
            // stepping upward. For an OR on a block of rows 2 to 4 with the new row 5, rows 4, 3
            // and 2 get links. The do-while always draws at least one row.
            int line, stx, x, y;
            if (CmdIndex == (int)TCmdSet.ORB)
            {
                line = listBlockRange[1].UR_x;
                stx = listBlockRange[0].UR_x;
                x = Math.Min(listBlockRange[0].DL_y, listBlockRange[1].DL_y);
                y = Math.Max(listBlockRange[0].UR_y, listBlockRange[1].UR_y);
            }
            else
            {
                line = listBlockRange[0].UR_x;
                stx = listBlockRange[0].DL_x;
                x = listBlockRange[0].DL_y;
                y = listBlockRange[0].UR_y;
            }
            do
            {
                // The link flag marks a line going down from this cell; a cell with no element
                // also gets Vline so it is drawn as a line.
                LdMem[(stx - 1) * linelength + x + relayname] |= Dcorvline;
                if ((LdMem[(stx - 1) * linelength + x + relaystate] & 0xf0) == 0)
                {
                    LdMem[(stx - 1) * linelength + x + relaystate] += Vline;
                }
                revisecornor(stx - 1, x, linelength, ref LdMem, true);
                LdMem[(stx - 1) * linelength + y + relayname] |= Dcorvline;
                if ((LdMem[(stx - 1) * linelength + y + relaystate] & 0xf0) == 0)
                {
                    LdMem[(stx - 1) * linelength + y + relaystate] += Vline;
                }
                revisecornor(stx - 1, y, linelength, ref LdMem, true);
                stx = stx - 1;
            } while (stx > line);
            revisecornor(stx, x, linelength, ref LdMem, true);
            revisecornor(stx, y, linelength, ref LdMem, true);
        }
        /// <summary>
        /// When MultiOut hit LocateRelay, adding V and H line to Relay's Range.
        /// </summary>
        /// <param name="bk"></param>
        /// <param name="linelength"></param>
        /// <param name="ldmem"></param>
        private void ReviseMultiOut(ref LadBlockRange bk, int linelength, ref byte[] ldmem)
        {
            int line = bk.Cur_x;
            int x = bk.Cur_y;
            // When anything other than lines already sits between the cursor and the row end, a
            // link is marked at the cursor and the cursor drops one row, extending the block's
            // bottom if needed; the corner revision does not cascade.
            if (!IsSegEmptyRelaySign(ldmem, linelength, line, x, linelength - x))
            {
                ldmem[line * linelength + x + relayname] |= Dcorvline;
                revisecornor(line, x, linelength, ref ldmem, false);
                bk.Cur_x = bk.Cur_x + 1;
                if (bk.DL_x < bk.Cur_x)
                {
                    bk.DL_x = bk.Cur_x;
                }
            }
        }
        /// <summary>
        /// For connecting MPS line and Relay's line
        /// </summary>
        /// <param name="bk"></param>
        /// <param name="itemMPS"></param>
        /// <param name="linelength"></param>
        /// <param name="LdMem"></param>
        private void AddMPSVline(ref LadBlockRange bk, int[] itemMPS, int linelength, 
                                                                 ref byte[] LdMem)
        {
            int line = itemMPS[0];
            int x = itemMPS[1];
            // Starting at the saved MPS point, each row whose segment to the right holds an
            // element gets a link and, if empty, a Vline; the walk stops at the first row whose
            // segment is empty, and the cursor moves there.
            while (!IsSegEmpty(LdMem, linelength, line, x, linelength - x))
            {
                SetLdMemType(line, x, relayname, 0x0f, Dcorvline, linelength, ref LdMem);
                if (isLdMemType(line, x, relaystate, 0xf0, 0, linelength, LdMem))
                {
                    SetLdMemType(line, x, relaystate, 0x0f, Vline, linelength, ref LdMem);
                }
                revisecornor(line, x, linelength, ref LdMem, true);
                line = line + 1;
            }
            if (bk.DL_x < line)
            {
                bk.DL_x = line;
            }
            bk.Cur_x = line;
            bk.Cur_y = x;
        }

        /// <summary>
        /// Get the network area in ladder program by input 
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="linelength"></param>
        /// <returns></returns>
        private bool getNetworkAreaFormCode(int start, ref int end, ref int linelength)
        {
            // Scans from start to find where one network's code ends and how wide its rows must
            // be. mt indexes the open block, MpsBlockBase holds each block's width so far and
            // MpsBlockWide its widest row including the output; mp counts blocks opened before the
            // first output, mpsstore those after it, and mps is the MPS depth.
            Boolean GetErr = false;
            Boolean ismpsinput = false;        //output reached flag
            int cmdindex;                    //cmd index from Cmdinfo
            int[] MpsBlockBase = new int[MAXLDCMDTIME];    //mps block base from ldif.blockrange
            int[] MpsBlockWide = new int[MAXLDCMDTIME];    //mps block wide from ldif.blockrange
            int[] MpsBlockStore = new int[MAXLDCMDTIME];  //mps block stored base
            int mt;                             //mps block timer
            int mp;                             //mps block wide point 
            int mps, mpsstore;                  //special temporary for mps
            int i;                              //for cmdlen
            int endcode = start;
            mt = -1;
            mps = -1;
            mp = 0; mpsstore = 0;
            Array.Clear(MpsBlockBase, 0, MpsBlockBase.Length);
            Array.Clear(MpsBlockWide, 0, MpsBlockWide.Length);
            Array.Clear(MpsBlockStore, 0, MpsBlockStore.Length);

            while (endcode + 2 <= MLCCode.Length && !GetErr)
            {
                cmdindex = GetCommandIndexFromCode(MLCCode, endcode);
                if (cmdindex < Convert.ToInt32(TCmdSet.MaxMplInstructionNum))//regurd instruction data as end-judement
                {
                    // These indices open a one-token block; blocks opened after the first output
                    // are counted in mpsstore instead of mp.
                    if (cmdindex == 0 || cmdindex == 1 || cmdindex == 78 || cmdindex == 79 ||
                        cmdindex == 134 || cmdindex == 135)
                    {
                        if (mp >= MAXLDCMDTIME || mpsstore >= MAXLDCMDTIME)
                        {
                            GetErr = true;
                            break;
                        }
                        if (!ismpsinput)
                        {
                            mp = mp + 1;
                        }
                        else
                        {
                            mpsstore = mpsstore + 1;
                        }
                        mt = mt + 1;
                        MpsBlockBase[mt] = MpsBlockBase[mt] + tokenlen;
                    }
                    else if (cmdindex >= 84 && cmdindex <= 95)
                    {
                        // Comparison LD indices open a block as wide as their token count, doubled
                        // minus one for 32-bit forms.
                        i = CmdInfo.CommandWide[cmdindex] & 0x0f;
                        if ((CmdInfo.CommandWide[cmdindex] & 0x10) == 0x10)
                        {
                            i = (i * 2) - 1;
                        }
                        if (mp >= MAXLDCMDTIME || mpsstore >= MAXLDCMDTIME)
                        {
                            GetErr = true;
                            break;
                        }
                        if (!ismpsinput)
                        {
                            mp = mp + 1;
                        }
                        else
                        {
                            mpsstore = mpsstore + 1;
                        }
                        mt = mt + 1;
                        MpsBlockBase[mt] = MpsBlockBase[mt] + i * tokenlen;
                    }
                    else if (cmdindex == 2 || cmdindex == 3 || cmdindex == 80 || cmdindex == 81 ||
                             cmdindex == 136 || cmdindex == 137 || cmdindex == (int)TCmdSet.INV)
                    {
                        // One-token AND and OR instructions and INV widen the open block by one
                        // token and need an open block.
                        if (mt >= 0)
                        {
                            MpsBlockBase[mt] = MpsBlockBase[mt] + tokenlen;
                        }
                        else
                        {
                            GetErr = true;
                            break;
                        }
                    }
                    else if (cmdindex >= 96 && cmdindex <= 107)
                    {
                        if (mt >= 0)
                        {
                            i = CmdInfo.CommandWide[cmdindex] & 0x0f;
                            if ((CmdInfo.CommandWide[cmdindex] & 0x10) == 0x10)
                            {
                                i = (i * 2) - 1;
                            }
                            MpsBlockBase[mt] = MpsBlockBase[mt] + i * tokenlen;
                        }
                        else
                        {
                            GetErr = true;
                            break;
                        }
                    }
                    else if (cmdindex >= 108 && cmdindex <= 111)
                    {
                        i = CmdInfo.CommandWide[cmdindex] & 0x0f;
                        if ((CmdInfo.CommandWide[cmdindex] & 0x10) == 0x10)
                        {
                            i = (i * 2) - 1;
                        }
                        if (MpsBlockBase[mt] < i * tokenlen)
                        {
                            MpsBlockBase[mt] = i * tokenlen;
                        }
                    }
                    else if (cmdindex == (int)TCmdSet.VRT || cmdindex == (int)TCmdSet.DVRT)
                    {
                        // A table after an output ends the scan before the table; otherwise it
                        // must come first in its network and takes a full-width row of its own.
                        if (ismpsinput)
                        {
                            break;
                        }
                        if (mp > 0 || mpsstore > 0 || mt != -1)
                        {
                            GetErr = true;
                            break;
                        }
                            
                        mt = mt + 1;
                        MpsBlockBase[mt] = linesize;
                        MpsBlockWide[mt] = linesize;
                        end = endcode + GetCommandLenFromCode(MLCCode, endcode, cmdindex);
                        break;
                    }
                    else if (cmdindex == (int)TCmdSet.BMPS)
                    {
                        if (mps + 1 >= MAXLDCMDTIME)
                        {
                            GetErr = true;
                            break;
                        }
                        mps = mps + 1;
                        // MPS saves the current width, and MRD and MPP restore it, so each branch
                        // is measured from the push point; MPP also pops.
                        MpsBlockStore[mps] = MpsBlockBase[mt];
                    }
                    else if (cmdindex == (int)TCmdSet.BMRD || cmdindex == (int)TCmdSet.BMPP)
                    {
                        MpsBlockBase[mt] = MpsBlockStore[mps];
                        if (cmdindex == (int)TCmdSet.BMPP)
                        {
                            mps = mps - 1;
                        }
                    }
                    else if (cmdindex == (int)TCmdSet.ORB || cmdindex == (int)TCmdSet.ANB)
                    {
                        // ANB adds the two widths (series) and ORB keeps the larger (parallel);
                        // the top entry is cleared and the open count drops, which fails when no
                        // block is left to merge into.
                        if (mt >= 1)
                        {
                            if (cmdindex == (int)TCmdSet.ANB)
                            {
                                MpsBlockBase[mt - 1] = MpsBlockBase[mt - 1] + MpsBlockBase[mt];
                            }
                            else
                            {
                                MpsBlockBase[mt - 1] = Math.Max(MpsBlockBase[mt - 1], MpsBlockBase[mt]);
                            }
                        }
                        MpsBlockBase[mt] = 0;
                        MpsBlockWide[mt] = 0;
                        mt = mt - 1;
                        if (!ismpsinput)
                        {
                            if (mp >= 2)
                            {
                                mp = mp - 1;
                            }
                            else
                            {
                                GetErr = true;
                                break;
                            }
                        }
                        else
                        {
                            if (mpsstore >= 1)
                            {
                                mpsstore = mpsstore - 1;
                            }
                            else
                            {
                                GetErr = true;
                                break;
                            }
                        }
                    }
                    else if (cmdindex == (int)TCmdSet.LBLI || cmdindex == (int)TCmdSet.LBLP)
                    {
                        // A label ends the scan before itself if an output came first; otherwise
                        // it must stand alone and end forms its own network.
                        if (ismpsinput)
                        {
                            break;
                        }
                        if (mp > 0)
                        {
                            GetErr = true;
                            break;
                        }
                        end = endcode + GetCommandLenFromCode(MLCCode, endcode, cmdindex);
                        break;
                    }
                    else if (cmdindex == 18 || cmdindex == (int)TCmdSet.END || (cmdindex >= 26 && cmdindex <= 32))
                    {
                        // These instructions end the scan: after an output they start the next
                        // network; on their own they form one and may not follow an open block.
                        if (ismpsinput)
                        {
                            mt = mt + 1;
                            MpsBlockBase[mt] = linesize;
                            MpsBlockWide[mt] = linesize;
                            break;
                        }
                        if (mp > 0)
                        {
                            GetErr = true;
                            break;
                        }
                        end = endcode + GetCommandLenFromCode(MLCCode, endcode, cmdindex);
                        break;
                    }
                    else if (cmdindex == 6 || cmdindex == 140)
                    {
                        i = 1;
                        // The first output sets end after itself. A later output extends end only
                        // while a single block is open and none was opened after the first output;
                        // otherwise the scan stops with end after the last accepted output.
                        if (!ismpsinput)
                        {
                            if (mt >= 0)
                            {
                                if (MpsBlockWide[mt] < MpsBlockBase[mt] + i * tokenlen)
                                {
                                    MpsBlockWide[mt] = MpsBlockBase[mt] + i * tokenlen;
                                }
                                end = endcode + GetCommandLenFromCode(MLCCode, endcode, cmdindex);
                                ismpsinput = true;
                            }
                            else
                            {
                                MainData.ladderErrorfg = true;
                                GetErr = true;
                                break;
                            }
                        }
                        else
                        {
                            if (mt >= 0)
                            {
                                if (MpsBlockWide[mt] < MpsBlockBase[mt] + i * tokenlen)
                                {
                                    MpsBlockWide[mt] = MpsBlockBase[mt] + i * tokenlen;
                                }
                                if (mp != 1 || mpsstore != 0)
                                {
                                    break;
                                }
                                end = endcode + GetCommandLenFromCode(MLCCode, endcode, cmdindex);
                            }
                            else
                            {
                                MainData.ladderErrorfg = true;
                                break;
                            }
                        }
                    }
                    else if (cmdindex == 7 || (cmdindex >= 141 && cmdindex <= 144) ||
                             (cmdindex >= 17 && cmdindex <= 77) || (cmdindex >= 122 && cmdindex <= 133))
                    {
                        i = CmdInfo.CommandWide[cmdindex] & 0x0f;
                        if ((CmdInfo.CommandWide[cmdindex] & 0x10) == 0x10)
                        {
                            i = (i * 2) - 1;
                        }
                        if (!ismpsinput)
                        {
                            if (mt >= 0)
                            {
                                if (MpsBlockWide[mt] < MpsBlockBase[mt] + i * tokenlen)
                                {
                                    MpsBlockWide[mt] = MpsBlockBase[mt] + i * tokenlen;
                                }
                                end = endcode + GetCommandLenFromCode(MLCCode, endcode, cmdindex);
                                ismpsinput = true;
                            }
                            else
                            {
                                MainData.ladderErrorfg = true;
                                GetErr = true;
                                break;
                            }
                        }
                        else
                        {
                            if (mt >= 0)
                            {
                                if (MpsBlockWide[mt] < MpsBlockBase[mt] + i * tokenlen)
                                {
                                    MpsBlockWide[mt] = MpsBlockBase[mt] + i * tokenlen;
                                }
                                if (mp != 1 || mpsstore != 0)
                                {
                                    break;
                                }
                                end = endcode + GetCommandLenFromCode(MLCCode, endcode, cmdindex);
                            }
                            else
                            {
                                MainData.ladderErrorfg = true;
                                break;
                            }
                        }
                    }
                    endcode = endcode + GetCommandLenFromCode(MLCCode, endcode, cmdindex);
                }
                else
                {
                    GetErr = true;
                }
            }
            // If the scan reached the end of the code, the network ends there.
            if (endcode >= MLCCode.Length)
            {
                end = MLCCode.Length;
            }
            // The row width is the widest row of the bottom block when it exceeds linesize. For
            // example LD (5) plus a 3-token comparison AND (15) plus an 8-token function (40)
            // gives 60.
            if (MpsBlockWide[0] > linesize)
            {
                linelength = MpsBlockWide[0];
            }
            else
            {
                linelength = linesize;
            }
            return GetErr;
        }
        /// <summary>
        /// Check if multiOut line for Relay. 
        /// </summary>
        /// <param name="memx"></param>
        /// <param name="linelength"></param>
        /// <param name="LdMem"></param>
        /// <returns></returns>
        private bool hasOutputLine(int memx, int linelength, byte[] LdMem)
        {
            // True when the last token is an output or any of the last six tokens holds a
            // function; with 50-byte rows that checks columns 20 to 45.
            if ((LdMem[memx * linelength + linelength - tokenlen + relaystate] & 0xf0) == OutRy)
            {
                return true;
            }
            for (int i = 6; i >= 1; i--)
            {
                if ((LdMem[memx * linelength + linelength - tokenlen * i + relaystate] & 0xf0) == SpecFun)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Get the PLC line Label that is supposed uniq data only.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="CmdIndex"></param>
        /// <param name="CompileData"></param>
        /// <returns></returns>
        private bool isLabelDuplicate(int line, int CmdIndex, 
            LadderDataStruct CompileData)
        {
            if (CmdIndex == 8)
            {
                for (int i = 0; i < CompileData.Ladder_LABEL_P.Length; i++)
                {
                    if (CompileData.Ladder_LABEL_P[i] == line)
                    {
                        return true;
                    }
                }
            }
            else if (CmdIndex == 9)
            {
                for (int i = 0; i < CompileData.Ladder_LABEL_I.Length; i++)
                {
                    if (CompileData.Ladder_LABEL_I[i] == line)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Get the byte of the token at the given location and state.
        /// </summary>
        private byte GetLdMemType(int memx, int memy, int state, int linelength, byte[] LdMem)
        {
            // Row 10000 reads as 0, the same as the default LadMaxLine, so a probe of that row
            // reads as empty.
            if (memx == 10000)
            {
                return 0;
            }
            return LdMem[memx * linelength + memy + state];
        }
        /// <summary>
        /// Revise the cornor type of the token by its neighbours.
        /// </summary>
        /// <param name="memx"></param>
        /// <param name="memy"></param>
        /// <param name="linelength"></param>
        /// <param name="LdMem"></param>
        /// <param name="isReviseNextLine"></param>
        private void revisecornor(int memx, int memy, int linelength, ref byte[] LdMem, bool isReviseNextLine)
        {
            // Builds four flags: 0x1000 a line comes down from the row above, 0x0100 this cell
            // links down to a row below, 0x0010 the left neighbour carries a line, 0x0001 this
            // cell holds an element. Operand, comment and table cells are left untouched.
            ushort cornor = 0;
            if (isLdMemType(memx, memy, relaystate, 0xf0, Spectoken, linelength, LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, Token32bs, linelength, LdMem) ||
                isLdMemType(memx, memy, ladstate, 0xf0, ladcmtState, linelength, LdMem) ||
                isLdMemType(memx, memy, ladstate, 0xf0, ladtblState, linelength, LdMem))
            {
                return;
            }
            //upper line
            if (memx >= 1 &&
                !isLdMemType(memx, memy, relaystate, 0xf0, Spectoken, linelength, LdMem) &&
                !isLdMemType(memx, memy, relaystate, 0xf0, Token32bs, linelength, LdMem) &&
                !isLdMemType(memx - 1, 0, ladstate, 0xf0, ladcmtState, linelength, LdMem) &&
                !isLdMemType(memx - 1, 0, ladstate, 0xf0, ladtblState, linelength, LdMem))
            {
                if (isLdMemType(memx - 1, memy, relayname, 0xf0, Dcorvline, linelength, LdMem) ||
                    isLdMemType(memx - 1, memy, relaystate, 0xf0, Vline, linelength, LdMem))
                {
                    cornor |= 0x1000;
                }
            }
            //lower line
            if (memx + 1 < LdMem.Length / linelength)
            {
                if (!isLdMemType(memx + 1, memy, relaystate, 0xf0, Spectoken, linelength, LdMem) &&
                    !isLdMemType(memx + 1, memy, relaystate, 0xf0, Token32bs, linelength, LdMem) &&
                    !isLdMemType(memx + 1, 0, ladstate, 0xf0, ladcmtState, linelength, LdMem) &&
                    !isLdMemType(memx + 1, 0, ladstate, 0xf0, ladtblState, linelength, LdMem))
                {
                    if (isLdMemType(memx, memy, relayname, 0xf0, Dcorvline, linelength, LdMem) ||
                        isLdMemType(memx, memy, relaystate, 0xf0, Vline, linelength, LdMem))
                    {
                        cornor |= 0x0100;
                    }
                }
                else if (isLdMemType(memx, memy, relayname, 0xf0, Dcorvline, linelength, LdMem))
                {
                    LdMem[memx * linelength + memy + relayname] &= 0x0f;
                    cornor &= 0xF0FF;
                }
            }
            //left token
            if (memy >= tokenlen)
            {
                if (isLdMemType(memx, memy - tokenlen, relaystate, 0xf0, OpenRy, linelength, LdMem) ||
                    isLdMemType(memx, memy - tokenlen, relaystate, 0xf0, CloseRy, linelength, LdMem) ||
                    isLdMemType(memx, memy - tokenlen, relaystate, 0xf0, LdtuRy, linelength, LdMem) ||
                    isLdMemType(memx, memy - tokenlen, relaystate, 0xf0, LdtdRy, linelength, LdMem) ||
                    isLdMemType(memx, memy - tokenlen, relaystate, 0xf0, StateRy, linelength, LdMem) ||
                    isLdMemType(memx, memy - tokenlen, relaystate, 0xf0, Hline, linelength, LdMem) ||
                    isLdMemType(memx, memy - tokenlen, relaystate, 0xf0, InvRy, linelength, LdMem) ||
                    isLdMemType(memx, memy - tokenlen, relaystate, 0xf0, CmpRy, linelength, LdMem) ||
                    isLdMemType(memx, memy - tokenlen, relaystate, 0xf0, SpecFun, linelength, LdMem) ||
                    isLdMemType(memx, memy - tokenlen, relaystate, 0xf0, Spectoken, linelength, LdMem) ||
                    isLdMemType(memx, memy - tokenlen, relaystate, 0xf0, Token32bs, linelength, LdMem) ||
                    isLdMemType(memx, memy - tokenlen, relaystate, 0xf0, Reline, linelength, LdMem))
                {
                    cornor |= 0x0010;
                }
            }
            //current token
            if (isLdMemType(memx, memy, relaystate, 0xf0, OpenRy, linelength, LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, CloseRy, linelength, LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, LdtuRy, linelength, LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, LdtdRy, linelength, LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, OutRy, linelength, LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, Hline, linelength, LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, InvRy, linelength, LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, CmpRy, linelength, LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, SpecFun, linelength, LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, Spectoken, linelength, LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, Token32bs, linelength, LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, Reline, linelength, LdMem))
            {
                cornor |= 0x0001;
            }

            byte cornortype;
            bool hasvline;
            // The flags choose the corner code. For example a horizontal line with a contact on
            // its left and a line from above gives 0x1011, Cornor_UvDh. Flags 0, 0x0010 and 0x1000
            // clear the corner; combinations not listed keep it.
            switch (cornor)
            {
                case 0x0000:
                case 0x0010:
                case 0x1000:
                    LdMem[memx * linelength + memy + relaystate] &= 0xf0;
                    return;
                case 0x0100:
                case 0x1100:
                    cornortype = Cornor_vl;
                    hasvline = true;
                    break;
                case 0x0001:
                case 0x0011:
                    cornortype = Cornor_hl;
                    hasvline = false;
                    break;
                case 0x1010:
                    cornortype = Cornor_RD;
                    hasvline = false;
                    break;
                case 0x0110:
                    cornortype = Cornor_RU;
                    hasvline = true;
                    break;
                case 0x0101:
                    cornortype = Cornor_LU;
                    hasvline = true;
                    break;
                case 0x1001:
                    cornortype = Cornor_LD;
                    hasvline = false;
                    break;
                case 0x1011:
                    cornortype = Cornor_UvDh;
                    hasvline = false;
                    break;
                case 0x1110:
                    cornortype = Cornor_LhRv;
                    hasvline = true;
                    break;
                case 0x0111:
                    cornortype = Cornor_UhDv;
                    hasvline = true;
                    break;
                case 0x1101:
                    cornortype = Cornor_LvRh;
                    hasvline = true;
                    break;
                case 0x1111:
                    cornortype = Cornor_Cros;
                    hasvline = true;
                    break;
                default:
                    return;
            }
            SetLdMemType(memx, memy, relaystate, 0xf0, cornortype, linelength, ref LdMem);
            // Corners with a downward line also set the link flag and, when asked, revise the row
            // below, so a change cascades down a vertical run.
            if (hasvline)
            {
                SetLdMemType(memx, memy, relayname, 0x0f, Dcorvline, linelength, ref LdMem);
                if (memx + 1 < LadMaxLine && isReviseNextLine)
                {
                    revisecornor(memx + 1, memy, linelength, ref LdMem, isReviseNextLine);
                }
            }
        }
        /// <summary>
        /// Set the value to the token byte after masking it.
        /// </summary>
        private void SetLdMemType(int memx, int memy, int state, byte markbyte, byte value, int linewidth, ref byte[] ldmem)
        {
            // The byte is masked first, so adding the value acts as setting those bits when the
            // value fits in the cleared bits. For example mask 0x0f and value 0x50 on 0x63 give
            // 0x53.
            ldmem[memx * linewidth + memy + state] &= markbyte;
            ldmem[memx * linewidth + memy + state] += value;
        }
        /// <summary>
        /// Check whether the masked token byte equals the value.
        /// </summary>
        private bool isLdMemType(int memx, int memy, int state, byte markbyte, byte value, int linelength, byte[] LdMem)
        {
            if ((GetLdMemType(memx, memy, state, linelength, LdMem) & markbyte) == value)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Detect the token is empty or not.
        /// </summary>
        private bool isEmptyToken(int memx, int memy, int linelength, byte[] LdMem)
        {
            // True only when all tokenlen bytes of the token are zero.
            for (int i = 0; i < tokenlen; i++)
            {
                if (LdMem[memx * linelength + memy + i] != 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Transform the decoded items from SegInfoList and add the items to the LdMem.
        /// </summary>
        /// <param name="codeoffset"></param>
        /// <param name="listBlockRange"></param>
        /// <param name="CompileData"></param>
        private void AddSegmentComment(int codeoffset, ref List<LadBlockRange> listBlockRange,
            ref LadderDataStruct CompileData)
        {
            // A copy is iterated because matching records are removed from SegInfoList in the
            // loop. Each comment whose offset is at or before codeoffset gets a new row before the
            // network; for example two comments recorded at offset 0 give two rows before the
            // first network.
            List<SegmentCommentReocrd> SegInfoListtemp = new List<SegmentCommentReocrd>(SegInfoList);
            foreach (SegmentCommentReocrd SegInfoItem in SegInfoListtemp)
            {
                if (SegInfoItem.offset <= codeoffset)
                {
                    LadBlockRange newBRItem = newLadBlock(ref listBlockRange);
                    Array.Copy(SegInfoItem.comment, 0, CompileData.LdMem, 
                      newBRItem.UR_x * linesize, linesize);
                    SegInfoList.Remove(SegInfoItem);
                }
            }
            SegInfoListtemp.Clear();
            SegInfoListtemp = null;
        }
        /// <summary>
        /// Add a block to the networkarea
        /// </summary>
        /// <param name="listNetRange"></param>
        /// <param name="br"></param>
        private void AddBlocktoNetworkRange( 
                         ref List<LadBlockRange> listNetRange, LadBlockRange br)
        {
            LadBlockRange refbr = new LadBlockRange();
            if (listNetRange.Count > 0)
            {
                // The block's rows, relative to its scratch buffer, become absolute rows by adding
                // the row after the last placed block. For example last DL_x 7 and block rows 0 to
                // 2 give rows 8 to 10.
                refbr.SetData(listNetRange[0].DL_x + 1 + br.UR_x, br.UR_y,
                    listNetRange[0].DL_x + 1 + br.DL_x, br.DL_y,
                    listNetRange[0].DL_x + 1 + br.Cur_x, br.Cur_y);
            }
            else
            {
                refbr.SetData(br.UR_x, br.UR_y, br.DL_x, br.DL_y, br.Cur_x, br.Cur_y);
            }
            listNetRange.Insert(0, refbr);
        }

        /// <summary>
        /// Decode the label line and check its accuracy.
        /// </summary>
        /// <param name="CmdIndex"></param>
        /// <param name="LabNum"></param>
        /// <param name="listNetRange"></param>
        /// <param name="CompileData"></param>
        /// <returns></returns>
        private bool SetCompileLabelLine(int CmdIndex,int LabNum,
            List<LadBlockRange> listNetRange, ref LadderDataStruct CompileData)
        {
            // The label's row is the one after the last placed block, or 0 when nothing has been
            // placed; LabNum indexes the label table and must be within its size.
            int tag = 0;
            bool GetErr = false;
            if (listNetRange.Count > 0)
            {
                tag = listNetRange[0].DL_x + 1;
            }
            if (!isLabelDuplicate(tag, CmdIndex, CompileData))
            {
                if (CmdIndex == (int)TCmdSet.LBLP)
                {
                    CompileData.Ladder_LABEL_P[LabNum] = tag;
                }
                else if (CmdIndex == (int)TCmdSet.LBLI)
                {
                    CompileData.Ladder_LABEL_I[LabNum] = tag;
                }
            }
            else
            {
                GetErr =  true;
            }
            return GetErr;
        }
    }
}
