/*
 * Edits a ladder program held in LdData.LdMem, a flat byte array of 50-byte lines made of ten
 * 5-byte tokens, and keeps labels, table records, row comments, undo snapshots and the list of
 * edited line ranges in step with each change. The input, delete, cut, paste and insert actions
 * push undo snapshots, change LdMem through shared low-level helpers, mark the touched networks in
 * EditRangeList, set MainData.DataChangeFg and clear MainData.CompileFg. After writes,
 * revisecornor derives a token's corner shape from its four neighbours and passes changes down
 * vertical lines. A row too long for one line continues on a later line through a pair of Reline
 * markers sharing a number; inserting into such a network merges the pieces into wide rows, shifts
 * them and splits them again. Clipboard transfer serializes a LadderCopyObject with
 * BinaryFormatter and reads it back through CopyObjectBinder, which limits the types that may be
 * bound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Drawing;
using CNCNetLib;
namespace MLCEditor
{
    /// <summary>
    /// An instance is bound to one Ladder (LDB) and reads and writes that ladder's own LdData,
    /// Device and CmdInfo objects, so every change lands in the same arrays LDB holds.
    /// </summary>
    [Serializable]
    public class LadderEditAction
    {
        /// <summary>
        /// Inclusive line ranges (StartLine..EndLine) that edits have touched; EditRangeModify
        /// widens and joins entries, and EditRangeInsertModify and EditRangeDelLine shift them when
        /// lines are inserted or removed so they keep covering the same networks.
        /// </summary>
        public List<TLadRange> EditRangeList;
        private Ladder LDB = null;
        /// <summary>
        /// Ladder snapshots for undo and redo; the editing actions push one through LadderUndoAdd
        /// before they change LdMem.
        /// </summary>
        private Ladder_UndoRedo UndoRedo = null;
        /// <summary>
        /// Separate snapshot stack for LDB.Comment.dsRowCmt, pushed right after each ladder
        /// snapshot because inserting and deleting lines also changes the row comments.
        /// </summary>
        private RowComment_UnRedo RowCommentUndoRedo = null;
        private LadderDataStruct LdData = null;
        private DeviceCollection Device = null;
        private MLCCommandCollection CmdInfo = null;
        public const byte D_Hex = 0x10;
        public const byte Pulse = 0x20;
        /// <summary>
        /// Line limit of the program; revisecornor, AbleToInsertLine and fillinmem compare against
        /// it, while other checks in this class use the literal 10000 for the same bound.
        /// </summary>
        private int LadMaxLine = 10000;

        private int tokenlen = 5;
        private int linesize = 50;

        /// <summary>
        /// Byte offsets inside a token, several names sharing one offset. Byte 0 of a line's first
        /// token carries the line state in its high nibble; byte 1 holds the token type in its high
        /// nibble and the corner shape in its low nibble; byte 2 holds the down-line flag or index
        /// register in its high nibble and the device kind in its low nibble; bytes 3 and 4 hold
        /// the low 16 bits of the device number.
        /// </summary>
        public const int tokenstate = 0;
        public const int ladstate = 0;
        public const int cornorstate = 1;
        public const int relaystate = 1;
        public const int relayvline = 2;
        public const int relayname = 2;
        public const int relaylownum = 3;
        public const int relayhighnum = 4;

        /// <summary>
        /// Value of the east bit in the neighbour mask built by revisecornor; the other directions
        /// use 0x10 (west), 0x100 (south) and 0x1000 (north).
        /// </summary>
        private const byte ladpass = 1;
        private const byte ladunpass = 0;
        /// <summary>
        /// Line states for the high nibble of byte 0 of a line's first token; ladderState (0) also
        /// stands for a cleared nibble. Dcorvline has the same value as ladcmtState, so tests of
        /// byte 0 against Dcorvline pick out comment lines.
        /// </summary>
        public const byte ladderState = 0x00;
        public const byte ladcmtState = 0x10;
        public const byte ladtblState = 0x20;
        //Vline Type.
        public const byte Dcorvline = 0x10;
        public const byte tokenunvline = 0x00;

        //Token Type
        private const byte OpenRy = 0x10;
        /// <summary>
        /// Token types for the high nibble of byte 1. Reline marks a row end continued on another
        /// line, or the start of that continuation; Spectoken and Token32bs are operand tokens
        /// after a SpecFun or CmpRy head, Token32bs being the second token of a 32-bit operand; TBL
        /// fills the last two columns of table lines after the first.
        /// </summary>
        private const byte CloseRy = 0x20;
        private const byte OutRy = 0x30;
        private const byte SpecFun = 0x40;
        private const byte Hline = 0x50;
        private const byte Vline = 0x60;
        private const byte Reline = 0x70;
        private const byte Spectoken = 0x80;
        private const byte Token32bs = 0x90;
        private const byte StateRy = 0xA0;
        private const byte LdtuRy = 0xB0;
        private const byte LdtdRy = 0xC0;
        private const byte InvRy = 0xD0;
        private const byte CmpRy = 0xE0;
        private const byte TBL = 0xF0;


        /// <summary>
        /// Device kinds for the low nibble of byte 2, as TexttoladType produces them from the
        /// device letter; for example 'D' gives Relay_d. Relay_k and Relay_f are the kinds whose
        /// 32-bit operands carry a second 16-bit half.
        /// </summary>
        private const byte Relay_c = 0x01;
        private const byte Relay_d = 0x02;
        private const byte Relay_f = 0x03;
        private const byte Relay_k = 0x04;
        private const byte Relay_m = 0x05;

        private const byte Relay_a = 0x06;
        private const byte Relay_t  = 0x07;
        private const byte Relay_v  = 0x08;
        private const byte Relay_x  = 0x09;
        private const byte Relay_y  = 0x0A;

        private const byte Relay_z  = 0x0B;
        private const byte Relay_p  = 0x0C;
        private const byte Relay_n  = 0x0D;
        private const byte Relay_i  = 0x0E;

        /// <summary>
        /// Corner shapes for the low nibble of byte 1; revisecornor picks one from which of the
        /// four neighbours connect, e.g. west plus east gives Cornor_hl and all four give
        /// Cornor_Cros.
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

        //Special Token
        private const int SpecFunTkSt = 0;
        private const int SpecTkDH = 0;
        private const int SpecTk_K = 1;
        private const int SpecTokenSt = 1;
        private const int SpecTkVZ = 2;
        private const int SpecTkVZ7 = 0;
        private const int SpecTkname = 2;
        //Vline state V0(32), Z0(48), V1(64), Z1(80),V2(96),Z2(112),V3(128),Z3(144),V4(160),Z4(176),V5(192),Z5(208),V6(224),Z6(240),V7(64),Z7(128)
        private const byte SptkV0 = 0x20;
        /// <summary>
        /// The index suffixes V0..Z6 are added to the high nibble of byte 2 by TexttoladType; V7
        /// and Z7 are added to byte 0 instead, so their values do not collide with V1 and V3 in
        /// byte 2.
        /// </summary>
        private const byte SptkZ0 = 0x30;
        private const byte SptkV1 = 0x40;
        private const byte SptkZ1 = 0x50;
        private const byte SptkV2 = 0x60;
        private const byte SptkZ2 = 0x70;
        private const byte SptkV3 = 0x80;
        private const byte SptkZ3 = 0x90;
        private const byte SptkV4 = 0xA0;
        private const byte SptkZ4 = 0xB0;
        private const byte SptkV5 = 0xC0;
        private const byte SptkZ5 = 0xD0;
        private const byte SptkV6 = 0xE0;
        private const byte SptkZ6 = 0xF0;
        private const byte SptkV7 = 0x40;
        private const byte SptkZ7 = 0x80;
        //In editcommand_datalist
        private const int NoSign = -1;
        /// <summary>
        /// CmdType codes that LadderInputVerify returns and input_process and fillinmem switch on.
        /// CmpSign (10) also serves as the lower bound of a numeric range test in
        /// LadderInputVerify.
        /// </summary>
        private const int LdOpen = 0;
        private const int LdClose = 1;
        private const int LdPulse = 2;
        private const int LdFall = 3;
        private const int AppSign = 4;
        private const int OutSign = 5;
        private const int StlSign = 6;
        private const int HlineSign = 7;
        private const int VlineSign = 8;
        private const int InvSign = 9;
        private const int CmpSign = 10;
        private const int Lab_P_Sign = 11;
        private const int Lab_I_Sign = 12;

        /// <summary>
        /// Takes LdData, Device and CmdInfo from ld, so ld must have them set before this instance
        /// is built; the two undo stacks are created here for this ladder.
        /// </summary>
        public LadderEditAction(Ladder ld)
        {
            EditRangeList = new List<TLadRange>();

            LDB = ld;
            LdData = LDB.LdData;
            Device = LDB.Device;
            CmdInfo = LDB.CmdInfo;
            UndoRedo = new Ladder_UndoRedo(LDB);
            RowCommentUndoRedo = new RowComment_UnRedo();
        }
        ~LadderEditAction()
        {
            EditRangeList = null;
        }

        //Restricts the types that may be read back from clipboard data
        private sealed class CopyObjectBinder : SerializationBinder
        {
            /// <summary>
            /// Called by BinaryFormatter for each type named in the stream. Only the assembly names
            /// of this program, mscorlib, System.Drawing and CNCNetLib are accepted, the delegate
            /// serialization holder is refused by name, then the type is loaded with throwOnError
            /// true and checked by IsPermittedType. Each refusal throws SerializationException,
            /// which ToPasteBlock catches and shows in a message box.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                // AssemblyName parses the full display name so only the simple name is compared;
                // version, culture and key token play no part.
                string name = new AssemblyName(assemblyName).Name;
                if (name != typeof(LadderEditAction).Assembly.GetName().Name
                    && name != "mscorlib"
                    && name != "System.Drawing"
                    && name != "CNCNetLib")
                    throw new SerializationException("Unexpected type in clipboard data: " + typeName);
                if (typeName.StartsWith("System.DelegateSerializationHolder"))
                    throw new SerializationException("Unexpected type in clipboard data: " + typeName);
                // An unknown type name makes Type.GetType throw here instead of returning null.
                Type type = Type.GetType(typeName + ", " + assemblyName, true);
                if (!IsPermittedType(type))
                    throw new SerializationException("Unexpected type in clipboard data: " + typeName);
                return type;
            }

            /// <summary>
            /// Checks a resolved type recursively. An array is judged by its element type,
            /// delegates are refused, and a closed generic passes only when each type argument
            /// passes and its open definition passes. Types from this assembly or CNCNetLib pass;
            /// System.Drawing allows only value types; the core library allows primitives, enums,
            /// string, decimal, DateTime, TimeSpan, Guid, Nullable&lt;&gt; and the two collection
            /// namespaces.
            /// </summary>
            private static bool IsPermittedType(Type type)
            {
                if (type.HasElementType)
                    return IsPermittedType(type.GetElementType());
                if (typeof(Delegate).IsAssignableFrom(type))
                    return false;
                // Example: List<Point> checks Point (a System.Drawing struct, allowed) and then
                // List<> itself, which is in System.Collections.Generic of the core library.
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                {
                    foreach (Type arg in type.GetGenericArguments())
                    {
                        if (!IsPermittedType(arg))
                            return false;
                    }
                    type = type.GetGenericTypeDefinition();
                }
                string asm = type.Assembly.GetName().Name;
                if (asm == typeof(LadderEditAction).Assembly.GetName().Name || asm == "CNCNetLib")
                    return true;
                // From System.Drawing only structs such as Point pass.
                if (asm == "System.Drawing")
                    return type.IsValueType;
                if (type.Assembly == typeof(object).Assembly)
                    return type.IsPrimitive || type.IsEnum
                        || type == typeof(string) || type == typeof(decimal)
                        || type == typeof(DateTime) || type == typeof(TimeSpan)
                        || type == typeof(Guid) || type == typeof(Nullable<>)
                        || type.Namespace == "System.Collections"
                        || type.Namespace == "System.Collections.Generic";
                return false;
            }
        }

        private void SetLabelLocation(string lab, int line)
        {
            if (lab[0] == 'P')
            {
                int id = Convert.ToInt32(lab.Substring(1));
                LdData.Ladder_LABEL_P[id] = line;
            }
            else if (lab[0] == 'I')
            {
                int id = Convert.ToInt32(Device.ConvertLabelI(lab, 0).Substring(1));
                LdData.Ladder_LABEL_I[id] = line;
            }
        }
        private bool isDuplicateLabel(string lab, int line)
        {
            bool ret;
            if (lab[0] == 'P')
            {
                int id = Convert.ToInt32(lab.Substring(1));
                if (LdData.Ladder_LABEL_P[id] == -1 || (LdData.Ladder_LABEL_P[id] == 65535) || LdData.Ladder_LABEL_P[id] == line)
                {
                    EraseLabel(line);
                    ret = true;
                }
                else
                    ret = false;
            }
            else if (lab[0] == 'I')
            {
                int id;
                lab = Device.ConvertLabelI(lab, 0);
                id = Convert.ToInt32(lab.Substring(1));
                if ((LdData.Ladder_LABEL_I[id] == -1) || (LdData.Ladder_LABEL_I[id] == 65535) || LdData.Ladder_LABEL_I[id] == line)
                {
                    EraseLabel(line);
                    ret = true;
                }
                else
                    ret = false;
            }
            else
                ret = false;
            return ret;
        }
        private void EraseLabel(int labline)
        {
            for (int i = 0; i < LdData.Ladder_LABEL_P.Length; i++)
            {
                if (LdData.Ladder_LABEL_P[i] == labline)
                {
                    LdData.Ladder_LABEL_P[i] = -1;
                    break;
                }
            }
            for (int i = 0; i < LdData.Ladder_LABEL_I.Length; i++)
            {
                if (LdData.Ladder_LABEL_I[i] == labline)
                {
                    LdData.Ladder_LABEL_I[i] = -1;
                    break;
                }
            }
        }
        private void InsertLine_ModifyLabel(int memx, int insert_num)
        {
            int i = 0;
            for (i = 0; i < LdData.Ladder_LABEL_P.Length; i++)
            {
                if (LdData.Ladder_LABEL_P[i] != -1 && LdData.Ladder_LABEL_P[i] >= memx)
                {
                    LdData.Ladder_LABEL_P[i] += insert_num;
                }
            }
            for (i = 0; i < LdData.Ladder_LABEL_I.Length; i++)
            {
                if (LdData.Ladder_LABEL_I[i] != -1 && LdData.Ladder_LABEL_I[i] >= memx)
                {
                    LdData.Ladder_LABEL_I[i] += insert_num;
                }
            }
        }
        private void DeleteLine_ModifyLabel(int line, int delete_num)
        {
            int i = 0;
            for (i = line; i < (line + delete_num); i++)
            {
                EraseLabel(i);
            }

            for (i = 0; i < LdData.Ladder_LABEL_P.Length; i++)
            {
                if (LdData.Ladder_LABEL_P[i] != -1 && LdData.Ladder_LABEL_P[i] >= (line + delete_num))
                {
                    LdData.Ladder_LABEL_P[i] -= delete_num;
                }
            }
            for (i = 0; i < LdData.Ladder_LABEL_I.Length; i++)
            {
                if (LdData.Ladder_LABEL_I[i] != -1 && LdData.Ladder_LABEL_I[i] >= (line + delete_num))
                {
                    LdData.Ladder_LABEL_I[i] -= delete_num;
                }
            }
        }

        /// <summary>
        /// Writes an instruction already checked by LadderInputVerify at (memx, memy), CmdType
        /// telling what kind it is, and moves the cursor; memx/memy are LdMem coordinates and
        /// cux/cuy pixel coordinates, all updated in place. Tables, insert mode and overwrite mode
        /// are dealt with before fillinmem writes the bytes.
        /// </summary>
        public void input_process(ref int memx, ref int memy, ref int cux, ref int cuy, string inputline, int CmdType)
        {
            int TableNum = -1;
            int TableSize = 0;

            // Snapshots are taken before anything changes; the early returns after a failed insert
            // still leave these snapshots on the stacks.
            LadderUndoAdd();
            RowCommentUndoAdd();

            // Table instruction: make sure a table record exists for this line, asking for its
            // values through TableInputDialog when it is new, then wipe the diagram lines so
            // fillinmem can draw the table again from its top line.
            if (isVRTCmdString(inputline))
            {
                string[] values = StringSplit(inputline);

                // Table entry count is 2 raised to the digits after the first character of the
                // third word; a third word "K3" gives 8 entries.
                int tblsize = (int)Math.Pow(2, Convert.ToInt32(values[2].Substring(1)));
                TblDataStruct Data;

                if ((Data = MainData.TblDataList.GetItem(memx, true)) == null)
                {
                    // LadderAddTblStruct builds the record without storing it; the dialog edits it
                    // and the record the dialog returns is what goes into TblDataList.
                    if ((Data = LadderAddTblStruct(values[0], memx, tblsize)) != null)
                    {
                        TableInputDialog tableInputDialog = new TableInputDialog(Data);
                        tableInputDialog.ShowDialog();
                        MainData.TblDataList.Add(tableInputDialog.getTblDataStruct());
                    }
                }
                // Called again so that, when this line already belongs to a table, the stored
                // record is resized to tblsize; a record built here for a non-table line is
                // returned but not stored.
                LadderAddTblStruct(values[0], memx, tblsize);

                // Existing table diagram: all its lines are cleared and input moves to its top
                // line, column 0, where the new diagram starts.
                if (isVRTDiagram(memx, ref TableNum, ref TableSize))
                {
                    //Clear LadMem
                    Array.Clear(LdData.LdMem, TableNum * linesize, TableSize * linesize);
                    memx = TableNum; memy = 0;
                }
            }
            else if ((CmdType != Lab_I_Sign) && (CmdType != Lab_P_Sign))
            {
                // Any other non-label input over a table replaces it: its diagram lines and its
                // TblDataList entry are removed and input starts at the table's top line.
                if (isVRTDiagram(memx, ref TableNum, ref TableSize))
                {
                    //Clear LadMem
                    Array.Clear(LdData.LdMem, TableNum * linesize, TableSize * linesize);
                    MainData.TblDataList.RemoveAt(MainData.TblDataList.IndexOf(TableNum, true));
                    memx = TableNum; memy = 0;
                }
            }

            // LDB may adjust memx/memy here, as getComponentLen and the paste code also let it do,
            // before anything is written.
            LDB.GetSpecTokenFirst(ref memx, ref memy);

            switch (CmdType)
            {
                // Labels only record their line; LdMem is not touched.
                case Lab_I_Sign:
                case Lab_P_Sign:
                    SetLabelLocation(inputline, memx);
                    break;
                case HlineSign:
                case InvSign:
                    // Insert mode makes room by shifting the network right through InsertToken;
                    // when that fails nothing is written and the cursor stays.
                    if (MainData.InsertMode)
                    {
                        if (InsertToken(memx, memy, tokenlen) == 0)
                        {
                            MessageBox.Show(MainData.rmLang.GetString("Not Insert"), MainData.rmLang.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                        ClearFillArea(memx, memy, tokenlen);
                    fillinmem(inputline, ref memx, ref memy, ref cux, ref cuy, CmdType);
                    break;
                // A vertical line only changes flag bits of the current token, so no room is made
                // and nothing is cleared.
                case VlineSign:
                    fillinmem(inputline, ref memx, ref memy, ref cux, ref cuy, CmdType);
                    break;
                case LdOpen:
                case LdClose:
                case LdPulse:
                case LdFall:
                    if (MainData.InsertMode)
                    {
                        if (InsertToken(memx, memy, tokenlen) == 0)
                        {
                            MessageBox.Show(MainData.rmLang.GetString("Not Insert"), MainData.rmLang.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                        ClearFillArea(memx, memy, tokenlen);
                    fillinmem(inputline, ref memx, ref memy, ref cux, ref cuy, CmdType);
                    break;
                // Outputs and applied functions are right-aligned by fillinmem, which draws the
                // horizontal lines up to them itself.
                case OutSign:
                    fillinmem(inputline, ref memx, ref memy, ref cux, ref cuy, CmdType);
                    break;
                case AppSign:
                    fillinmem(inputline, ref memx, ref memy, ref cux, ref cuy, CmdType);
                    break;
                case CmpSign:
                    // Compare width in bytes: its token count from the command table times 5, e.g.
                    // 3 tokens give 15 bytes.
                    int SpecWide = GetSpecTokenLen(inputline) * tokenlen;
                    if (MainData.InsertMode)
                    {
                        if (InsertToken(memx, memy, SpecWide) == 0)
                        {
                            MessageBox.Show(MainData.rmLang.GetString("Not Insert"), MainData.rmLang.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    else
                        ClearFillArea(memx, memy, SpecWide);
                    fillinmem(inputline, ref memx, ref memy, ref cux, ref cuy, CmdType);
                    break;
            }
            // Common tail: mark the network as edited, wrap the cursor when it passed the line
            // end, drop any block selection and flag the program as changed and not compiled.
            EditRangeSet(memx);
            ReviseCursorCoord(ref memx, ref memy, ref cux, ref cuy);
            LDB.DisableLadderBlock();
            MainData.DataChangeFg = true;
            MainData.CompileFg = false;
        }

        /// <summary>
        /// Removes the down-line of the token at the cursor, moving to the head of a special
        /// function when the cursor is on one of its operands, then reshapes the corners of this
        /// token and the one below it.
        /// </summary>
        public void input_delvline(ref int memx, ref int memy)
        {
            if (isSpecToken(memx, memy))
            {      //If mouse_cursor on Special Token
                memy = getSpecStartLocation(memx, memy, linesize, LdData.LdMem);
            }
            LadderUndoAdd();
            RowCommentUndoAdd();
            LDB.DisableLadderBlock();
            MainData.DataChangeFg = true;
            MainData.CompileFg = false;

            // Type Vline is cleared only when present so other elements keep their type; the
            // down-line flag in byte 2 is cleared in every case.
            if (isLdMemType(memx, memy, relaystate, 0xF0, Vline))
                LdData.LdMem[memx * linesize + memy + 1] &= 0x0F;
            LdData.LdMem[memx * linesize + memy + 2] &= 0x0F;
            revisecornor(memx, memy);
            // The token below loses its north connection, so its corner is recomputed too.
            if (memx + 1 < 10000)
                revisecornor((memx + 1), memy);
            EditRangeSet(memx);
        }

        /// <summary>
        /// Turns line memx into a segment comment: the line is cleared, marked with ladcmtState in
        /// byte 0 and the encoded text stored from byte 1 on.
        /// </summary>
        public void input_SegmentComment(ref int memx, ref int memy, ref int cux, ref int cuy, string inputline)
        {
            LadderUndoAdd();
            RowCommentUndoAdd();
            //Reset Segment Comment
            while (MainData.MLCEncoding.GetByteCount(inputline) > (linesize - 1))
                inputline = inputline.Remove(inputline.Length - 1);
            // The text was cut one character at a time until its encoded form is at most 49 bytes,
            // the line minus the state byte; with an encoding that uses several bytes for a
            // character, one removal can free more than one byte.
            byte[] Cmdbyteline = MainData.MLCEncoding.GetBytes(inputline);

            Array.Clear(LdData.LdMem, memx * linesize, linesize);
            // Mask 0x0F keeps the low nibble (0 after the clear) and adds ladcmtState into the
            // high nibble.
            SetLdMemType(memx, 0, ladstate, 0x0F, ladcmtState);
            Array.Copy(Cmdbyteline, 0, LdData.LdMem, memx * linesize + 1, Cmdbyteline.Length);

            EditRangeSet(memx);
            ReviseCursorCoord(ref memx, ref memy, ref cux, ref cuy);
            LDB.DisableLadderBlock();
            MainData.DataChangeFg = true;
            MainData.CompileFg = false;
        }

        /// <summary>
        /// Checks input text for position (memx, memy) and picks the CmdType that input_process
        /// should use. Labels need memy == -5, the comment region column; instructions need memy
        /// &gt;= 0. A message is shown and false returned when the input is refused. For table
        /// instructions lines may already be inserted here, with their own undo snapshot.
        /// </summary>
        public bool LadderInputVerify(int memx, int memy, string inputline, ref int CmdType)
        {
            //Local Variable
            byte[] TempIndex = new byte[100];                //TempIndex
            bool ONFg = false;                 //linecorrect flag
            int targetno = -1;                 //
            int[] result_p, result_i;

            // Scratch arrays sized like the label tables, for InputCodeTest to fill.
            result_p = new int[LDB.LdData.Ladder_LABEL_P.Length];
            result_i = new int[LDB.LdData.Ladder_LABEL_I.Length];

            // Nothing can be typed on a segment comment line, and empty text is refused.
            if (LDB.isLadderCommentState(memx) || string.IsNullOrEmpty(inputline))
            {
                MessageBox.Show(MainData.rmLang.GetString("Input Error") + "!");
                return false;
            }
            // Dcorvline | Vline is 0x70, the value of Reline, so input on a reline marker token is
            // refused; memy < 0 skips the test because the comment region has no token.
            if (memy >= 0 && (GetLdMemType(memx, memy, cornorstate) & 0xF0) == (Dcorvline | Vline))
            {
                MessageBox.Show(MainData.rmLang.GetString("Not Insert"), MainData.rmLang.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (Device.Validate_Label_P(inputline, false))
            {
                // -5 is the comment region column; labels are accepted only there.
                if (memy != -5)
                {
                    MessageBox.Show("[" + inputline + "] " + MainData.rmLang.GetString("Incorrect input location"));
                    return false;
                }
                else if (isDuplicateLabel(inputline, memx) == false)
                {
                    MessageBox.Show(MainData.rmLang.GetString("P label repeat"), MainData.rmLang.GetString("P Input Error"),
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                CmdType = Lab_P_Sign;
                return true;
            }
            else if (Device.Validate_Label_I(inputline))
            {
                if (memy != -5)
                {
                    MessageBox.Show("[" + inputline + "] " + MainData.rmLang.GetString("Incorrect input location"));
                    return false;
                }
                else if (isDuplicateLabel(inputline, memx) == false)
                {
                    MessageBox.Show(MainData.rmLang.GetString("I label repeat"), MainData.rmLang.GetString("I Input Error"),
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                CmdType = Lab_I_Sign;
                return true;
            }
            else if (memy >= 0 && CmdInfo.InputCodeTest(inputline, ref TempIndex, ref targetno, ref ONFg, null, ref result_p, ref result_i))
            {
                // Indices 4, 5, 82 and 83 need a suitable element on the line above; see
                // OR_CmdLocateCheck.
                if (OR_CmdLocateCheck(memx, memy, targetno) == false)             //OR Command Start:
                {
                    MessageBox.Show(MainData.rmLang.GetString("OR Type Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Maps the command index to the CmdType used for drawing: LdOpen, LdClose,
                // LdPulse, LdFall, OutSign or InvSign, and AppSign for the table commands.
                switch ((TCmdSet)targetno)
                {
                    case TCmdSet.BLD:
                    case TCmdSet.BAND:
                    case TCmdSet.BOR:
                    case TCmdSet.BLD_A:
                    case TCmdSet.BAND_A:
                    case TCmdSet.BOR_A:
                        CmdType = LdOpen;
                        break;
                    case TCmdSet.BLDI:
                    case TCmdSet.BANI:
                    case TCmdSet.BORI:
                    case TCmdSet.BLDI_A:
                    case TCmdSet.BANI_A:
                    case TCmdSet.BORI_A:
                        CmdType = LdClose;
                        break;
                    case TCmdSet.LDP:
                    case TCmdSet.ANDP:
                    case TCmdSet.ORP:
                        CmdType = LdPulse;
                        break;
                    case TCmdSet.LDF:
                    case TCmdSet.ANDF:
                    case TCmdSet.ORF:
                        CmdType = LdFall;
                        break;
                    case TCmdSet.BOUT:
                    case TCmdSet.BOUT_A:
                        CmdType = OutSign;
                        break;
                    case TCmdSet.INV:
                        CmdType = InvSign;
                        break;
                    case TCmdSet.VRT:
                    case TCmdSet.DVRT:
                        {
                            int tableTop = 0;
                            int tableSize = 0;
                            int LineMaxLen = 0;
                            int table_cnt = 0;

                            // Number of ladder lines the table needs, taken from its third word
                            // (see GetVrtCmdLineLen).
                            LineMaxLen = GetVrtCmdLineLen(inputline);

                            if (isVRTDiagram(memx, ref tableTop, ref tableSize))
                            {
                                // Editing an existing table: targetno 121 is accepted only when
                                // DVrtFg is true and 120 only when it is false; any other pairing
                                // is refused with a message.
                                TblDataStruct Data = MainData.TblDataList.GetItem(tableTop, true);
                                if (Data != null)
                                {
                                    if (((Data.DVrtFg == true) && (targetno == 121))
                                        || ((Data.DVrtFg == false) && (targetno == 120)))
                                    {
                                        // When the table grows, the non-empty lines among the
                                        // extra ones are counted and that many blank lines
                                        // inserted after the table; a 4-line table growing to 8
                                        // lines with two of the next four lines in use gets 2
                                        // lines inserted after it.
                                        if (LineMaxLen > tableSize)
                                        {
                                            for (int i = tableTop + tableSize; i < tableTop + LineMaxLen; ++i)
                                            {
                                                if (!isEmptyLine(i))
                                                    ++table_cnt;
                                            }
                                            LadderUndoAdd();
                                            RowCommentUndoAdd();
                                            ToInserLine(tableTop + tableSize, table_cnt);
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show(MainData.rmLang.GetString("Replace VRT inst illegal"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                for (int i = memx; i < (memx + LineMaxLen); ++i)
                                {
                                    if (!isEmptyLine(i))
                                        ++table_cnt;
                                }

                                LadderUndoAdd();
                                RowCommentUndoAdd();
                                ToInserLine(memx, table_cnt);
                            }
                            // Tables are written like an applied function; fillinmem recognises
                            // the table text itself.
                            CmdType = AppSign;
                        }
                        break;
                    default:
                        // Other indices: 145 and above are unknown commands, 84..119 draw as
                        // compares, and anything outside 10..16 as an applied function; for 10..16
                        // CmdType keeps the value the caller passed in.
                        if (targetno >= 145)
                            return false;//Command not in list
                        else if ((targetno >= 84) && (targetno <= 119))
                            CmdType = CmpSign;
                        else if (!((targetno >= CmpSign) && (targetno <= 16)))
                            CmdType = AppSign;
                        break;
                }

                return true;
            }
            else
            {
                MessageBox.Show(MainData.rmLang.GetString("Input Error") + "!");
                return false;
            }
        }


        /// <summary>
        /// Writes one element into LdMem at (memx, memy) according to CmdType and advances the
        /// cursor. Most branches save the corner and down-line bits of the target token, write the
        /// new type and device, restore those bits so lines crossing the cell survive, and reshape
        /// the corners of the token and its right neighbour. At column 45 single-token elements
        /// first ask ConnectionLineAdd to continue the row on a new line.
        /// </summary>
        private void fillinmem(string inputline, ref int memx, ref int memy, ref int cux, ref int cuy, int CmdType)
        {
            // Byte 0 of the target token is reset; at column 0 this also clears a comment or table
            // state of the line.
            LdData.LdMem[memx * linesize + memy] = 0;                   //Default state UnVline
            switch (CmdType)
            {
                case VlineSign:                   //input VLINE                          //
                    // For a vertical line the high nibble of byte 2 becomes 0x10 (ladcmtState has
                    // the value of Dcorvline), and an empty token also gets type Vline.
                    LdData.LdMem[memx * linesize + memy + 2] &= 0x0F;
                    LdData.LdMem[memx * linesize + memy + 2] |= ladcmtState;
                    if ((LdData.LdMem[memx * linesize + memy + 1] & 0xF0) == ladstate)
                        LdData.LdMem[memx * linesize + memy + 1] += Vline;

                    // Both this token and the one below need new corners because the down-line
                    // joins them.
                    revisecornor(memx, memy);
                    if (memx + 1 < LadMaxLine)
                        revisecornor((memx + 1), memy);
                    break;
                case LdOpen:                   //input OPEN                            //
                    {
                        byte cornorstore, vlinestore;
                        cornorstore = catchcornor(memx, memy);
                        vlinestore = catchvline(memx, memy);
                        // At the last column (45) the element goes on only if ConnectionLineAdd
                        // adds a continuation; on success it has moved memx to the new line and
                        // memy to 5, so the outer test is false and the element is written there.
                        // At other columns the outer test is true and the inner one lets the write
                        // go ahead.
                        if (memy != (linesize - tokenlen) || ConnectionLineAdd(ref memx, ref memy, ref cux, ref cuy) == false)
                            if (memy == (linesize - tokenlen))
                                return;
                        // The token is cleared so the type and corner can be added into zero
                        // bytes; SetLdMemType and += add rather than overwrite.
                        Array.Clear(LdData.LdMem, memx * linesize + memy, tokenlen);
                        LdData.LdMem[memx * linesize + memy + 1] += OpenRy;
                        basecommand(memx, memy, inputline);
                        // The saved corner and down-line bits go back, OR-type commands draw their
                        // branch to the line above, and the corners around the new element are
                        // recomputed.
                        reloadcornor(memx, memy, cornorstore);
                        reloadvline(memx, memy, vlinestore);
                        OR_CmdVlineAdd(memx, memy, inputline);
                        revisecornor(memx, memy);
                        if ((memy + tokenlen) < linesize)
                            revisecornor(memx, memy + tokenlen);
                        // In insert mode the cursor stays on the new element; in overwrite mode it
                        // moves one token right and the pixel x by one column width.
                        if (MainData.InsertMode == false)
                        {
                            memy = memy + tokenlen;
                            cux = cux + LDB.whorzlen;
                        }
                    }
                    break;
                // Same steps as the open contact, with type CloseRy.
                case LdClose:                   //input CLOSE                           //
                    {
                        byte cornorstore, vlinestore;
                        cornorstore = catchcornor(memx, memy);
                        vlinestore = catchvline(memx, memy);
                        if (memy != (linesize - tokenlen) || ConnectionLineAdd(ref memx, ref memy, ref cux, ref cuy) == false)
                            if (memy == (linesize - tokenlen))
                                return;
                        Array.Clear(LdData.LdMem, memx * linesize + memy, tokenlen);
                        LdData.LdMem[memx * linesize + memy + 1] += CloseRy;
                        basecommand(memx, memy, inputline);
                        reloadcornor(memx, memy, cornorstore);
                        reloadvline(memx, memy, vlinestore);
                        OR_CmdVlineAdd(memx, memy, inputline);
                        revisecornor(memx, memy);
                        if ((memy + tokenlen) < linesize)
                            revisecornor(memx, memy + tokenlen);
                        if (MainData.InsertMode == false)
                        {
                            memy = memy + tokenlen;
                            cux = cux + LDB.whorzlen;
                        }
                    }
                    break;
                // Same steps as the open contact, with type LdtuRy.
                case LdPulse:                   //input Puls                            //
                    {
                        byte cornorstore, vlinestore;
                        cornorstore = catchcornor(memx, memy);
                        vlinestore = catchvline(memx, memy);
                        if (memy != (linesize - tokenlen) || ConnectionLineAdd(ref memx, ref memy, ref cux, ref cuy) == false)
                            if (memy == (linesize - tokenlen))
                                return;
                        Array.Clear(LdData.LdMem, memx * linesize + memy, tokenlen);
                        LdData.LdMem[memx * linesize + memy + 1] += LdtuRy;
                        basecommand(memx, memy, inputline);
                        reloadcornor(memx, memy, cornorstore);
                        reloadvline(memx, memy, vlinestore);
                        OR_CmdVlineAdd(memx, memy, inputline);
                        revisecornor(memx, memy);
                        if ((memy + tokenlen) < linesize)
                            revisecornor(memx, memy + tokenlen);
                        if (MainData.InsertMode == false)
                        {
                            memy = memy + tokenlen;
                            cux = cux + LDB.whorzlen;
                        }
                    }
                    break;
                // Same steps as the open contact, with type LdtdRy.
                case LdFall:                   //input Fall                            //
                    {
                        byte cornorstore, vlinestore;
                        cornorstore = catchcornor(memx, memy);
                        vlinestore = catchvline(memx, memy);
                        if (memy != (linesize - tokenlen) || ConnectionLineAdd(ref memx, ref memy, ref cux, ref cuy) == false)
                            if (memy == (linesize - tokenlen))
                                return;
                        Array.Clear(LdData.LdMem, memx * linesize + memy, tokenlen);
                        LdData.LdMem[memx * linesize + memy + 1] += LdtdRy;
                        basecommand(memx, memy, inputline);
                        reloadcornor(memx, memy, cornorstore);
                        reloadvline(memx, memy, vlinestore);
                        OR_CmdVlineAdd(memx, memy, inputline);
                        revisecornor(memx, memy);
                        if ((memy + tokenlen) < linesize)
                            revisecornor(memx, memy + tokenlen);
                        if (MainData.InsertMode == false)
                        {
                            memy = memy + tokenlen;
                            cux = cux + LDB.whorzlen;
                        }
                    }
                    break;
                // Applied function: its width comes from the command table and it is placed flush
                // with the right end of the line, with horizontal lines from the cursor up to it.
                case AppSign:                   //input APPLIER                     //
                    {
                        int token_length = GetSpecTokenLen(inputline) * tokenlen;
                        // Table instruction: the first line gets horizontal lines up to column 40,
                        // where the 10-byte head goes; Specfunmemin then draws the whole table,
                        // VRTfunmemin writing the relay at column 0 over the filled line, and the
                        // cursor returns to column 0 of the top line.
                        if (isVRTCmdString(inputline))
                        {
                            memy = 0;
                            HlineFillin(ref memx, ref memy, linesize - token_length - memy);

                            Specfunmemin(memx, memy, inputline, CmdType);
                            memy = 0;
                            return;
                        }

                        // It fits when the function can end at column 50 without passing the
                        // cursor: a width of 15 fits for memy up to 35. Otherwise a continuation
                        // line is requested.
                        if (memy <= (linesize - token_length) || ConnectionLineAdd(ref memx, ref memy, ref cux, ref cuy))
                        {
                            //Fill Hline
                            byte cornorstore = catchcornor(memx, linesize - token_length);
                            byte vlinestore = catchvline(memx, linesize - token_length);
                            // HlineFillin advances memy to the function's first column, so the
                            // head is written right-aligned. Example: width 15 from memy 10 draws
                            // lines at 10..30 and the function at 35..49.
                            HlineFillin(ref memx, ref memy, linesize - token_length - memy);
                            //
                            Array.Clear(LdData.LdMem, memx * linesize + memy, token_length);
                            Specfunmemin(memx, memy, inputline, CmdType);
                            reloadcornor(memx, memy, cornorstore);
                            reloadvline(memx, memy, vlinestore);
                            revisecornor(memx, memy);
                        }
                        // Moves past the function; when it ended the line this reaches 50 and
                        // ReviseCursorCoord then wraps to the next line.
                        memy = memy + token_length;
                        cux = cux + (token_length / tokenlen) * LDB.whorzlen;
                    }
                    break;
                // Compare: written at the cursor, not right-aligned.
                case CmpSign:                   //input COMPARE                     //
                    {
                        byte cornorstore, vlinestore;
                        cornorstore = catchcornor(memx, memy);
                        vlinestore = catchvline(memx, memy);

                        int token_length = GetSpecTokenLen(inputline) * tokenlen;

                        // A compare must leave at least one token free after it: a width of 15
                        // fits for memy up to 30.
                        if (memy <= (linesize - token_length - tokenlen) || ConnectionLineAdd(ref memx, ref memy, ref cux, ref cuy))
                        {
                            Array.Clear(LdData.LdMem, memx * linesize + memy, token_length);
                            Specfunmemin(memx, memy, inputline, CmdType);
                            reloadcornor(memx, memy, cornorstore);
                            reloadvline(memx, memy, vlinestore);
                            revisecornor(memx, memy);
                            if ((memy + token_length) < linesize)
                                revisecornor(memx, memy + token_length);
                            if (!MainData.InsertMode)
                            {
                                memy = memy + token_length;
                                cux = cux + (token_length / tokenlen) * LDB.whorzlen;
                            }
                        }
                    }
                    break;
                // Output: always placed in the last token (column 45) with horizontal lines drawn
                // from the cursor to it; no continuation line is created.
                case OutSign:                   //input OUTPUT                      //
                    {
                        byte cornorstore, vlinestore;
                        //Fill Hline
                        cornorstore = catchcornor(memx, linesize - tokenlen);
                        vlinestore = catchvline(memx, linesize - tokenlen);
                        // Example: memy 10 draws lines at 10..40, memy becomes 45 and the output
                        // goes there.
                        HlineFillin(ref memx, ref memy, linesize - tokenlen - memy);
                        //
                        Array.Clear(LdData.LdMem, memx * linesize + memy, tokenlen);
                        LdData.LdMem[memx * linesize + memy + 1] += OutRy;
                        basecommand(memx, memy, inputline);
                        reloadcornor(memx, memy, cornorstore);
                        reloadvline(memx, memy, vlinestore);
                        revisecornor(memx, memy);
                        // The cursor ends at 50, so ReviseCursorCoord moves it to the next line.
                        memy = memy + tokenlen;
                        cux = cux + LDB.whorzlen;
                    }
                    break;
                // Horizontal line: same flow as a contact but without a device.
                case HlineSign:                   //input HLINE                       //
                    {
                        byte cornorstore, vlinestore;
                        cornorstore = catchcornor(memx, memy);
                        vlinestore = catchvline(memx, memy);

                        if (memy != (linesize - tokenlen) || ConnectionLineAdd(ref memx, ref memy, ref cux, ref cuy) == false)
                            if (memy == (linesize - tokenlen))
                                return;

                        Array.Clear(LdData.LdMem, memx * linesize + memy, tokenlen);
                        LdData.LdMem[memx * linesize + memy + 1] += Hline;
                        reloadcornor(memx, memy, cornorstore);
                        reloadvline(memx, memy, vlinestore);
                        revisecornor(memx, memy);
                        if ((memy + tokenlen) < linesize)
                            revisecornor(memx, memy + tokenlen);
                        if (MainData.InsertMode == false)
                        {
                            memy = memy + tokenlen;
                            cux = cux + LDB.whorzlen;
                        }
                    }
                    break;
                case InvSign:                   //input Inv                         //
                    {
                        byte cornorstore, vlinestore;
                        cornorstore = catchcornor(memx, memy);
                        vlinestore = catchvline(memx, memy);

                        // INV is written only away from column 45 or when a continuation line was
                        // created there; a failed continuation at column 45 writes nothing.
                        if (memy != (linesize - tokenlen) || ConnectionLineAdd(ref memx, ref memy, ref cux, ref cuy))
                        {
                            Array.Clear(LdData.LdMem, memx * linesize + memy, tokenlen);
                            LdData.LdMem[memx * linesize + memy + 1] += InvRy;
                            reloadcornor(memx, memy, cornorstore);
                            reloadvline(memx, memy, vlinestore);
                            revisecornor(memx, memy);
                            if ((memy + tokenlen) < linesize)
                                revisecornor(memx, memy + tokenlen);
                            if (!MainData.InsertMode)
                            {
                                memy = memy + tokenlen;
                                cux = cux + LDB.whorzlen;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Draws horizontal lines over length bytes from memy and leaves memy on the first column
        /// after them. Corner bits of ordinary tokens are kept so crossing vertical lines survive,
        /// and tokens left without a corner get Cornor_hl before revisecornor reshapes them.
        /// Example: memy 10 and length 20 cover columns 10, 15, 20 and 25 and leave memy at 30.
        /// </summary>
        private void HlineFillin(ref int memx, ref int memy, int length)
        {
            byte hlinestore = 0x00;
            bool cornorvlinestorefg;
            int hlinex = memy + length;
            while (memy < hlinex)
            {
                cornorvlinestorefg = false;
                // Operand tokens and function heads use those bits for other data, so their old
                // corner is not kept.
                if (!isLdMemType(memx, memy, 1, 0xF0, Spectoken)
                    && !isLdMemType(memx, memy, 1, 0xF0, Token32bs)
                    && !isLdMemType(memx, memy, 1, 0xF0, SpecFun))
                    cornorvlinestorefg = true;
                if (cornorvlinestorefg)
                    hlinestore = catchcornor(memx, memy);

                Array.Clear(LdData.LdMem, memx * linesize + memy, tokenlen);
                LdData.LdMem[memx * linesize + memy + 1] += Hline;
                if (cornorvlinestorefg)
                    reloadcornor(memx, memy, hlinestore);

                // The corner nibble is 0 when nothing was restored; mask 0xF0 keeps the Hline type
                // and adds Cornor_hl.
                if (isLdMemType(memx, memy, 1, 0x0F, ladderState))
                    SetLdMemType(memx, memy, 1, 0xF0, Cornor_hl);
                revisecornor(memx, memy);
                memy = memy + tokenlen;
            }
        }

        /// <summary>
        /// Same drawing as the other HlineFillin but on a caller's buffer whose lines are linewidth
        /// bytes wide, as used while a network is spread into wide rows; memy is not passed back.
        /// </summary>
        private void HlineFillin(int memx, int memy, int linewidth, int length, ref byte[] ldmem)
        {
            byte hlinestore = 0x00;
            bool cornorvlinestorefg;
            int hlinex = memy + length;
            while (memy < hlinex)
            {
                cornorvlinestorefg = false;
                if (!isLdMemType(memx, memy, 1, 0xF0, Spectoken, linewidth, ldmem)
                    && !isLdMemType(memx, memy, 1, 0xF0, Token32bs, linewidth, ldmem))
                    cornorvlinestorefg = true;
                if (cornorvlinestorefg)
                    hlinestore = catchcornor(memx, memy, linewidth, ldmem);

                Array.Clear(ldmem, memx * linewidth + memy, tokenlen);
                ldmem[memx * linewidth + memy + 1] += Hline;

                if (cornorvlinestorefg)
                    reloadcornor(memx, memy, linewidth, ref ldmem, hlinestore);
                if (isLdMemType(memx, memy, 1, 0x0F, ladderState, linewidth, ldmem))
                    ldmem[memx * linewidth + memy + 1] |= Cornor_hl;
                revisecornor(memx, memy, linewidth, ref ldmem);
                memy += tokenlen;
            }
        }

        /// <summary>
        /// Before CmdLen bytes at memy are overwritten, every SpecFun or CmpRy head met in that
        /// span is cleared together with all its operand tokens, and the saved down-line nibble is
        /// put back on the first token of the span. After a clear the scan moves on by the cleared
        /// width plus one token.
        /// </summary>
        private void ClearFillArea(int memx, int memy, int CmdLen)
        {
            int TokenWide;
            byte SaveVline = 0;
            int i = memy;

            while (i < (memy + CmdLen))
            {
                byte RelayType = (byte)(GetLdMemType(memx, i, 1) & 0xF0);
                if ((RelayType == SpecFun) || (RelayType == CmpRy))        //Special Function
                {
                    SaveVline = (byte)(GetLdMemType(memx, i, 2) & 0xF0);
                    TokenWide = LDB.GetTokenLen(memx, i) * tokenlen;
                    Array.Clear(LdData.LdMem, memx * linesize + i, TokenWide);
                    LdData.LdMem[memx * linesize + memy + 2] = SaveVline;
                    i += TokenWide;
                }
                i += tokenlen;
            }
        }

        /// <summary>
        /// For the command indices 4, 5, 82 and 83 (written as 64/16, 80/16, 1312/16, 1328/16)
        /// input is allowed only below an element it can branch from: the token above in the same
        /// column must be an open, close or edge contact or a horizontal line, the line above must
        /// not be a comment, and the column must be before 45. Every other command passes.
        /// </summary>
        private bool OR_CmdLocateCheck(int memx, int memy, int CmdIndex)
        {
            if ((CmdIndex == (64 / 16)) || (CmdIndex == (80 / 16)) || (CmdIndex == (1312 / 16)) || (CmdIndex == (1328 / 16)))
            {   //OR Command Compare With ORP
                if (memy < (linesize - tokenlen) && (memx - 1) >= 0 && LDB.isLadderCommentState(memx - 1) == false)
                    if (isLdMemType(memx - 1, memy, relaystate, 0xF0, OpenRy)
                        || isLdMemType(memx - 1, memy, relaystate, 0xF0, CloseRy)
                        || isLdMemType(memx - 1, memy, relaystate, 0xF0, Hline)
                        || isLdMemType(memx - 1, memy, relaystate, 0xF0, LdtuRy)
                        || isLdMemType(memx - 1, memy, relaystate, 0xF0, LdtdRy))
                    {
                        return true;
                    }
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// For the same four indices, sets the down-line flag on the line above at this column and
        /// at the next one, joining the new element to the line above on both sides, and reshapes
        /// those two corners.
        /// </summary>
        private void OR_CmdVlineAdd(int memx, int memy, string inputline)
        {
            string[] values;
            int CmdIndex;

            values = StringSplit(inputline);
            CmdIndex = CmdInfo.IndexCatchFromData(values[0]);

            if ((CmdIndex == 64 / 16) || (CmdIndex == 80 / 16) || (CmdIndex == 1312 / 16) || (CmdIndex == 1328 / 16))
            {   //OR Command Compare With ORP
                SetLdMemType(memx - 1, memy, relayvline, 0x0F, Dcorvline);
                SetLdMemType(memx - 1, memy + tokenlen, relayvline, 0x0F, Dcorvline);
                revisecornor(memx - 1, memy);
                revisecornor(memx - 1, memy + tokenlen);
            }
        }

        /// <summary>
        /// Fills the device data of a single-token element: kind and index into byte 2 with its
        /// high nibble kept, Cornor_hl into the corner nibble, and the low two bytes of the device
        /// number into bytes 3 and 4. Example: a second word "X10" gives kind 0x09 and number bytes
        /// 0x0A, 0x00.
        /// </summary>
        private void basecommand(int memx, int memy, string inputline)
        {
            byte[] writeRelay;
            string[] values;
            //get value from strings[]
            values = StringSplit(inputline);
            writeRelay = TexttoladType(values[1]);

            SetLdMemType(memx, memy, relayvline, 0xF0, writeRelay[1]);
            SetLdMemType(memx, memy, cornorstate, 0xF0, Cornor_hl);

            LdData.LdMem[linesize * memx + memy + 3] = writeRelay[2];
            LdData.LdMem[linesize * memx + memy + 4] = writeRelay[3];
        }

        /// <summary>
        /// Writes a function or compare head at (memx, memy) followed by its operand tokens. Heads
        /// of applied functions get type SpecFun and the command code, compares get CmpRy and their
        /// index in LDB.lad_Cmp. Operands come from the words after the command; a 32-bit command
        /// gives each operand two tokens.
        /// </summary>
        private void Specfunmemin(int memx, int memy, string inputline, int CmdType)
        {
            byte[] TempIndex = new byte[2];
            int cmdindex;
            int token_num = 0;
            int i;
            int Token_Wide = GetSpecTokenLen(inputline) * tokenlen;

            string[] values = StringSplit(inputline);
            cmdindex = CmdInfo.IndexCatchFromData(values[0]);

            // The table commands (indices 120 and 121, 2 tokens in GetSpecTokenLen) draw the table
            // first; their head goes to column 40 and token_num starts at 2, so the operand
            // written is the fourth word, the second and third having gone into the table's relay
            // and size.
            if (cmdindex == 120 || cmdindex == 121)
            {
                VRTfunmemin(memx, memy, cmdindex, inputline);
                memy = linesize - 2 * tokenlen;
                token_num = 2;
            }

            if (CmdType == AppSign)
            {
                // Mask 0x0F keeps the corner nibble while the type becomes SpecFun.
                SetLdMemType(memx, memy, cornorstate, 0x0F, SpecFun);
                // Only the first two bytes of the command code are stored, in bytes 3 and 4 of the
                // head.
                TempIndex = BitConverter.GetBytes(CmdInfo.CommandCodes[cmdindex]);
            }
            else if (CmdType == CmpSign)
            {
                SetLdMemType(memx, memy, cornorstate, 0x0F, CmpRy);
                // CmdtoCmpIndex returns -1 when nothing matches, which is stored as 0xFF 0xFF.
                TempIndex = BitConverter.GetBytes(CmdtoCmpIndex(cmdindex));
            }

            Array.Copy(TempIndex, 0, LdData.LdMem, memx * linesize + memy + 3, 2);
            // Operands start one token after the head. Example: 3 tokens without the 32-bit bit
            // give width 15 with operands at +5 and +10; with the bit the width is 25 and operands
            // sit at +5 and +15, two tokens each.
            for (i = tokenlen; i < Token_Wide; i += ((CmdInfo.CommandWide[cmdindex] & 0x10) == 0x10 ? (tokenlen * 2) : tokenlen))
            {
                if ((CmdInfo.CommandWide[cmdindex] & 0x10) == 0x10)
                {        //Check Token wide 32bits
                    token_num = token_num + 1;
                    Spectokenmemin(values[token_num], memx, memy + i, true);
                }
                else
                {
                    token_num = token_num + 1;
                    Spectokenmemin(values[token_num], memx, memy + i, false);
                }
            }
            // For a compare, the token right after it gets its corner recomputed because its west
            // side changed.
            if (CmdType == CmpSign)
                revisecornor(memx, memy + i);
        }

        /// <summary>
        /// Writes one operand token from text such as "D100" or "K2X10". Values are added to the
        /// existing bytes, so the token must be cleared beforehand. For a 32-bit operand the next
        /// token is marked Token32bs and, for kinds K and F, receives the upper two bytes of the
        /// value.
        /// </summary>
        private void Spectokenmemin(String para, int memx, int memy, bool Bit32fg)
        {
            byte[] WriteRy = new byte[6];

            // For a K-prefixed device such as "K2X10", byte 1 first receives the character code of
            // the digit ('2' is 0x32); the type step keeps its low nibble, so byte 1 ends as 0x82.
            if ((para[0] == 'K') && (para.Length > 2) && (char.IsLetter(para[2])))
                LdData.LdMem[linesize * memx + memy + 1] = Convert.ToByte(para[1]);

            WriteRy = TexttoladType(para);

            LdData.LdMem[linesize * memx + memy + 2] += WriteRy[1];
            LdData.LdMem[linesize * memx + memy] += WriteRy[0];

            // The high nibble of byte 1 becomes 0x80 (Spectoken); the low nibble keeps what was
            // there.
            LdData.LdMem[linesize * memx + memy + 1] &= 0x0F;
            LdData.LdMem[linesize * memx + memy + 1] += 0x80;

            //Copy Last two Bytes of Writeri to memy 3,4
            Array.Copy(WriteRy, 2, LdData.LdMem, linesize * memx + memy + 3, 2);

            // The second token's corner nibble is kept; only its type becomes Token32bs.
            if (Bit32fg == true)
            {
                LdData.LdMem[linesize * memx + memy + tokenlen + 1] &= 0x0F;
                LdData.LdMem[linesize * memx + memy + tokenlen + 1] |= Token32bs;
                // Relay_k | 4 is just Relay_k (4); for K and F operands WriteRy[4..5] hold bytes 2
                // and 3 of the value and go into the second token.
                if ((isLdMemType(memx, memy, 2, 0x0F, (byte)((byte)Relay_k | 4)))
                    || isLdMemType(memx, memy, 2, 0x0F, (byte)Relay_f))
                    //Check rykind is Konstant
                    Array.Copy(WriteRy, 4, LdData.LdMem, linesize * memx + memy + tokenlen + 3, 2);
            }
        }

        /// <summary>
        /// Finds a compare's index in LDB.lad_Cmp from its command name: a 32-bit command gets a
        /// leading "D", then every non-letter character of the name is kept. If a name were letters
        /// followed by "&gt;=", the key would be "&gt;=", or "D&gt;=" for a 32-bit command. Returns
        /// -1 when no entry matches.
        /// </summary>
        private int CmdtoCmpIndex(int CmdIndex)         //return CmdIndex
        {
            StringBuilder tempstb = new StringBuilder();               //
            string str = CmdInfo.CommandName[CmdIndex];
            
            if (isBit32Cmd(CmdIndex))
                tempstb.Append("D");
            foreach (char c in str.ToCharArray())
            {
                if (!Char.IsLetter(c))
                    tempstb.Append(c);
            }

            for (int i = 0; i < LDB.lad_Cmp.Length; ++i)
            {
                if (string.Compare(LDB.lad_Cmp[i], tempstb.ToString()) == 0)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Converts device text into 6 bytes: [0] receives the V7/Z7 flag, [1] the device kind in
        /// its low nibble plus the V0..Z6 index in its high nibble, and [2..5] the device number as
        /// an int in BitConverter byte order (a float for F, the converted label number for I). A
        /// K-digit prefix in front of another letter is dropped first.
        /// </summary>
        private byte[] TexttoladType(string Str)
        {
            byte[] Command = new byte[6];
            byte[] target = new byte[4];
            Array.Clear(Command, 0, 6);

            if ((Str[0] == 'K') && (Str.Length > 2) && (char.IsLetter(Str[2])))
                Str = Str.Substring(2);

            // An unknown first letter leaves the kind 0.
            switch (Str[0])
            {
                case 'X':
                    Command[1] = 0x09;
                    break;
                case 'Y':
                    Command[1] = 0x0A;
                    break;
                case 'M':
                    Command[1] = 0x05;
                    break;
                case 'A':
                    Command[1] = 0x06;
                    break;
                case 'T':
                    Command[1] = 0x07;
                    break;
                case 'C':
                    Command[1] = 0x01;
                    break;
                case 'D':
                    Command[1] = 0x02;
                    break;
                case 'K':
                    Command[1] = 0x04;
                    break;
                case 'F':
                    Command[1] = 0x03;
                    break;
                case 'N':
                    Command[1] = 0x0D;
                    break;
                case 'P':
                    Command[1] = 0x0C;
                    break;
                case 'V':
                    Command[1] = 0x08;
                    break;
                case 'Z':
                    Command[1] = 0x0B;
                    break;
                case 'I':
                    Command[1] = 0x0E;
                    break;
            }

            // A V or Z suffix with one digit adds an index register; "D100V1" makes [1] 0x02 +
            // 0x40 = 0x42. Two-character strings never carry a suffix, so "V3" stays the plain
            // device V3.
            if (Str.Length > 2)
            {
                if ((Str[Str.Length - 2] == 'V') && (Str[Str.Length - 1] == '0'))
                    Command[1] += 0x20;
                else if ((Str[Str.Length - 2] == 'Z') && (Str[Str.Length - 1] == '0'))
                    Command[1] += 0x30;
                else if ((Str[Str.Length - 2] == 'V') && (Str[Str.Length - 1] == '1'))
                    Command[1] += 0x40;
                else if ((Str[Str.Length - 2] == 'Z') && (Str[Str.Length - 1] == '1'))
                    Command[1] += 0x50;
                else if ((Str[Str.Length - 2] == 'V') && (Str[Str.Length - 1] == '2'))
                    Command[1] += 0x60;
                else if ((Str[Str.Length - 2] == 'Z') && (Str[Str.Length - 1] == '2'))
                    Command[1] += 0x70;
                else if ((Str[Str.Length - 2] == 'V') && (Str[Str.Length - 1] == '3'))
                    Command[1] += 0x80;
                else if ((Str[Str.Length - 2] == 'Z') && (Str[Str.Length - 1] == '3'))
                    Command[1] += 0x90;
                else if ((Str[Str.Length - 2] == 'V') && (Str[Str.Length - 1] == '4'))
                    Command[1] += 0xA0;
                else if ((Str[Str.Length - 2] == 'Z') && (Str[Str.Length - 1] == '4'))
                    Command[1] += 0xB0;
                else if ((Str[Str.Length - 2] == 'V') && (Str[Str.Length - 1] == '5'))
                    Command[1] += 0xC0;
                else if ((Str[Str.Length - 2] == 'Z') && (Str[Str.Length - 1] == '5'))
                    Command[1] += 0xD0;
                else if ((Str[Str.Length - 2] == 'V') && (Str[Str.Length - 1] == '6'))
                    Command[1] += 0xE0;
                else if ((Str[Str.Length - 2] == 'Z') && (Str[Str.Length - 1] == '6'))
                    Command[1] += 0xF0;
                else if ((Str[Str.Length - 2] == 'V') && (Str[Str.Length - 1] == '7'))
                    Command[0] += 0x40;
                else if ((Str[Str.Length - 2] == 'Z') && (Str[Str.Length - 1] == '7'))
                    Command[0] += 0x80;
            }

            if (Command[1] == 0x0E)
                Array.Copy(BitConverter.GetBytes(Convert.ToInt32(Device.ConvertLabelI(Str, 0).Substring(1))), target, 4);
            else if (Command[1] == 0x03)
                Array.Copy(BitConverter.GetBytes((float)Math.Round(Decimal.Parse(Str.Substring(1)),3)), target, 4);
            else
            {
                int tempint;
                // The digits are cut from before the suffix unless the device itself is V or Z:
                // "D100V1" gives 100, while "V3" gives 3.
                if ((Str[Str.Length - 2] == 'Z') || (Str[Str.Length - 2] == 'V'))
                {
                    if ((Str[0] != 'Z') && (Str[0] != 'V'))
                        tempint = Convert.ToInt32(Str.Substring(1, Str.Length - 3));
                    else
                        tempint = Convert.ToInt32(Str.Substring(1));
                }
                else
                    tempint = Convert.ToInt32(Str.Substring(1));
                Array.Copy(BitConverter.GetBytes(tempint), target, 4);
            }

            // The four number bytes become bytes 2..5 of the result; callers store [2..3] as the
            // 16-bit device number.
            Array.Copy(target, 0, Command, 2, 4);
            return Command;
        }

        /// <summary>
        /// True when every token from column y over len bytes in row x of regmem (rows linelen
        /// bytes wide) has an empty type nibble; corner bits are ignored.
        /// </summary>
        private bool IsSegEmpty(byte[] regmem, int linelen, int x, int y, int len)
        {
            for (int i = y; i < (y + len); i += tokenlen)
            {
                if ((regmem[x * linelen + i + 1] & 0xF0) != 0x00)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Packs the corner (low nibble of byte 1) and the down-line/index nibble (high nibble of
        /// byte 2) of one token into one byte. Example: byte 1 = 0x16 and byte 2 = 0x19 give 0x16.
        /// </summary>
        private byte catchcornor(int memx, int memy)
        {
            return (byte)((byte)(GetLdMemType(memx, memy, cornorstate) & 0x0F) | (byte)(GetLdMemType(memx, memy, relayvline) & 0xF0));
        }

        private byte catchcornor(int memx, int memy, int linelen, byte[] ldmem)
        {
            return (byte)((byte)(ldmem[memx * linelen + memy + cornorstate] & 0x0F) | (byte)(ldmem[memx * linelen + memy + relayvline] & 0xF0));
        }

        /// <summary>
        /// Only the high nibble of byte 2.
        /// </summary>
        private byte catchvline(int memx, int memy)
        {
            return (byte)(LdData.LdMem[memx * linesize + memy + relayvline] & 0xF0);
        }

        /// <summary>
        /// Inverse of catchcornor: both nibbles are written back while the token type and device
        /// kind stay as they are.
        /// </summary>
        private void reloadcornor(int memx, int memy, byte cornorstore)
        {
            LdData.LdMem[memx * linesize + memy + cornorstate] &= 0xF0;
            LdData.LdMem[memx * linesize + memy + cornorstate] |= (byte)(cornorstore & 0x0F);
            LdData.LdMem[memx * linesize + memy + relayvline] &= 0x0F;
            LdData.LdMem[memx * linesize + memy + relayvline] |= (byte)(cornorstore & 0xF0);
        }

        private void reloadcornor(int memx, int memy, int linelen, ref byte[] ldmem, byte cornorstore)
        {
            ldmem[memx * linelen + memy + cornorstate] &= 0xF0;
            ldmem[memx * linelen + memy + relayvline] &= 0x0F;
            ldmem[memx * linelen + memy + cornorstate] |= (byte)(cornorstore & 0x0F);
            ldmem[memx * linelen + memy + relayvline] |= (byte)(cornorstore & 0xF0);
        }

        /// <summary>
        /// Replaces the high nibble of byte 2 with vline, which has a zero low nibble as catchvline
        /// returns it, and keeps the device kind.
        /// </summary>
        private void reloadvline(int memx, int memy, byte vline)
        {
            SetLdMemType(memx, memy, relayvline, 0x0F, vline);
        }

        /// <summary>
        /// Recomputes the corner shape of one token from its four neighbours and keeps the
        /// down-line flag consistent. A mask collects north (0x1000: the token above has a
        /// down-line or is a Vline), south (0x100: this token has one and the line below can take
        /// it), west (0x10: the left token is a connecting element) and east (0x01: this token is
        /// one). The switch turns the mask into a Cornor_* value; each shape with a south part also
        /// sets the down-line flag and recomputes the token below, so changes run down a vertical
        /// line.
        /// </summary>
        private void revisecornor(int memx, int memy)
        {
            ushort valuesum = 0;

            if (isLdMemType(memx, memy, cornorstate, 0xF0, Spectoken)              //if Point on Special Token, Comment or Table, Return
                || isLdMemType(memx, memy, cornorstate, 0xF0, Token32bs)
                || isLdMemType(memx, memy, ladstate, 0xF0, ladcmtState)
                || isLdMemType(memx, memy, ladstate, 0xF0, ladtblState))
                return;
            // North is looked at only from the second line on and when the line above is not a
            // comment or table line.
            if (memx >= 1 && !isLdMemType(memx, memy, cornorstate, 0xF0, Spectoken)
                && !isLdMemType(memx, memy, cornorstate, 0xF0, Token32bs)
                && !isLdMemType(memx - 1, 0, ladderState, 0xF0, ladcmtState)
                && !isLdMemType(memx - 1, 0, ladderState, 0xF0, ladtblState))
            {
                valuesum |= (isLdMemType(memx - 1, memy, relayvline, 0xF0, Dcorvline)
                    || isLdMemType(memx - 1, memy, cornorstate, 0xF0, Vline)) ? (ushort)0x1000 : ladunpass;
            }
            // When the line below is a comment or table line or holds an operand at this column, a
            // down-line cannot continue, so the flag on this token is cleared instead.
            if ((memx + 1) <= LadMaxLine)
            {
                if (!isLdMemType(memx + 1, memy, cornorstate, 0xF0, Spectoken)
                    && !isLdMemType(memx + 1, memy, cornorstate, 0xF0, Token32bs)
                    && !isLdMemType(memx + 1, 0, ladderState, 0xF0, ladcmtState)
                    && !isLdMemType(memx + 1, 0, ladderState, 0xF0, ladtblState))
                    valuesum |= (isLdMemType(memx, memy, relayvline, 0xF0, Dcorvline)
                        || isLdMemType(memx, memy, cornorstate, 0xF0, Vline)) ? (ushort)0x100 : ladunpass;
                else if (isLdMemType(memx, memy, relayvline, 0xF0, Dcorvline))
                {
                    LdData.LdMem[memx * linesize + memy + relayvline] &= 0x0F;
                    valuesum &= 0xF0FF;
                }
            }
            // West exists only from column 5 on.
            if (memy >= tokenlen)
            {
                valuesum |= (isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, OpenRy)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, CloseRy)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, LdtuRy)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, LdtdRy)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, Hline)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, InvRy)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, SpecFun)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, Spectoken)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, Token32bs)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, CmpRy)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, Reline)) ? (ushort)0x10 : ladunpass;
            }
            // Output tokens count on the east side but not the west, and Reline counts only on the
            // west.
            valuesum |= (isLdMemType(memx, memy, cornorstate, 0xF0, OpenRy)
                || isLdMemType(memx, memy, cornorstate, 0xF0, CloseRy)
                || isLdMemType(memx, memy, cornorstate, 0xF0, OutRy)
                || isLdMemType(memx, memy, cornorstate, 0xF0, LdtuRy)
                || isLdMemType(memx, memy, cornorstate, 0xF0, LdtdRy)
                || isLdMemType(memx, memy, cornorstate, 0xF0, Hline)
                || isLdMemType(memx, memy, cornorstate, 0xF0, InvRy)
                || isLdMemType(memx, memy, cornorstate, 0xF0, SpecFun)
                || isLdMemType(memx, memy, cornorstate, 0xF0, Spectoken)
                || isLdMemType(memx, memy, cornorstate, 0xF0, Token32bs)
                || isLdMemType(memx, memy, cornorstate, 0xF0, CmpRy)) ? (ushort)ladpass : ladunpass;
            // Example: a horizontal line with a vertical line arriving from above gives 0x1011 and
            // Cornor_UvDh; with a down-line leaving below as well it gives 0x1111 and Cornor_Cros.
            switch (valuesum)
            {
                // North only or west only leaves no corner to draw, so the nibble is cleared.
                case 0x00:                              //all false
                case 0x10:                              //west true
                case 0x1000:                              //north true
                    LdData.LdMem[memx * linesize + memy + cornorstate] &= 0xF0;
                    break;
                case 0x100:                              //south true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_vl);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy);
                    break;
                case 0x01:                              //east true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_hl);
                    break;
                case 0x1010:                              //westnorth true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_RD);
                    break;
                case 0x110:                              //westsouth true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_RU);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy);
                    break;
                case 0x101:                              //southeast true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_LU);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy);
                    break;
                case 0x1001:                              //northeast true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_LD);
                    break;
                case 0x1100:                              //northsouth true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_vl);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy);
                    break;
                case 0x11:                              //westeast true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_hl);
                    break;
                case 0x1011:                              //northwesteast true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_UvDh);
                    break;
                case 0x1110:                              //northwestsouth true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_LhRv);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy);
                    break;
                case 0x111:                              //westsoutheast true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_UhDv);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy);
                    break;
                case 0x1101:                              //northsoutheast true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_LvRh);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy);
                    break;
                case 0x1111:                              //all true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_Cros);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy);
                    break;

            }
        }

        /// <summary>
        /// Same rules as revisecornor applied to a caller's buffer with lines linelength bytes
        /// wide. Here OutRy and Reline count on both the west and the east side.
        /// </summary>
        private void revisecornor(int memx, int memy, int linelength, ref byte[] LdMem)
        {
            ushort valuesum = 0;

            if (isLdMemType(memx, memy, cornorstate, 0xF0, Spectoken, linelength, LdMem)              //if Point on Special Token, Comment or Table, Return
                || isLdMemType(memx, memy, cornorstate, 0xF0, Token32bs, linelength, LdMem)
                || isLdMemType(memx, memy, ladstate, 0xF0, ladcmtState, linelength, LdMem)
                || isLdMemType(memx, memy, ladstate, 0xF0, ladtblState, linelength, LdMem))
                return;
            if (memx >= 1 && !isLdMemType(memx, memy, cornorstate, 0xF0, Spectoken, linelength, LdMem)
                && !isLdMemType(memx, memy, cornorstate, 0xF0, Token32bs, linelength, LdMem)
                && !isLdMemType(memx - 1, 0, ladderState, 0xF0, ladcmtState, linelength, LdMem)
                && !isLdMemType(memx - 1, 0, ladderState, 0xF0, ladtblState, linelength, LdMem))
            {
                valuesum |= (isLdMemType(memx - 1, memy, relayvline, 0xF0, Dcorvline, linelength, LdMem)
                    || isLdMemType(memx - 1, memy, cornorstate, 0xF0, Vline, linelength, LdMem)) ? (ushort)0x1000 : ladunpass;
            }
            // The buffer's own row count bounds the south check; a 4-row buffer checks south only
            // for rows 0 to 2.
            if ((memx + 1) < LdMem.Length / linelength)
            {
                if (!isLdMemType(memx + 1, memy, cornorstate, 0xF0, Spectoken, linelength, LdMem)
                    && !isLdMemType(memx + 1, memy, cornorstate, 0xF0, Token32bs, linelength, LdMem)
                    && !isLdMemType(memx + 1, 0, ladderState, 0xF0, ladcmtState, linelength, LdMem)
                    && !isLdMemType(memx + 1, 0, ladderState, 0xF0, ladtblState, linelength, LdMem))
                    valuesum |= (isLdMemType(memx, memy, relayvline, 0xF0, Dcorvline, linelength, LdMem)
                        || isLdMemType(memx, memy, cornorstate, 0xF0, Vline, linelength, LdMem)) ? (ushort)0x100 : ladunpass;
                else if (isLdMemType(memx, memy, relayvline, 0xF0, Dcorvline, linelength, LdMem))
                {
                    LdMem[memx * linelength + memy + relayvline] &= 0x0F;
                    valuesum &= 0xF0FF;
                }
            }
            if (memy >= tokenlen)
            {
                valuesum |= (isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, OpenRy, linelength, LdMem)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, CloseRy, linelength, LdMem)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, LdtuRy, linelength, LdMem)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, LdtdRy, linelength, LdMem)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, OutRy, linelength, LdMem)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, Hline, linelength, LdMem)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, InvRy, linelength, LdMem)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, CmpRy, linelength, LdMem)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, SpecFun, linelength, LdMem)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, Spectoken, linelength, LdMem)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, Token32bs, linelength, LdMem)
                    || isLdMemType(memx, memy - tokenlen, cornorstate, 0xF0, Reline, linelength, LdMem)) ? (ushort)0x10 : ladunpass;
            }
            valuesum |= (isLdMemType(memx, memy, cornorstate, 0xF0, OpenRy, linelength, LdMem)
                || isLdMemType(memx, memy, cornorstate, 0xF0, CloseRy, linelength, LdMem)
                || isLdMemType(memx, memy, cornorstate, 0xF0, LdtuRy, linelength, LdMem)
                || isLdMemType(memx, memy, cornorstate, 0xF0, LdtdRy, linelength, LdMem)
                || isLdMemType(memx, memy, cornorstate, 0xF0, OutRy, linelength, LdMem)
                || isLdMemType(memx, memy, cornorstate, 0xF0, Hline, linelength, LdMem)
                || isLdMemType(memx, memy, cornorstate, 0xF0, InvRy, linelength, LdMem)
                || isLdMemType(memx, memy, cornorstate, 0xF0, CmpRy, linelength, LdMem)
                || isLdMemType(memx, memy, cornorstate, 0xF0, SpecFun, linelength, LdMem)
                || isLdMemType(memx, memy, cornorstate, 0xF0, Spectoken, linelength, LdMem)
                || isLdMemType(memx, memy, cornorstate, 0xF0, Token32bs, linelength, LdMem)
                || isLdMemType(memx, memy, cornorstate, 0xF0, Reline, linelength, LdMem)) ? (ushort)ladpass : ladunpass;
            switch (valuesum)
            {
                case 0x00:                              //all false
                case 0x10:                              //west true
                case 0x1000:                              //north true
                    LdMem[memx * linelength + memy + cornorstate] &= 0xF0;
                    break;
                case 0x100:                              //south true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_vl, linelength, ref LdMem);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline, linelength, ref LdMem);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy, linelength, ref LdMem);
                    break;
                case 0x01:                              //east true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_hl, linelength, ref LdMem);
                    break;
                case 0x1010:                              //westnorth true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_RD, linelength, ref LdMem);
                    break;
                case 0x110:                              //westsouth true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_RU, linelength, ref LdMem);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline, linelength, ref LdMem);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy, linelength, ref LdMem);
                    break;
                case 0x101:                              //southeast true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_LU, linelength, ref LdMem);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline, linelength, ref LdMem);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy, linelength, ref LdMem);
                    break;
                case 0x1001:                              //northeast true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_LD, linelength, ref LdMem);
                    break;
                case 0x1100:                              //northsouth true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_vl, linelength, ref LdMem);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline, linelength, ref LdMem);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy, linelength, ref LdMem);
                    break;
                case 0x11:                              //westeast true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_hl, linelength, ref LdMem);
                    break;
                case 0x1011:                              //northwesteast true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_UvDh, linelength, ref LdMem);
                    break;
                case 0x1110:                              //northwestsouth true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_LhRv, linelength, ref LdMem);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline, linelength, ref LdMem);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy, linelength, ref LdMem);
                    break;
                case 0x111:                              //westsoutheast true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_UhDv, linelength, ref LdMem);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline, linelength, ref LdMem);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy, linelength, ref LdMem);
                    break;
                case 0x1101:                              //northsoutheast true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_LvRh, linelength, ref LdMem);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline, linelength, ref LdMem);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy, linelength, ref LdMem);
                    break;
                case 0x1111:                              //all true
                    SetLdMemType(memx, memy, cornorstate, (byte)0xF0, Cornor_Cros, linelength, ref LdMem);
                    SetLdMemType(memx, memy, relayvline, (byte)0x0F, Dcorvline, linelength, ref LdMem);
                    if (memx + 1 < LadMaxLine)
                        revisecornor(memx + 1, memy, linelength, ref LdMem);
                    break;

            }
        }

        public void LadderGoToTopAction()
        {
            LDB.mem_x = 0;
        }
        public void LadderGoToEndAction()
        {
            LDB.mem_x = (int)LDB.LadLineEnd;
        }
        public void LadderSelectAllAction()
        {
            LDB.SetBlockRangeAll();
        }
        /// <summary>
        /// Inserts insert_num blank lines at memx unless in online mode or the program would reach
        /// 10000 lines; with LadLineEnd 9995 at most 4 lines are allowed.
        /// </summary>
        public void LadderInserLineAction(int memx, int insert_num)
        {
            if (MainData.OnlineModeFg == true)
                return;
            if ((LDB.LadLineEnd + insert_num) >= 10000)
            {
                MessageBox.Show(MainData.rmLang.GetString("Exceed range"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            LadderUndoAdd();
            RowCommentUndoAdd();
            ToInserLine(memx, insert_num);
            LDB.DisableLadderBlock();
            MainData.DataChangeFg = true;
            MainData.CompileFg = false;
        }
        /// <summary>
        /// Insertion stays possible while the last used line is below 9999.
        /// </summary>
        public bool AbleToInsertLine()
        {
            if (MainData.OnlineModeFg == true || LDB.LadLineEnd >= (LadMaxLine - 1))
                return false;
            else
                return true;
        }
        /// <summary>
        /// True when the cursor line belongs to a table diagram.
        /// </summary>
        public bool AbleToEditTable()
        {
            int TableNum = -1;
            int TableSize = -1;

            if (isVRTDiagram(LDB.mem_x, ref TableNum, ref TableSize))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Moves every line from memx down by num, clears the lines that open up, and shifts table
        /// records, edit ranges, labels and row comments to match before LadLineEnd grows. Lines
        /// pushed past the end of LdMem are lost.
        /// </summary>
        private void ToInserLine(int memx, int num)
        {
            int tableTop = 0, tableSize = 0;

            // An insert inside a table happens above the whole table.
            if (isVRTDiagram(memx, ref tableTop, ref tableSize))
            {
                memx = tableTop;
            }
            // Table records at or below the insert point move with their lines.
            foreach (TblDataStruct tblData in MainData.TblDataList)
            {
                if (tblData != null && tblData.LadNum >= memx)
                {
                    tblData.LadNum = tblData.LadNum + num;
                }
            }
            //-------
            EditRangeInsertModify(memx, num);
            // Array.Copy copes with overlapping source and destination in one array, so lines
            // shift down in place. Example: memx 10 and num 2 copy from byte 500 to byte 600.
            Array.Copy(LdData.LdMem, memx * linesize, LdData.LdMem, (memx + num) * linesize, LdData.LdMem.Length - (memx + num) * linesize);
            // The opened lines still hold copies of the moved ones, so they are cleared.
            Array.Clear(LdData.LdMem, memx * linesize, num * linesize);

            // Where the line above has an element with a down-line, the first new line gets a
            // vertical line at that column so the branch stays connected; its byte 1 ends as 0x61,
            // Vline with Cornor_vl.
            if (memx > 0)
            {
                for (int i = 0; i < linesize; i += tokenlen)
                {
                    if (!isLdMemType(memx - 1, i, relaystate, 0xF0, ladderState)
                        && !isLdMemType(memx - 1, i, relaystate, 0xF0, Spectoken)
                        && !isLdMemType(memx - 1, i, relaystate, 0xF0, Token32bs)
                        && isLdMemType(memx - 1, i, relayvline, 0xF0, Dcorvline))
                    {
                        SetLdMemType(memx, i, relayvline, (byte)0x0F, Dcorvline);
                        SetLdMemType(memx, i, relaystate, (byte)0x0F, Vline);
                        SetLdMemType(memx, i, relaystate, (byte)0xF0, Cornor_vl);
                    }
                }
            }
            // Marks the networks around the new lines as edited, then shifts labels and row
            // comments; the row comment calls still see the old LadLineEnd.
            LadderModifyRange(memx, memx + num - 1);
            InsertLine_ModifyLabel(memx, num);
            LDB.Comment.ReviseRowCmtDataSet((int)(LDB.LadLineEnd + 1));
            LDB.Comment.InsertRowCmtDataSet(memx, num);
            LDB.LadLineEnd = LDB.LadLineEnd + ((uint)num);
        }

        /// <summary>
        /// Copies the bytes between two block corners, token by token, into a new array; a block is
        /// normalised first by LDB.resetBlockRange. Nothing is copied for the comment region (memy
        /// -5).
        /// </summary>
        private void BkLdmemData(int memx, int memy, Point ptBeg, Point ptEnd, bool isBlock, byte[] src, out byte[] btLdmem)
        {
            int size = 0, start_addr, end_addr;
            if (isBlock)
            {
                LDB.resetBlockRange(ref ptBeg, ref ptEnd);
                start_addr = ptBeg.X * linesize + ptBeg.Y;
                end_addr = ptEnd.X * linesize + ptEnd.Y;
                btLdmem = new byte[end_addr - start_addr];
                while (start_addr < end_addr)
                {
                    Array.Copy(LDB.LdData.LdMem, start_addr, btLdmem, size, tokenlen);
                    size += tokenlen;
                    start_addr += tokenlen;
                }
            }
            else
            {
                if (memy == -5)//comment region
                {
                    btLdmem = null;
                    return;
                }
                start_addr = ptBeg.X * linesize + ptBeg.Y;
                end_addr = ptEnd.X * linesize + ptEnd.Y;
                btLdmem = new byte[end_addr - start_addr];
                while (start_addr < end_addr)
                {
                    Array.Copy(LDB.LdData.LdMem, start_addr, btLdmem, size, tokenlen);
                    size += tokenlen;
                    start_addr += tokenlen;
                }
            }
        }

        private void reloadLdmem(int memx, int memy, Point ptBeg, Point ptEnd, bool isBlock, byte[] btLdmem)
        {
            int start_addr, end_addr;
            // Block case: btLdmem is written back at the normalised block start.
            if (isBlock)
            {
                LDB.resetBlockRange(ref ptBeg, ref ptEnd);
                start_addr = ptBeg.X * linesize + ptBeg.Y;
                end_addr = ptEnd.X * linesize + ptEnd.Y;

                Array.Copy(btLdmem, 0, LDB.LdData.LdMem, start_addr, btLdmem.Length);
            }
            else
            {
                if (memy != -5)
                {
                    start_addr = ptBeg.X * linesize + ptBeg.Y;
                    end_addr = ptEnd.X * linesize + ptEnd.Y;
                    btLdmem = new byte[end_addr - start_addr];
                    Array.Copy(btLdmem, 0, LDB.LdData.LdMem, start_addr, btLdmem.Length);
                }
            }
        }

        /// <summary>
        /// Deletes the selected block, or the component at the cursor when nothing is selected,
        /// after taking snapshots; with a block the cursor goes to the block's start.
        /// </summary>
        public void LadderDeleteAction(ref int memx, ref int memy)
        {
            if (MainData.OnlineModeFg == true)
                return;
            LadderUndoAdd();
            RowCommentUndoAdd();
            ToDeleteBlock(memx, memy, LDB.ptBlkBeg, LDB.ptBlkEnd, LDB.bBlocking);
            if (LDB.bBlocking)
            {
                LDB.DisableLadderBlock();
                memx = LDB.ptBlkBeg.X; memy = LDB.ptBlkBeg.Y;
            }
            MainData.DataChangeFg = true;
            MainData.CompileFg = false;
        }
        public bool AbleToDelete()
        {
            if (MainData.OnlineModeFg == true)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Clears every component between ptBeg and ptEnd by walking LdMem addresses. The edit
        /// range is recorded first because it is found from the network as it still stands.
        /// </summary>
        private void ToDeleteBlock(int memx, int memy, Point ptBeg, Point ptEnd, bool isBlock)
        {
            EditRangeDelModify(memx);
            int start_addr, end_addr;
            if (isBlock)
            {
                LDB.resetBlockRange(ref ptBeg, ref ptEnd);
                start_addr = ptBeg.X * linesize + ptBeg.Y;
                end_addr = ptEnd.X * linesize + ptEnd.Y;
                while (start_addr < end_addr)
                {
                    start_addr += Math.Max(DeleteComponent((int)(start_addr / linesize), start_addr % linesize), tokenlen);
                }
            }
            else
            {
                // In the comment region only the label of that line is removed.
                if (memy == -5)
                {
                    DeleteComponent(memx, memy);
                    return;
                }
                start_addr = ptBeg.X * linesize + ptBeg.Y;
                end_addr = ptEnd.X * linesize + ptEnd.Y;
                while (start_addr < end_addr)
                {
                    start_addr += Math.Max(DeleteComponent(start_addr / linesize, start_addr % linesize), tokenlen);
                }
            }
        }
        /// <summary>
        /// Clears one component found by getComponentLen and returns its length in bytes. In the
        /// comment region the line's label goes; in a table the whole table and its record go;
        /// otherwise the bytes are cleared and the corners left and right of the gap recomputed.
        /// </summary>
        private int DeleteComponent(int memx, int memy)
        {
            int TableNum = 0, TableSize = 0;
            int len;
            Point ptBeg, ptEnd;
            ptBeg = new System.Drawing.Point();
            ptEnd = new System.Drawing.Point();
            len = getComponentLen(memx, memy, ref ptBeg, ref ptEnd);
            memx = ptBeg.X; memy = ptBeg.Y;
            if (memy == -5)//comment region
            {
                EraseLabel(memx);
            }
            else if (isVRTDiagram(memx, ref TableNum, ref TableSize))
            {
                MainData.TblDataList.RemoveAt(MainData.TblDataList.IndexOf(TableNum, true));
                Array.Clear(LdData.LdMem, memx * linesize + memy, len);
            }
            else
            {
                Array.Clear(LdData.LdMem, memx * linesize + memy, len);
                if (memy >= 0)
                    revisecornor(memx, memy);
                if ((memy + len) < linesize)
                    revisecornor(memx, memy + len);
            }
            return len;
        }
        public void LadderDeleteLineAction(ref int memx, ref int memy)
        {
            if (MainData.OnlineModeFg == true)
                return;
            LadderUndoAdd();
            RowCommentUndoAdd();
            ToDeleteLine(memx, memy);
            if (LDB.bBlocking)
            {
                LDB.DisableLadderBlock();
                memx = LDB.ptBlkBeg.X; memy = LDB.ptBlkBeg.Y;
            }
            MainData.DataChangeFg = true;
            MainData.CompileFg = false;
        }
        public bool AbleToDeleteLine()
        {
            if (MainData.OnlineModeFg == true)
                return false;
            return true;
        }
        private void ToDeleteLine(int memx, int memy)
        {
            EditRangeDelModify(memx);
            int DelNum;
            int StartCmdLineNum;
            int EndCmdLineNum;
            if (LDB.bBlocking)
            {
                LDB.resetBlockRange(ref LDB.ptBlkBeg, ref LDB.ptBlkEnd);
                StartCmdLineNum = LDB.ptBlkBeg.X;
                EndCmdLineNum = LDB.ptBlkEnd.X;
                DelNum = EndCmdLineNum - StartCmdLineNum + 1;
            }
            else
            {
                int TableNum = 0;
                int TableSize = 0;

                DelNum = 1;
                if (isVRTDiagram(memx, ref TableNum, ref TableSize))
                {//Clear VRT diagram
                    memx = TableNum;
                    DelNum = TableSize;
                    MainData.TblDataList.RemoveAt(MainData.TblDataList.IndexOf(memx, true));
                }
                StartCmdLineNum = memx;
                EndCmdLineNum = memx + DelNum - 1;
            }
            if (EndCmdLineNum > LDB.LadLineEnd)
                return;
            //----------------
            foreach (TblDataStruct tblData in MainData.TblDataList)
            {
                if (tblData.LadNum >= EndCmdLineNum)
                {
                    tblData.LadNum -= DelNum;
                }
            }
            LDB.Comment.DeleteRowCmtDataSet(StartCmdLineNum, DelNum);
            //----------------
            Array.Copy(LdData.LdMem, (EndCmdLineNum + 1) * linesize, LdData.LdMem, StartCmdLineNum * linesize, (LDB.LadLineEnd - EndCmdLineNum) * linesize);
            Array.Clear(LdData.LdMem, (int)(LDB.LadLineEnd - (EndCmdLineNum - StartCmdLineNum)) * linesize, (EndCmdLineNum - StartCmdLineNum + 1) * linesize);
            DeleteLine_ModifyLabel(StartCmdLineNum, DelNum);
            EditRangeDelLine(StartCmdLineNum, DelNum);
            LDB.LadLineEnd -= (uint)DelNum;
        }

        public void ToDeleteEmptyLine(int memx, int memy)
        {
            EditRangeDelModify(memx);
            int DelNum;
            int StartCmdLineNum;
            int EndCmdLineNum;
            DelNum = 1;
            StartCmdLineNum = memx;
            EndCmdLineNum = memx;
                //----------------
            foreach (TblDataStruct tblData in MainData.TblDataList)
            {
                if (tblData.LadNum >= EndCmdLineNum)
                {
                    tblData.LadNum -= DelNum;
                }
            }
            LDB.Comment.DeleteRowCmtDataSet(StartCmdLineNum, DelNum);
            //----------------
            Array.Copy(LdData.LdMem, (EndCmdLineNum + 1) * linesize, LdData.LdMem, StartCmdLineNum * linesize, (LDB.LadLineEnd - EndCmdLineNum) * linesize);
            Array.Clear(LdData.LdMem, (int)(LDB.LadLineEnd - (EndCmdLineNum - StartCmdLineNum)) * linesize, (EndCmdLineNum - StartCmdLineNum + 1) * linesize);
            DeleteLine_ModifyLabel(StartCmdLineNum, DelNum);
            EditRangeDelLine(StartCmdLineNum, DelNum);
            LDB.LadLineEnd -= (uint)DelNum;
        }

        public void LadderCopyAction(int memx, int memy)
        {
            if (MainData.OnlineModeFg == true)
                return;
            if (memy == -5)
            {
                MessageBox.Show(MainData.rmLang.GetString("Copying forbidden"), MainData.rmLang.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ToCopyBlock(memx, memy);
        }
        public bool AbleToCopy()
        {
            if (!MainData.OnlineModeFg && LDB.mem_y != -5)
                return true;
            return false;
        }
        private void ToCopyBlock(int memx, int memy)
        {
            Point ptTempBeg = new Point();
            Point ptTempEnd = new Point();
            int TempLen = 0;

            LadderCopyObject Copyobj;

            if (LDB.bBlocking)
            {
                //Ensure BlockSel is arranged
                LDB.resetBlockRange(ref LDB.ptBlkBeg, ref LDB.ptBlkEnd);
                ptTempBeg = LDB.ptBlkBeg; ptTempEnd = LDB.ptBlkEnd;
                if ((TempLen = LDB.GetBlockRangeLen(LDB.ptBlkBeg, LDB.ptBlkEnd)) > 0)
                {
                    Copyobj = new LadderCopyObject(ptTempBeg, ptTempEnd, TempLen);
                    Array.Copy(LdData.LdMem, ptTempBeg.X * linesize + ptTempBeg.Y, Copyobj.copyData, 0, TempLen);
                    getVRTDataformRange(ptTempBeg.X, ptTempEnd.X, ref Copyobj.listTblData);
                    try
                    {
                        string frm = Copyobj.ToString();
                        Clipboard.Clear();
                        MemoryStream fs = new MemoryStream();
                        IFormatter bFormat = new BinaryFormatter();
                        bFormat.Serialize(fs, Copyobj);
                        fs.Position = 0;
                        Clipboard.SetData(frm, fs);
                    }
                    catch (Exception Excep)
                    {
                        MessageBox.Show(Excep.Message);
                    }
                }
            }
            else if (memy >= 0)
            {
                TempLen = getComponentLen(memx, memy, ref ptTempBeg, ref ptTempEnd);
                Copyobj = new LadderCopyObject(ptTempBeg, ptTempEnd, TempLen);

                Array.Copy(LdData.LdMem, ptTempBeg.X * linesize + ptTempBeg.Y, Copyobj.copyData, 0, TempLen);
                getVRTDataformRange(ptTempBeg.X, ptTempEnd.X, ref Copyobj.listTblData);
                try
                {
                    string frm = Copyobj.ToString();
                    Clipboard.Clear();
                    MemoryStream fs = new MemoryStream();
                    IFormatter bFormat = new BinaryFormatter();
                    bFormat.Serialize(fs, Copyobj);
                    fs.Position = 0;
                    Clipboard.SetData(frm, fs);
                }
                catch (Exception Excep)
                {
                    MessageBox.Show(Excep.Message);
                }
            }
        }
        public void LadderPasteAction(ref int memx, ref int memy)
        {
            if (MainData.OnlineModeFg == true)
                return;
            if (memy == -5)
            {
                MessageBox.Show(MainData.rmLang.GetString("Pasting forbidden"), MainData.rmLang.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            LadderUndoAdd();
            RowCommentUndoAdd();
            ToPasteBlock(memx, memy);
            if (LDB.bBlocking)
            {
                LDB.DisableLadderBlock();
                memx = LDB.ptBlkBeg.X; memy = LDB.ptBlkBeg.Y;
            }
            MainData.DataChangeFg = true;
            MainData.CompileFg = false;
        }
        public void LadderPasteAction(ref int memx, ref int memy, int iVerticalScrollValue, int iHorizontalScrollValue)
        {
            if (MainData.OnlineModeFg == true)
                return;
            if (memy == -5)
            {
                MessageBox.Show(MainData.rmLang.GetString("Pasting forbidden"), MainData.rmLang.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            LadderUndoAdd(iVerticalScrollValue, iHorizontalScrollValue);
            RowCommentUndoAdd();
            ToPasteBlock(memx, memy);
            if (LDB.bBlocking)
            {
                memx = LDB.ptBlkBeg.X; memy = LDB.ptBlkBeg.Y;
            }
            MainData.DataChangeFg = true;
            MainData.CompileFg = false;
        }
        public void LadderPasteAction4Compare(ref int memx, ref int memy, int iVerticalScrollValue, int iHorizontalScrollValue)
        {
            if (MainData.OnlineModeFg == true)
                return;
            if (memy == -5)
            {
                MessageBox.Show(MainData.rmLang.GetString("Pasting forbidden"), MainData.rmLang.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            LadderUndoAdd(iVerticalScrollValue, iHorizontalScrollValue);
            RowCommentUndoAdd();
            ToPasteBlock4Compare(memx, memy);
            if (LDB.bBlocking)
            {
                memx = LDB.ptBlkBeg.X; memy = LDB.ptBlkBeg.Y;
            }
            MainData.DataChangeFg = true;
            MainData.CompileFg = false;
        }
        public bool AbleToInsertBlock()
        {
            return AbleToPaste();
        }
        private int getCopyBlockLineNum()
        {
            string frm = "MLCEditor.LadderCopyObject";
            int iReturn = 0;
            if (Clipboard.ContainsData(frm))
            {
                MemoryStream fs = (MemoryStream)Clipboard.GetData(frm);
                IFormatter bFormat = new BinaryFormatter();
                bFormat.Binder = new CopyObjectBinder();
                if (fs != null)
                {
                    LadderCopyObject Copyobj = (LadderCopyObject)bFormat.Deserialize(fs);
                    iReturn = Copyobj.ptCopyEnd.X - Copyobj.ptCopyBeg.X + 1;
                }
            }
            return iReturn;
        }
        private bool CopyBlockisCompleteLine()
        {
            string frm = "MLCEditor.LadderCopyObject";
            bool bReturn = false;
            if (Clipboard.ContainsData(frm))
            {
                MemoryStream fs = (MemoryStream)Clipboard.GetData(frm);
                IFormatter bFormat = new BinaryFormatter();
                bFormat.Binder = new CopyObjectBinder();
                if (fs != null)
                {
                    LadderCopyObject Copyobj = (LadderCopyObject)bFormat.Deserialize(fs);
                    if (Copyobj.ptCopyBeg.Y == 0 && Copyobj.ptCopyEnd.Y == linesize)
                        bReturn = true;
                }
            }
            return bReturn;
        }
        public void LadderInserBlockAction(ref int memx, ref int memy)
        {
            if (MainData.OnlineModeFg == true)
                return;
            if (memy == -5)
            {
                MessageBox.Show(MainData.rmLang.GetString("Pasting forbidden"), MainData.rmLang.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            LadderUndoAdd();
            RowCommentUndoAdd();
            ToInserLine(memx, getCopyBlockLineNum());
            memy = 0;
            ToPasteBlock(memx, memy);
            if (LDB.bBlocking)
            {
                LDB.DisableLadderBlock();
            }
            MainData.DataChangeFg = true;
            MainData.CompileFg = false;
        }
        public bool AbleToPaste()
        {
            string frm = "MLCEditor.LadderCopyObject";
            if (!MainData.OnlineModeFg && LDB.mem_y != -5)
                if (Clipboard.ContainsData(frm))
                    return true;
            return false;
        }
        private void ToPasteBlock(int memx, int memy)
        {
            string frm = "MLCEditor.LadderCopyObject";
            if (LDB.bBlocking)
            {
                LDB.resetBlockRange(ref LDB.ptBlkBeg, ref LDB.ptBlkEnd);
                memx = LDB.ptBlkBeg.X; memy = LDB.ptBlkBeg.Y;
            }
            int m, p;        //index
            int cpyindex = 0;
            int len;        //length

            try
            {
                if (Clipboard.ContainsData(frm))
                {
                    MemoryStream fs = (MemoryStream)Clipboard.GetData(frm);
                    IFormatter bFormat = new BinaryFormatter();
                    bFormat.Binder = new CopyObjectBinder();
                    if (fs == null) return;

                    LadderCopyObject Copyobj = (LadderCopyObject)bFormat.Deserialize(fs);
                    //reset memx,memy for pasting memx statrt logic line
                    {
                        int tempMemX = memx;
                        int tempMemY = memy;
                        LDB.GetSpecTokenFirst(ref tempMemX, ref tempMemY);
                        if (tempMemX + (Copyobj.ptCopyEnd.X - Copyobj.ptCopyBeg.X) >= 10000)
                        {
                            MessageBox.Show(MainData.rmLang.GetString("Not enough space"),
                                            MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        Point newBlkBeg = new Point(tempMemX, tempMemY);
                        Point newBlkEnd = new Point(tempMemX + (LDB.ptBlkEnd.X - LDB.ptBlkBeg.X), LDB.ptBlkEnd.Y);
                        if (LDB.bBlocking && ((newBlkEnd.X - newBlkBeg.X + 1) < (Copyobj.ptCopyEnd.X - Copyobj.ptCopyBeg.X + 1)))
                        {
                            MessageBox.Show(MainData.rmLang.GetString("Not enough in network"),
                                                MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        //Crossline use
                        byte vlinecorestore = catchcornor(tempMemX, tempMemY);
                        byte vlinestore = catchvline(tempMemX, tempMemY);
                        //
                        ToDeleteBlock(tempMemX, tempMemY, newBlkBeg, newBlkEnd, LDB.bBlocking);
                        reloadcornor(tempMemX, tempMemY, vlinecorestore);
                        reloadvline(tempMemX, tempMemY, vlinestore);
                        //
                        for (m = Copyobj.ptCopyBeg.X, cpyindex = 0; m <= Copyobj.ptCopyEnd.X; ++m, ++tempMemX)
                        {
                            if ((Copyobj.copyData[cpyindex] & 0xF0) == ladcmtState)                 // LadderSegCmt Info
                            {

                                len = linesize;
                                Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize, linesize);
                                cpyindex = cpyindex + linesize;
                            }
                            else if ((Copyobj.copyData[cpyindex] & 0xF0) == ladtblState)            // Table Info
                            {
                                len = linesize;
                                TblDataStruct Data = Copyobj.listTblData.GetItem(m, true);
                                Data.LadNum = tempMemX;
                                MainData.TblDataList.Add(Data);
                                int tableLen = Data.getLineNum();
                                Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize, tableLen * linesize);
                                cpyindex = cpyindex + (linesize * tableLen);
                                m = m + tableLen - 1;
                                tempMemX = tempMemX + tableLen - 1;
                            }
                            else if (m == Copyobj.ptCopyBeg.X)              //Start Line
                            {
                                p = Copyobj.ptCopyBeg.Y;
                                if (Copyobj.ptCopyBeg.X == Copyobj.ptCopyEnd.X)          //Exist Only One Line
                                {
                                    while (p < Copyobj.ptCopyEnd.Y)
                                    {
                                        byte tempcornor, tempvline;
                                        if (((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == SpecFun)
                                            || ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == OutRy))
                                        //OutSign & SPECFUNC, AppendSignLen is Copyobj token_wide
                                        {
                                            if ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == SpecFun)
                                                len = LDB.GetSpecFunLen((int)cpyindex / linesize, (int)(cpyindex % linesize), Copyobj.copyData) * tokenlen;
                                            else
                                                len = tokenlen;
                                            //Fill Hline
                                            tempcornor = catchcornor(tempMemX, linesize - len);
                                            tempvline = catchvline(tempMemX, linesize - len);
                                            if (tempMemY > (linesize - len))
                                                tempMemY = (linesize - len);
                                            HlineFillin(ref tempMemX, ref tempMemY, linesize - tempMemY - len);
                                            //
                                            Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, len);
                                            reloadcornor(tempMemX, tempMemY, tempcornor);
                                            reloadvline(tempMemX, tempMemY, tempvline);
                                            revisecornor(tempMemX, tempMemY);
                                        }
                                        else if ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == CmpRy)
                                        {
                                            tempcornor = catchcornor(tempMemX, tempMemY);
                                            tempvline = catchvline(tempMemX, tempMemY);
                                            len = LDB.GetSpecFunLen((int)cpyindex / linesize, (int)(cpyindex % linesize), Copyobj.copyData) * tokenlen;
                                            if (tempMemY > (linesize - len))                //Check Line is end?
                                                tempMemY = (linesize - len);
                                            Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, len);
                                            reloadcornor(tempMemX, tempMemY, tempcornor);
                                            reloadvline(tempMemX, tempMemY, tempvline);
                                            revisecornor(tempMemX, tempMemY);
                                        }
                                        else
                                        {
                                            tempcornor = catchcornor(tempMemX, tempMemY);
                                            tempvline = catchvline(tempMemX, tempMemY);
                                            Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, tokenlen);
                                            reloadcornor(tempMemX, tempMemY, tempcornor);
                                            reloadvline(tempMemX, tempMemY, tempvline);
                                            revisecornor(tempMemX, tempMemY);
                                            len = tokenlen;
                                        }
                                        tempMemY = tempMemY + len;
                                        p = p + len;
                                        cpyindex = cpyindex + len;
                                    }
                                    if (tempMemY < linesize)
                                        revisecornor(tempMemX, tempMemY);
                                }
                                else
                                {
                                    while (p < linesize)
                                    {
                                        if (((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == SpecFun)
                                            || ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == OutRy))      //OutSign & SPECFUNC
                                        {
                                            if ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == SpecFun)
                                                len = LDB.GetSpecFunLen((int)cpyindex / linesize, (int)(cpyindex % linesize), Copyobj.copyData) * tokenlen;
                                            else
                                                len = tokenlen; 
                                            //Fill Hline
                                            if (tempMemY > (linesize - len))
                                                tempMemY = (linesize - len);
                                            HlineFillin(ref tempMemX, ref tempMemY, linesize - tempMemY - len);
                                            //
                                            Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, len);
                                        }
                                        else if ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == CmpRy)
                                        {
                                            len = LDB.GetSpecFunLen((int)cpyindex / linesize, (int)(cpyindex % linesize), Copyobj.copyData) * tokenlen;
                                            if (tempMemY > (linesize - len))                //Check Line is end?
                                                tempMemY = (linesize - len);
                                            Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, len);
                                        }
                                        else
                                        {
                                            Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, tokenlen);
                                            len = tokenlen;
                                        }
                                        tempMemY = tempMemY + len;
                                        p = p + len;
                                        cpyindex = cpyindex + len;
                                    }
                                }
                            }
                            else if (m == Copyobj.ptCopyEnd.X)              //Paste Last Line
                            {
                                p = tempMemY = 0;
                                while (p < Copyobj.ptCopyEnd.Y)
                                {
                                    if (((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == SpecFun)
                                        || ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == OutRy))
                                    //OutSign & SPECFUNC, AppendSignLen is Copyobj token_wide
                                    {
                                        if ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == SpecFun)
                                            len = LDB.GetSpecFunLen((int)cpyindex / linesize, (int)(cpyindex % linesize), Copyobj.copyData) * tokenlen;
                                        else
                                            len = tokenlen; 
                                        //Fill Hline
                                        byte cornorstore = catchcornor(tempMemX, linesize - len);
                                        byte vlinestore2 = catchvline(tempMemX, linesize - len);
                                        if (tempMemY > (linesize - len))
                                            tempMemY = (linesize - len);
                                        HlineFillin(ref tempMemX, ref tempMemY, linesize - tempMemY - len);
                                        //
                                        Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, len);
                                        reloadcornor(tempMemX, tempMemY, cornorstore);
                                        reloadvline(tempMemX, tempMemY, vlinestore2);
                                        revisecornor(tempMemX, tempMemY);
                                    }
                                    else if ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == CmpRy)
                                    {
                                        byte cornorstore = catchcornor(tempMemX, tempMemY);
                                        byte vlinestore2 = catchvline(tempMemX, tempMemY);
                                        len = LDB.GetSpecFunLen((int)cpyindex / linesize, (int)(cpyindex % linesize), Copyobj.copyData) * tokenlen;
                                        if (tempMemY > (linesize - len))                //Check Line is end?
                                            tempMemY = (linesize - len);
                                        Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, len);
                                        reloadcornor(tempMemX, tempMemY, cornorstore);
                                        reloadvline(tempMemX, tempMemY, vlinestore2);
                                        revisecornor(tempMemX, tempMemY);
                                    }
                                    else
                                    {
                                        byte cornorstore = catchcornor(tempMemX, tempMemY);
                                        byte vlinestore2 = catchvline(tempMemX, tempMemY);
                                        Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, tokenlen);
                                        reloadcornor(tempMemX, tempMemY, cornorstore);
                                        reloadvline(tempMemX, tempMemY, vlinestore2);
                                        revisecornor(tempMemX, tempMemY);
                                        len = tokenlen;
                                    }
                                    tempMemY = tempMemY + len;
                                    p = p + len;
                                    cpyindex = cpyindex + len;
                                }
                                if (tempMemY < linesize)
                                    revisecornor(tempMemX, tempMemY);
                            }
                            else
                            {
                                Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize, linesize);
                                cpyindex = cpyindex + linesize;
                            }
                        }
                    }
                    LadderModifyRange(memx, memx + (Copyobj.ptCopyEnd.X - Copyobj.ptCopyBeg.X));
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message);
            }
        }
        private void ToPasteBlock4Compare(int memx, int memy)
        {
            string frm = "MLCEditor.LadderCopyObject";
            if (LDB.bBlocking)
            {
                LDB.resetBlockRange(ref LDB.ptBlkBeg, ref LDB.ptBlkEnd);
                memx = LDB.ptBlkBeg.X; memy = LDB.ptBlkBeg.Y;
            }
            int m, p;        //index
            int cpyindex = 0;
            int len;        //length

            try
            {
                if (Clipboard.ContainsData(frm))
                {
                    MemoryStream fs = (MemoryStream)Clipboard.GetData(frm);
                    IFormatter bFormat = new BinaryFormatter();
                    bFormat.Binder = new CopyObjectBinder();
                    if (fs == null) return;

                    LadderCopyObject Copyobj = (LadderCopyObject)bFormat.Deserialize(fs);
                    //reset memx,memy for pasting memx statrt logic line
                    {
                        int tempMemX = memx;
                        int tempMemY = memy;
                        LDB.GetSpecTokenFirst(ref tempMemX, ref tempMemY);
                        if (tempMemX + (Copyobj.ptCopyEnd.X - Copyobj.ptCopyBeg.X) >= 10000)
                        {
                            MessageBox.Show(MainData.rmLang.GetString("Not enough space"),
                                            MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        Point newBlkBeg = new Point(tempMemX, tempMemY);
                        Point newBlkEnd = new Point(tempMemX + (LDB.ptBlkEnd.X - LDB.ptBlkBeg.X), LDB.ptBlkEnd.Y);
                        if (LDB.bBlocking && ((newBlkEnd.X - newBlkBeg.X + 1) < (Copyobj.ptCopyEnd.X - Copyobj.ptCopyBeg.X + 1)))
                        {
                            MessageBox.Show(MainData.rmLang.GetString("Not enough in network"),
                                                MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        //Crossline use
                        byte vlinecorestore = catchcornor(tempMemX, tempMemY);
                        byte vlinestore = catchvline(tempMemX, tempMemY);

                        //Copy Pasted LadMem For Origin
                        byte[] CpBuffBlock = new byte[Copyobj.copyData.Length];
                        Array.Copy(Copyobj.copyData, 0, CpBuffBlock, 0, Copyobj.copyData.Length);
                        //

                        ToDeleteBlock(tempMemX, tempMemY, newBlkBeg, newBlkEnd, LDB.bBlocking);
                        reloadLdmem(tempMemX, tempMemY, newBlkBeg, newBlkEnd, LDB.bBlocking, CpBuffBlock);
                        reloadcornor(tempMemX, tempMemY, vlinecorestore);
                        reloadvline(tempMemX, tempMemY, vlinestore);
                        //
                        for (m = Copyobj.ptCopyBeg.X, cpyindex = 0; m <= Copyobj.ptCopyEnd.X; ++m, ++tempMemX)
                        {
                            if ((Copyobj.copyData[cpyindex] & 0xF0) == ladcmtState)                 // LadderSegCmt Info
                            {

                                len = linesize;
                                Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize, linesize);
                                cpyindex = cpyindex + linesize;
                            }
                            else if ((Copyobj.copyData[cpyindex] & 0xF0) == ladtblState)            // Table Info
                            {
                                len = linesize;
                                TblDataStruct Data = Copyobj.listTblData.GetItem(m, true);
                                Data.LadNum = tempMemX;
                                MainData.TblDataList.Add(Data);
                                int tableLen = Data.getLineNum();
                                Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize, tableLen * linesize);
                                cpyindex = cpyindex + (linesize * tableLen);
                                m = m + tableLen - 1;
                                tempMemX = tempMemX + tableLen - 1;
                            }
                            else if (m == Copyobj.ptCopyBeg.X)              //Start Line
                            {
                                p = Copyobj.ptCopyBeg.Y;
                                if (Copyobj.ptCopyBeg.X == Copyobj.ptCopyEnd.X)          //Exist Only One Line
                                {
                                    while (p < Copyobj.ptCopyEnd.Y)
                                    {
                                        byte tempcornor, tempvline;
                                        if (((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == SpecFun)
                                            || ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == OutRy))
                                        //OutSign & SPECFUNC, AppendSignLen is Copyobj token_wide
                                        {
                                            if ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == SpecFun)
                                                len = LDB.GetSpecFunLen((int)cpyindex / linesize, (int)(cpyindex % linesize), Copyobj.copyData) * tokenlen;
                                            else
                                                len = tokenlen;
                                            //Fill Hline
                                            tempcornor = catchcornor(tempMemX, linesize - len);
                                            tempvline = catchvline(tempMemX, linesize - len);
                                            if (tempMemY > (linesize - len))
                                                tempMemY = (linesize - len);
                                            HlineFillin(ref tempMemX, ref tempMemY, linesize - tempMemY - len);
                                            //
                                            Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, len);
                                            reloadcornor(tempMemX, tempMemY, tempcornor);
                                            reloadvline(tempMemX, tempMemY, tempvline);
                                            revisecornor(tempMemX, tempMemY);
                                        }
                                        else if ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == CmpRy)
                                        {
                                            tempcornor = catchcornor(tempMemX, tempMemY);
                                            tempvline = catchvline(tempMemX, tempMemY);
                                            len = LDB.GetSpecFunLen((int)cpyindex / linesize, (int)(cpyindex % linesize), Copyobj.copyData) * tokenlen;
                                            if (tempMemY > (linesize - len))                //Check Line is end?
                                                tempMemY = (linesize - len);
                                            Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, len);
                                            reloadcornor(tempMemX, tempMemY, tempcornor);
                                            reloadvline(tempMemX, tempMemY, tempvline);
                                            revisecornor(tempMemX, tempMemY);
                                        }
                                        else
                                        {
                                            tempcornor = catchcornor(tempMemX, tempMemY);
                                            tempvline = catchvline(tempMemX, tempMemY);
                                            Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, tokenlen);
                                            reloadcornor(tempMemX, tempMemY, tempcornor);
                                            reloadvline(tempMemX, tempMemY, tempvline);
                                            revisecornor(tempMemX, tempMemY);
                                            len = tokenlen;
                                        }
                                        tempMemY = tempMemY + len;
                                        p = p + len;
                                        cpyindex = cpyindex + len;
                                    }
                                    if (tempMemY < linesize)
                                        revisecornor(tempMemX, tempMemY);
                                }
                                else
                                {
                                    while (p < linesize)
                                    {
                                        if (((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == SpecFun)
                                            || ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == OutRy))      //OutSign & SPECFUNC
                                        {
                                            if ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == SpecFun)
                                                len = LDB.GetSpecFunLen((int)cpyindex / linesize, (int)(cpyindex % linesize), Copyobj.copyData) * tokenlen;
                                            else
                                                len = tokenlen; 
                                            //Fill Hline
                                            if (tempMemY > (linesize - len))
                                                tempMemY = (linesize - len);
                                            HlineFillin(ref tempMemX, ref tempMemY, linesize - tempMemY - len);
                                            //
                                            Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, len);
                                        }
                                        else if ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == CmpRy)
                                        {
                                            len = LDB.GetSpecFunLen((int)cpyindex / linesize, (int)(cpyindex % linesize), Copyobj.copyData) * tokenlen;
                                            if (tempMemY > (linesize - len))                //Check Line is end?
                                                tempMemY = (linesize - len);
                                            Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, len);
                                        }
                                        else
                                        {
                                            Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, tokenlen);
                                            len = tokenlen;
                                        }
                                        tempMemY = tempMemY + len;
                                        p = p + len;
                                        cpyindex = cpyindex + len;
                                    }
                                }
                            }
                            else if (m == Copyobj.ptCopyEnd.X)              //Paste Last Line
                            {
                                p = tempMemY = 0;
                                while (p < Copyobj.ptCopyEnd.Y)
                                {
                                    if (((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == SpecFun)
                                        || ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == OutRy))
                                    //OutSign & SPECFUNC, AppendSignLen is Copyobj token_wide
                                    {
                                        if ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == SpecFun)
                                            len = LDB.GetSpecFunLen((int)cpyindex / linesize, (int)(cpyindex % linesize), Copyobj.copyData) * tokenlen;
                                        else
                                            len = tokenlen;
                                        //Fill Hline
                                        byte cornorstore = catchcornor(tempMemX, linesize - len);
                                        byte vlinestore2 = catchvline(tempMemX, linesize - len);
                                        if (tempMemY > (linesize - len))
                                            tempMemY = (linesize - len);
                                        HlineFillin(ref tempMemX, ref tempMemY, linesize - tempMemY - len);
                                        //
                                        Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, len);
                                        reloadcornor(tempMemX, tempMemY, cornorstore);
                                        reloadvline(tempMemX, tempMemY, vlinestore2);
                                        revisecornor(tempMemX, tempMemY);
                                    }
                                    else if ((Copyobj.copyData[cpyindex + cornorstate] & 0xF0) == CmpRy)
                                    {
                                        byte cornorstore = catchcornor(tempMemX, tempMemY);
                                        byte vlinestore2 = catchvline(tempMemX, tempMemY);
                                        len = LDB.GetSpecFunLen((int)cpyindex / linesize, (int)(cpyindex % linesize), Copyobj.copyData) * tokenlen;
                                        if (tempMemY > (linesize - len))                //Check Line is end?
                                            tempMemY = (linesize - len);
                                        Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, len);
                                        reloadcornor(tempMemX, tempMemY, cornorstore);
                                        reloadvline(tempMemX, tempMemY, vlinestore2);
                                        revisecornor(tempMemX, tempMemY);
                                    }
                                    else
                                    {
                                        byte cornorstore = catchcornor(tempMemX, tempMemY);
                                        byte vlinestore2 = catchvline(tempMemX, tempMemY);
                                        Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize + tempMemY, tokenlen);
                                        reloadcornor(tempMemX, tempMemY, cornorstore);
                                        reloadvline(tempMemX, tempMemY, vlinestore2);
                                        revisecornor(tempMemX, tempMemY);
                                        len = tokenlen;
                                    }
                                    tempMemY = tempMemY + len;
                                    p = p + len;
                                    cpyindex = cpyindex + len;
                                }
                                if (tempMemY < linesize)
                                    revisecornor(tempMemX, tempMemY);
                            }
                            else
                            {
                                Array.Copy(Copyobj.copyData, cpyindex, LdData.LdMem, tempMemX * linesize, linesize);
                                cpyindex = cpyindex + linesize;
                            }
                        }
                    }
                    LadderModifyRange(memx, memx + (Copyobj.ptCopyEnd.X - Copyobj.ptCopyBeg.X));
                }
            }
            catch (Exception excep)
            {
                MessageBox.Show(excep.Message);
            }
        }

        public void LadderCutAction(ref int memx, ref int memy)
        {
            if (MainData.OnlineModeFg == true)
                return;
            if (memy == -5)
            {
                MessageBox.Show(MainData.rmLang.GetString("Cutting forbidden"), MainData.rmLang.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            LadderUndoAdd();
            RowCommentUndoAdd();
            ToCopyBlock(memx, memy);
            ToDeleteBlock(memx, memy, LDB.ptBlkBeg, LDB.ptBlkEnd, LDB.bBlocking);
            if (LDB.bBlocking)
            {
                LDB.DisableLadderBlock();
                memx = LDB.ptBlkBeg.X; memy = LDB.ptBlkBeg.Y;
            }
            MainData.DataChangeFg = true;
            MainData.CompileFg = false;
        }
        public bool AbleToCut()
        {
            if (!MainData.OnlineModeFg && LDB.mem_y != -5)
                return true;
            return false;
        }
        public void LadderUndoAction()
        {
            UndoRedo.Undo();
        }
        public void LadderUndoAction(VScrollProperties VScroll, HScrollProperties HScroll)
        {
            UndoRedo.Undo(VScroll, HScroll);
        }
        public bool AbleToUndo()
        {
            if (MainData.OnlineModeFg == true) return false;
            return UndoRedo.AbleToUndo();
        }
        public void LadderRedoAction()
        {
            UndoRedo.Redo();
        }
        public void LadderRedoAction(VScrollProperties VScroll, HScrollProperties HScroll)
        {
            UndoRedo.Redo(VScroll, HScroll);
        }

        public void LadderEditSegmentCommentAction()
        {
            if (!(LDB.isLadderCommentState(LDB.mem_x) || isEmptyLine(LDB.mem_x))) return;
            CommandEditDialog labdialog = new CommandEditDialog(LDB, InputCmdType.LadderSegCmt);
            labdialog.tb_InputCmd.Clear();
            labdialog.tb_InputCmd.Text = LDB.ConvertLadderTokentoInstruction(LDB.mem_x, LDB.mem_y);
            labdialog.ShowDialog();
        }
        public bool AbleToRedo()
        {
            if (MainData.OnlineModeFg == true) return false;
            return UndoRedo.AbleToRedo();
        }
        //**----------------  Internal Function  ----------------**
        //** Name:        getComponentLen
        //** Description: return length of the component at (memx, memy) and its range
        //**-----------------------------------------------------------------
        private int getComponentLen(int memx, int memy, ref Point ptBeg, ref Point ptEnd)
        {

            int start_line;
            int tableTop = 0, tableSize = 0;

            LDB.GetSpecTokenFirst(ref memx, ref memy);
            if (memy < 0)
            {
                start_line = 0;
                ptBeg.X = ptEnd.X = memx;
                ptBeg.Y = memy;
                ptEnd.Y = 0;//null space
            }
            else if (isLdMemType(memx, 0, ladderState, 0xF0, ladcmtState))
            {
                start_line = linesize;
                ptBeg.X = ptEnd.X = memx;
                ptBeg.Y = 0;
                ptEnd.Y = linesize;
            }
            else if (isVRTDiagram(memx, ref tableTop, ref tableSize))
            {
                ptBeg.X = tableTop;
                ptBeg.Y = 0;
                ptEnd.X = tableTop + tableSize - 1;
                ptEnd.Y = linesize;
                start_line = tableSize * linesize;
            }
            else if (isLdMemType(memx, memy, relaystate, 0xF0, OpenRy)
                    || isLdMemType(memx, memy, relaystate, 0xF0, CloseRy)
                    || isLdMemType(memx, memy, relaystate, 0xF0, OutRy)
                    || isLdMemType(memx, memy, relaystate, 0xF0, Reline)
                    || isLdMemType(memx, memy, relaystate, 0xF0, Hline)
                    || isLdMemType(memx, memy, relaystate, 0xF0, LdtuRy)
                    || isLdMemType(memx, memy, relaystate, 0xF0, LdtdRy)
                    || isLdMemType(memx, memy, relaystate, 0xF0, InvRy)
                    || isLdMemType(memx, memy, relaystate, 0xF0, Vline))
            {
                start_line = tokenlen;
                ptBeg.X = memx; ptBeg.Y = memy;
                ptEnd.X = memx; ptEnd.Y = memy + start_line;
            }
            else if (isLdMemType(memx, memy, relaystate, 0xF0, CmpRy)
                    || isLdMemType(memx, memy, relaystate, 0xF0, SpecFun))
            {
                start_line = LDB.GetTokenLen(memx, memy) * tokenlen;
                ptBeg.X = memx; ptBeg.Y = memy;
                ptEnd.X = memx; ptEnd.Y = memy + start_line;
            }
            else if (isLdMemType(memx, memy, relayvline, 0xF0, Dcorvline))
            {
                start_line = tokenlen;
                ptBeg.X = memx; ptBeg.Y = memy;
                ptEnd.X = memx; ptEnd.Y = memy + start_line;
            }
            else
            {
                ptBeg.X = ptEnd.X = memx; ptBeg.Y = ptEnd.Y = memy;
                start_line = 0;
            }
            return start_line;
        }

        //LadderModifyRange
        //Caller:LadderEditAction:
        //ToDeleteBlock/ToPasteBlock/ToInserLine
        //Primary on edit operation in ToUndoRedoPtnAction
        public void LadderModifyRange(int StartEdit, int EndEdit)
        {
            int i;
            TLadRange p = new TLadRange();
            for (i = StartEdit; i <= EndEdit; )
            {
                if (isLdMemType(i, 0, ladderState, 0xF0, ladcmtState))
                {
                    EditRangeModify(i, i);
                    i++;
                    continue;
                }
                else
                {
                    if (!getLadNetworkRange(ref p, i))
                    {
                        EditRangeModify(i, i);
                        i++;
                        continue;
                    }
                    EditRangeModify(p.StartLine, p.EndLine);
                    i += (p.EndLine - p.StartLine + 1);
                }
            }
        }

        //EditRangeSet
        //Caller:DisplayPanel:
        //input_process/input_SegCmt/input_delvline
        //Primary on edit operation 
        public void EditRangeSet(int memx)
        {
            TLadRange p = new TLadRange();
            // Comment Region
            if ((GetLdMemType(memx, 0, ladderState) & 0xF0) == Dcorvline)
            {
                EditRangeModify(memx, memx);
                return;
            }
            if (!getLadNetworkRange(ref p, memx))
            {
              EditRangeModify(memx, memx);
              return;
            }
            EditRangeModify(p.StartLine,p.EndLine);
        }
        //LadderEditRangeModify
        //Caller:LadderEditAction:
        //LadderModifyRange & EditRangeSet
        //Primary on edit operation in ToUndoRedoPtnAction
        public void EditRangeModify(int StartEdit, int EndEdit)             //Caller:LadderEditing
        {
            int i;

            int revEditRangeIndex = isEditRange(StartEdit);
            if (revEditRangeIndex != -1)
            {
                TLadRange curRange = EditRangeList[revEditRangeIndex];
                if (curRange.StartLine < StartEdit)
                    StartEdit = curRange.StartLine;
            }
            revEditRangeIndex = isEditRange(EndEdit);
            if (revEditRangeIndex != -1)
            {
                TLadRange curRange = EditRangeList[revEditRangeIndex];
                if (curRange.EndLine > EndEdit)
                    EndEdit = curRange.EndLine;
            }
            //
            for (i = 0; i < EditRangeList.Count; i++)
            {
                TLadRange curRange = EditRangeList[i];
                if (curRange.StartLine >= StartEdit && curRange.EndLine <= EndEdit)
                    EditRangeList.Remove(curRange);
            }
            revEditRangeIndex = EditRangeMerge(StartEdit, false);
            if (revEditRangeIndex != -1)
            {
                TLadRange curRange = EditRangeList[revEditRangeIndex];
                EndEdit = curRange.EndLine;
                EditRangeList.Remove(curRange);
            }
            else
            {
                revEditRangeIndex = EditRangeMerge(StartEdit, true);
                if (revEditRangeIndex != -1)
                {
                    TLadRange curRange = EditRangeList[revEditRangeIndex];
                    StartEdit = curRange.StartLine;
                    EditRangeList.Remove(curRange);
                }
            }
            {
                TLadRange EditRange = new TLadRange();
                EditRange.StartLine = StartEdit;
                EditRange.EndLine = EndEdit;
                EditRangeList.Add(EditRange);
            }
        }

        //Name:        LadderEditRangeMerge
        //Description: Merge EditRange with before/after EditRange if overstepping linein EditRangeList.
        private int EditRangeMerge(int EditLine, bool compareFg)          //Merge EditRange if overstepping line & Caller:LadderEditAction
        {

            if (EditRangeList != null)
            {
                TLadRange curRange;
                for (int i = 0; i < EditRangeList.Count; i++)
                {
                    curRange = EditRangeList[i];
                    if (!compareFg)
                    {
                        if (EditLine == (curRange.StartLine - 1))
                            return i;
                    }
                    else
                    {
                        if (EditLine == (curRange.EndLine + 1))
                            return i;
                    }
                }
            }
            return -1;      //false
        }

        //Name:        LadderEditRangeInsertModify 
        //Description: Insert the line w/Range in EditRange for editing
        //Modify begin & end in EditRangeList:modify EditRange below inserted line.
        private void EditRangeInsertModify(int EditLine, int Range)        //
        {
            for (int j = 0; j < EditRangeList.Count; j++)
            {
                TLadRange curRange = EditRangeList[j];
                if (curRange.StartLine <= EditLine && curRange.EndLine >= EditLine)
                {
                    curRange.EndLine += Range;
                    EditRangeList[j] = curRange;
                }
                else if (curRange.StartLine > EditLine)
                {
                    curRange.StartLine += Range;
                    curRange.EndLine += Range;
                    EditRangeList[j] = curRange;
                }
            }
        }

        // int isEditRange(int EditLine):Check EditLine in EditRangeList & return row of EditRangeList
        public int isEditRange(int EditLine)
        {
            int p = -1;
            if (EditRangeList != null)
            {
                for (p = 0; p < EditRangeList.Count; p++)
                {
                    TLadRange curRange = EditRangeList[p];
                    if (EditLine >= curRange.StartLine && EditLine <= curRange.EndLine)
                    {
                        return p;
                    }
                }
            }
            return -1;
        }

        private void EditRangeDelModify(int memx)
        {
            int StartEdit, EndEdit;
            TLadRange p = new TLadRange();
            // Comment Region
            if ((GetLdMemType(memx, 0, ladderState) & 0xF0) == Dcorvline)
            {
                EditRangeModify(memx, memx);
                return;
            }

            if (LDB.bBlocking == true)
            {
                int blockmin = Math.Min(LDB.ptBlkBeg.X, LDB.ptBlkEnd.X);
                int blockmax = Math.Max(LDB.ptBlkBeg.X, LDB.ptBlkEnd.X);
                if (getLadNetworkRange(ref p, blockmin))
                {
                    StartEdit = p.StartLine;
                    EndEdit = p.EndLine;
                }
                else
                    StartEdit = EndEdit = LDB.ptBlkBeg.X;
                if (getLadNetworkRange(ref p, blockmax))
                {
                    if (p.EndLine > EndEdit)
                        EndEdit = p.EndLine;
                }
                else if (LDB.ptBlkEnd.X > EndEdit)
                    EndEdit = LDB.ptBlkEnd.X;
            }
            else
            {
                if (getLadNetworkRange(ref p, memx))
                {
                    StartEdit = p.StartLine;
                    EndEdit = p.EndLine;
                }
                else
                {
                    StartEdit = memx;
                    EndEdit = memx;
                }
            }
            EditRangeModify((int)StartEdit, (int)EndEdit);
        }

        //LadderHasEditRange
        //Caller:LDB
        //Primary on edit operation 
        public bool hasLadderEditRange()
        {
            if (EditRangeList.Count > 0)
            {
                return true;
            }
            else
                return false;
        }
        //EditRangeDelLine to modify EditRange Begin & End value when delete the line belong to Editrange.
        private void EditRangeDelLine(int EditLine, int Range)
        {
            if (EditRangeList == null) return;
            for (int i = 0; i < EditRangeList.Count; i++)
            {
                TLadRange curRange = EditRangeList[i];
                if (curRange.StartLine == EditLine)
                {
                    if (Range >= (curRange.EndLine - curRange.StartLine + 1))
                    {
                        EditRangeList.Remove(curRange);
                        i--;
                    }
                    else
                    {
                        curRange.EndLine -= Range;
                        EditRangeList[i] = curRange;
                    }
                }
                else if (EditLine > curRange.StartLine && EditLine <= curRange.EndLine)
                {
                    if ((EditLine + Range - 1) > curRange.EndLine)
                    {
                        curRange.EndLine = EditLine - 1;
                    }
                    else
                    {
                        curRange.EndLine -= Range;
                    }
                    EditRangeList[i] = curRange;
                }
                else if (EditLine < curRange.StartLine)
                {
                    if ((EditLine + Range - 1) > curRange.StartLine)
                    {
                        if ((EditLine + Range - 1) < curRange.EndLine)
                        {
                            curRange.StartLine = EditLine;
                            curRange.EndLine -= Range;
                            EditRangeList[i] = curRange;
                        }
                        else
                        {
                            EditRangeList.RemoveAt(i);
                            i--;
                        }
                    }
                    else
                    {
                        curRange.StartLine -= Range;
                        curRange.EndLine -= Range;
                        EditRangeList[i] = curRange;
                    }
                }
            }

            return;
        }

        private byte GetLdMemType(int memx, int memy, int state)
        {
            return LdData.LdMem[memx * linesize + memy + state];
        }

        private byte GetLdMemType(int memx, int memy, int state, int linelength, byte[] LdMem)
        {
            return LdMem[memx * linelength + memy + state];
        }

        private void SetLdMemType(int memx, int memy, int state, byte markbyte, byte value)
        {
            LdData.LdMem[memx * linesize + memy + state] &= markbyte;
            LdData.LdMem[memx * linesize + memy + state] += value;
        }

        private void SetLdMemType(int memx, int memy, int state, byte markbyte, byte value, int linewidth, ref byte[] ldmem)
        {
            ldmem[memx * linewidth + memy + state] &= markbyte;
            ldmem[memx * linewidth + memy + state] += value;
        }
        private bool isLdMemType(int memx, int memy, int state, byte markbyte, byte value)
        {
            if ((GetLdMemType(memx, memy, state) & markbyte) == value)
                return true;
            else
                return false;
        }
        private bool isLdMemType(int memx, int memy, int state, byte markbyte, byte value, int linelength, byte[] LdMem)
        {
            if ((GetLdMemType(memx, memy, state, linelength, LdMem) & markbyte) == value)
                return true;
            else
                return false;
        }
        private int GetSpecTokenLen(string inputline)
        {
            int tokensum;
            string[] values = StringSplit(inputline);
            int CmdIndex = CmdInfo.IndexCatchFromData(values[0]);
            tokensum = CmdInfo.CommandWide[CmdIndex] & 0x0F;
            if ((CmdIndex == 120) || (CmdIndex == 121))        //Check VRT
                tokensum = 2;
            else if ((CmdInfo.CommandWide[CmdIndex] & 0x10) == 0x10)
                tokensum = (tokensum * 2) - 1;
            return tokensum;
        }

        private void VRTfunmemin(int memx, int memy, int CmdIndex, string inputline)
        {
            string[] values = StringSplit(inputline);
            int i;
            byte[] TempIndex = new byte[6];
            byte[] templdArray = new byte[linesize];
            int LineMaxLen = GetVrtCmdLineLen(inputline);

            TempIndex = TexttoladType(values[1]);

            SetLdMemType(memx, 0, relaystate, (byte)0xF0, Cornor_hl);
            SetLdMemType(memx, 0, relaystate, 0x0F, OpenRy);
            SetLdMemType(memx, 0, ladderState, 0x0F, ladtblState);

            SetLdMemType(memx, 0, relayvline, 0xF0, TempIndex[1]);

            LdData.LdMem[memx * linesize + 3] = TempIndex[2];
            LdData.LdMem[memx * linesize + 4] = TempIndex[3];

            Array.Copy(LdData.LdMem, memx * linesize, templdArray, 0, linesize);
            templdArray[(linesize - tokenlen * 2) + 1] = TBL;
            templdArray[(linesize - tokenlen) + 1] = TBL;

            for (i = 1; i < LineMaxLen; i++)
            {
                templdArray[3] = (byte)(TempIndex[2] + i);
                Array.Copy(templdArray, 0, LdData.LdMem, linesize * (memx + i), linesize);
            }
        }

        private void getVRTDataformRange(int start, int end, ref TBLStructCollection list)
        {
            int ptVerticalLineStart = start;
            int ptVerticalLineEnd = 0;
            int startvertical = 0;
            while (ptVerticalLineStart <= end)
            {
                if (isVRTDiagram(ptVerticalLineStart, ref ptVerticalLineEnd, ref startvertical))
                {
                    TblDataStruct inData;
                    if ((inData = MainData.TblDataList.GetItem(ptVerticalLineEnd, true)) != null)
                        list.Add(inData);
                    ptVerticalLineStart = ptVerticalLineEnd + startvertical;
                }
                else
                    ptVerticalLineStart++;
            }
        }

        private void rmvVRTDataFormRange(int start, int end)
        {
            int ptVerticalLineStart = start;
            int ptVerticalLineEnd = 0;
            int startvertical = 0;
            while (ptVerticalLineStart <= end)
            {
                if (isVRTDiagram(ptVerticalLineStart, ref ptVerticalLineEnd, ref startvertical))
                {
                    //TBL VRT Diagram
                    Array.Clear(LdData.LdMem, ptVerticalLineEnd * linesize, startvertical * linesize);
                    int index;
                    if ((index = MainData.TblDataList.IndexOf(ptVerticalLineEnd, true)) != -1)
                    {
                        MainData.TblDataList.RemoveAt(index);
                    }
                    ptVerticalLineStart = ptVerticalLineEnd + startvertical;
                }
                else
                    ptVerticalLineStart++;
            }
        }
        public string[] StringSplit(string source)
        {
            ArrayList splitSource = new ArrayList();
            source = source.ToUpper();
            string[] splitTemp = source.Split(new char[] { ' ', '\t' });

            foreach (string tmp in splitTemp)
            {
                if (tmp.Trim() != "")
                {
                    splitSource.Add(tmp);
                }
            }
            return splitSource.ToArray(typeof(string)) as string[];
        }

        public bool isVRTDiagram(int line, ref int Start, ref int Num)
        {
            Start = -1;
            Num = -1;
            if (line < 0)
                return false;
            if ((GetLdMemType(line, 0, ladderState) & 0xF0) == ladtblState)       //Table line
            {
                Start = line;
                Num = 1;
                while ((GetLdMemType(Start, 0, 0) & 0xF0) == ladtblState)         //check Before line
                {
                    if (((GetLdMemType(Start, linesize - tokenlen * 2, 1) & 0xF0) == SpecFun) || Start <= 0)
                    {
                        break;
                    }
                    Start--;
                }
                while ((GetLdMemType(Start + Num, 0, 0) & 0xF0) == ladtblState)
                {
                    if ((GetLdMemType(Start + Num, linesize - tokenlen * 2, 1) & 0xF0) == SpecFun)
                        break;
                    Num++;
                }
                return true;
            }
            return false;
        }
        public bool isVRTCmdString(string inputline)
        {
            if (string.IsNullOrEmpty(inputline)) return false;
            string[] values = StringSplit(inputline);
            if (values.Length > 0)
            {
                if ((values[0] == "VRT") || (values[0] == "DVRT"))
                    return true;
            }
            return false;
        }
        public TableType[] InitTable<TableType>(TableType[] tbl)
        {
            for (int i = 0; i < tbl.Length; ++i)
            {
                if (tbl.GetType().Name == "Single[]")
                    tbl.SetValue(SysDef.DVRTEmptyValue, i);
                else if (tbl.GetType().Name == "UInt16[]")
                    tbl.SetValue(SysDef.VRTEmptyValue, i);
            }
            return tbl;
        }
        public TblDataStruct LadderAddTblStruct(string Cmd, int line, int tablesize)
        {
            int Start = 0;
            int Num = 0;
            TblDataStruct VrtStructPtr = null;

            if (isVRTDiagram(line, ref Start, ref Num))
            {
                VrtStructPtr = MainData.TblDataList.GetItem(Start, true);

                if (VrtStructPtr.TableCount != tablesize)
                {
                    if (VrtStructPtr.DVrtFg)
                    {
                        System.Array.Resize<float>(ref VrtStructPtr.ftable, tablesize);
                        if (VrtStructPtr.TableCount < tablesize)
                            for (int i = VrtStructPtr.TableCount; i < tablesize; ++i)
                                VrtStructPtr.ftable.SetValue(SysDef.DVRTEmptyValue, i);
                        VrtStructPtr.TableCount = tablesize;
                    }
                    else
                    {
                        System.Array.Resize<UInt16>(ref VrtStructPtr.table, tablesize);
                        if (VrtStructPtr.TableCount < tablesize)
                            for (int i = VrtStructPtr.TableCount; i < tablesize; ++i)
                                VrtStructPtr.table.SetValue(SysDef.VRTEmptyValue, i);
                        VrtStructPtr.TableCount = tablesize;
                    }
                }
            }
            else
            {
                //Add new TblDataStruct into TblDataList
                VrtStructPtr = new TblDataStruct();
                if (string.Compare(Cmd, "VRT") == 0)
                {
                    UInt16[] d_VrtTable = new UInt16[tablesize];
                    d_VrtTable = InitTable<UInt16>(d_VrtTable);
                    VrtStructPtr.SetData(d_VrtTable, line, -1);
                }
                else if (string.Compare(Cmd, "DVRT") == 0)
                {
                    float[] f_VrtTable = new float[tablesize];
                    f_VrtTable = InitTable<float>(f_VrtTable);
                    VrtStructPtr.SetData(f_VrtTable, line, -1);
                }
            }
            return VrtStructPtr;
        }
        private int GetVrtCmdLineLen(string inputline)
        {
            int LineMaxLen = -1;
            string[] values = StringSplit(inputline);
            if ((string.Compare(values[0], "VRT") == 0) || (string.Compare(values[0], "DVRT") == 0))
                LineMaxLen = Convert.ToInt32(values[2].Substring(1));

            return LineMaxLen;
        }
        private bool isSpecToken(int memx, int memy)
        {
            if ((GetLdMemType(memx, memy, 1) & 0xF0) == Spectoken
                || (GetLdMemType(memx, memy, 1) & 0xF0) == Token32bs)
                return true;
            else
                return false;
        }
        private bool isBit32Cmd(int CmdIndex)
        {
            if ((CmdInfo.CommandWide[CmdIndex] & 0x10) == 0x10)
                return true;
            else
                return false;
        }

        public bool isEmptyLine(int memx)
        {
            for (int i = 0; i < linesize; i++)
            {
                if (LdData.LdMem[memx * linesize + i] != ladderState)
                    return false;
            }
            return true;
        }

        public bool isEmptyLine(byte[] regmem, int linelength, int line)
        {
            int memx = line * linelength;
            for (int i = memx; i < memx + 50; i++)
            {
                if (regmem[i] != ladderState)
                    return false;
            }
            return true;
        }
        
        private bool isEmptyRange(byte[] regmem, int linelength, int stX, int stY, int edX, int edY)
        {
            int pos, size;
            pos = stX * linelength + stY;
            size = edX * linelength + edY;
            for (int i = pos; i < size; i++)
            {
                if (regmem[i] != ladderState)
                    return false;
            }
            return true;
        }   
        public bool isCorrectInstruction(string Instruction)
        {
            string[] values = LDB.LadderEdit.StringSplit(Instruction);
            if (values.Length == 0) return false;
            if (LDB.CmdInfo.IndexCatchFromData(values[0]) >= 145) return false;
            for (int i = 1; i < values.Length; i++)
            {
                if (!LDB.Device.isCorrectDeviceName(values[i]))
                {
                    return false;
                }
            }
            return true;
        }

        private void ReviseCursorCoord(ref int memx, ref int memy, ref int cux, ref int cuy)
        {
            if (memy >= linesize)
            {
                memx += 1;
                memy = 0;
                cuy = cuy + LDB.wvertlen;
                cux = LDB.whorzlen;
                while (isLdMemType(memx, memy, ladderState, 0xF0, ladtblState) && !isLdMemType(memx, linesize - tokenlen, relaystate, 0xF0, Spectoken))
                {
                    memx += 1;
                    cuy = cuy + LDB.wvertlen;
                }
            }
        }

        //** ---------------   Internal Function  ----------------**
        //** Name       :  ReorganizationNetwork
        //** Description:  Ladder NetWork arrange for paste
        //** Input      :  networkline is network use line size
        //** Output     :  return false if pasting succseefully,return true if fail
        //*********************************************************
        public bool ReorganizationNetwork(int networkline, ref int relinenum, ref int relinesize, ref byte[] NetMem)
        {
            relinesize = IntegrateRelineofNetwork(networkline, ref relinenum, ref NetMem);
            if (relinesize == -1)
            {
                return true;
            }
            ReorganizeNetwork(relinenum, relinesize, ref NetMem);

            bool result = false;
            return result;
        }


        private int getOutputLocation(int memx, int linelen, byte[] ldmem)
        {
            int i = 0;
            while (i < linelen)
            {
                if (((ldmem[memx * linelen + i + 1] & 0xF0) == 0x40) || ((ldmem[memx * linelen + i + 1] & 0xF0) == 0x30))
                    return i;
                i += tokenlen;
            }
            return -1;
        }

        private bool hasVerticalLine(byte[] regmem, int stline)
        {
            int i = stline * linesize;
            while (i < (stline + 1) * linesize)
            {
                if ((regmem[i + 1] & 0xF0) != Spectoken && (regmem[i + 1] & 0xF0) != Token32bs && (regmem[i + 2] & 0xF0) == 0x10)
                {
                    return true;
                }
                i += tokenlen;
            }
            return false;
        }

        private void ReorganizeNetwork(int linenum, int linewidth, ref byte[] RelineMem)
        {
            int i;
            int outline_location, outlen;
            for (i = 0; i < linenum; i++)
            {
                if ((outline_location = getOutputLocation(i, linewidth, RelineMem)) != -1)
                {
                    if (isLdMemType(i, outline_location, 1, 0xF0, SpecFun, linewidth, RelineMem) != false)
                        outlen = GetSpecTokenLen(i, outline_location, linewidth, RelineMem) * tokenlen;
                    else
                        outlen = tokenlen;

                    if (outline_location < linewidth - outlen)
                    {
                        Array.Copy(RelineMem, i * linewidth + outline_location, RelineMem, i * linewidth + linewidth - outlen, outlen);
                        HlineFillin(i, outline_location, linewidth, linewidth - outlen - outline_location, ref RelineMem);
                    }
                }
            }
        }

        private void SetRelineType(int memx, int memy, int linelength, int RelineNum, ref byte[] LdMem)
        {
            Array.Clear(LdMem, memx * linesize + memy, tokenlen);
            SetLdMemType(memx, memy, relaystate, (byte)0xF, 0x70, linelength, ref LdMem);
            Array.Copy(BitConverter.GetBytes(RelineNum), 0, LdMem, memx * linelength + memy + 3, 2);
        }

        private int getSpecStartLocation(int memx, int memy, int linelength, byte[] ldmem)
        {
            int i = memy;
            while (isLdMemType(memx, i, relaystate, 0xF0, SpecFun, linelength, ldmem) == false
                && isLdMemType(memx, i, relaystate, 0xF0, CmpRy, linelength, ldmem) == false
                && i >= 0)
            {
                i = i - tokenlen;
            }
            return i;
        }

        public int GetSpecTokenLen(int memx, int memy, int linelength, byte[] LdMem)
        {
            if (memy < 0)
            {
                return 1;
            }
            if ((GetLdMemType(memx, memy, 0, linelength, LdMem) & 0xF0) == Dcorvline)
            {
                return linesize / tokenlen;
            }

            byte[] tempCode = new byte[2];
            byte[] tempCode_Extra = new byte[2];
            int cmdindex;
            int SpecTokenWide=0;
            if (isLdMemType(memx, memy, relaystate, 0xF0, CmpRy, linelength, LdMem))
            {
                Array.Copy(LdMem, memx * linelength + memy + 3, tempCode, 0, 2);
                if (LDB.lad_Cmp[BitConverter.ToInt16(tempCode, 0)][0] != 'D')
                    return 3;
                else
                    return 5;
            }
            else if (isLdMemType(memx, memy, (byte)relaystate, 0xF0, SpecFun, linelength, LdMem))
            {
                Array.Copy(LdMem, memx * linelength + memy + 3, tempCode, 0, 2);
                if (memx * linelength + memy + tokenlen + 3 < LdMem.Length)     //Reline case
                    Array.Copy(LdMem, memx * linelength + memy + tokenlen + 3, tempCode_Extra, 0, 2);
                else
                    Array.Clear(tempCode_Extra, 0, 2);
                cmdindex = CmdInfo.IndexCatchFromCode(BitConverter.ToUInt16(tempCode, 0), BitConverter.ToUInt16(tempCode_Extra, 0));
                SpecTokenWide = CmdInfo.CommandWide[cmdindex] & 0x0F;
                if ((cmdindex == 120) || (cmdindex == 121))        //Check VRT
                    SpecTokenWide = 2;
                else if ((CmdInfo.CommandWide[cmdindex] & 0x10) == 0x10)
                    SpecTokenWide = (SpecTokenWide * 2) - 1;
                return SpecTokenWide;
            }
            return 0;
        }

        //** Name       :  IntegrateRelineofNetwork
        //** Output     :  return tokensize if successfully intergrate netline else return -1.
        private int IntegrateRelineofNetwork(int netline, ref int linenum, ref byte[] NetMem)
        {
            List<infoReline> relineList = new List<infoReline>();
            int relineState, lastHead;
            byte[] tempNum = new byte[2];
            linenum = 0;
            relineState = 0;
            lastHead = -1;
            int curTail, relinesize;
            byte[] relineMem;
            for (int line = 0; line < netline; line++)
            {
                if (!isEmptyLine(NetMem, linesize, line) && (NetMem[line * linesize] & 0xF0) != ladcmtState)
                {
                    infoReline info = new infoReline();
                    bool headReline = (NetMem[line * linesize + 1] & 0xF0) == Reline;
                    bool tailReline = (NetMem[line * linesize + linesize - tokenlen + 1] & 0xF0) == Reline;
                    if (!headReline && tailReline)
                    {
                        if (relineState != 0)
                            info.VerticalLink = lastHead;
                        Array.Copy(NetMem, line * linesize + linesize - tokenlen + 3, tempNum, 0, 2);
                        info.Tail = BitConverter.ToInt16(tempNum, 0);
                    }
                    else if (headReline && tailReline)
                    {
                        relineState = 1;
                        Array.Copy(NetMem, line * linesize + linesize - tokenlen + 3, tempNum, 0, 2);
                        info.Tail = BitConverter.ToInt16(tempNum, 0);
                        Array.Copy(NetMem, line * linesize + 3, tempNum, 0, 2);
                        info.Head = BitConverter.ToInt16(tempNum, 0);
                        lastHead = info.Head;
                    }
                    else if (headReline && !tailReline)
                    {
                        relineState = 2;
                        Array.Copy(NetMem, line * linesize + 3, tempNum, 0, 2);
                        info.Head = BitConverter.ToInt16(tempNum, 0);
                        lastHead = info.Head;
                    }
                    else if (line - 1 >= 0 && hasVerticalLine(NetMem, line - 1) && lastHead != -1)
                    {
                        info.VerticalLink = lastHead;
                    }
                    info.x = line;
                    info.y = 0;
                    if (line - 1 >= 0 && hasVerticalLine(NetMem, line - 1))
                        info.isDownVerticalLine = true;
                    relineList.Add(info);
                }
            }
            curTail = 0;
            relinesize = 0;
            foreach (infoReline info in relineList)
            {
                if (info.Tail == 0)
                {
                    relinesize++;
                    curTail = 0;
                }
                else if (info.Head == curTail)
                {
                    relinesize++;
                    if (info.Tail != -1)
                        curTail = info.Tail;
                }
                else if (info.isDownVerticalLine && info.Tail != -1)
                {
                    curTail = info.Tail;
                }
            }
            if (relinesize == 0)
                relinesize = linesize;
            else
                relinesize *= linesize;
            relineMem = new byte[relinesize * netline];
            if (IntergrateReline(relineList, ref relinesize, ref linenum, NetMem, ref relineMem))
            {
                if (NetMem.Length != relineMem.Length)
                    Array.Resize<byte>(ref NetMem, relineMem.Length);
                Array.Copy(relineMem, NetMem, relineMem.Length);
            }
            else
                relinesize = -1;
            relineList.Clear();
            return relinesize;
        }

        public int RecoveryRelineNetwork(int startX, int endX, int linelength, ref byte[] LdMem)
        {
            int maxLen;
            int result = 0;
            if (linelength > linesize)
            {
                maxLen = Inst_getMaxLineLength(startX, endX, linelength, LdMem);
                int line, idx;
                byte[] newMem = new byte[(endX - startX + 1) * maxLen];
                int[] relineNo = new int[endX - startX + 1];
                int[] readPos = new int[endX - startX + 1];
                int startY = 0;
                int newLine = 0;
                int consumed = 0;
                int outLoc, outLen;
                int relineCount = -1;
                for (int k = 0; k < endX - startX + 1; k++)
                {
                    relineNo[k] = -1;
                    readPos[k] = 0;
                }
                for (int pass = 0; pass < maxLen / linesize; pass++)
                {
                    for (line = startX; line <= endX; line++)
                    {
                        consumed = 0;
                        idx = line - startX;
                        outLoc = getOutputLocation(line, linelength, LdMem);
                        if (outLoc != -1)
                        {
                            if (isLdMemType(line, outLoc, 1, 0xF0, SpecFun, linelength, LdMem))
                                outLen = GetSpecTokenLen(line, outLoc, linelength, LdMem) * tokenlen;
                            else
                                outLen = tokenlen;
                        }
                        else
                            outLen = 0;
                        if (!isLdMemType(line, readPos[idx], 0, 0xF0, ladtblState, linelength, LdMem))
                        {
                            if (outLoc != -1 && readPos[idx] + linesize - tokenlen >= outLoc + outLen || readPos[idx] + linesize - tokenlen >= linelength)
                            {   //Last segment of the line
                                if (relineNo[idx] != -1)
                                {
                                    startY = tokenlen;
                                    consumed += tokenlen;
                                    SetRelineType(newLine, 0, linesize, relineNo[idx], ref newMem);
                                }
                                else
                                {
                                    int k = 0;
                                    for (; k < relineNo.Length; k++)
                                    {
                                        if (relineNo[k] != -1)
                                            break;
                                    }
                                    if (k == relineNo.Length || pass == 0)
                                        startY = 0;
                                    else
                                    {
                                        startY = tokenlen;
                                        consumed += tokenlen;
                                    }
                                }
                                if (outLoc != -1)
                                {
                                    byte cornorstore = 0;
                                    bool hasVline = false;
                                    Array.Copy(LdMem, line * linelength + readPos[idx], newMem, newLine * linesize + startY, outLoc - readPos[idx]);
                                    if (isLdMemType(line, outLoc, 2, 0xF0, Dcorvline, linelength, LdMem))
                                    {
                                        hasVline = true;
                                        cornorstore = catchcornor(line, outLoc, linelength, LdMem);
                                    }
                                    HlineFillin(newLine, startY + (outLoc - readPos[idx]), linesize, linesize - (outLoc - readPos[idx]) - outLen, ref newMem);
                                    if (hasVline)
                                    {
                                        byte relayType = (byte)(GetLdMemType(line, outLoc, 1, linelength, LdMem) & 0xF0);
                                        byte relayName = (byte)(GetLdMemType(line, outLoc, 2, linelength, LdMem) & 0x0F);
                                        reloadcornor(newLine, startY + (outLoc - readPos[idx]), linesize, ref newMem, cornorstore);
                                        SetLdMemType(newLine, linesize - outLen, 1, 0x0F, relayType, linesize, ref newMem);
                                        SetLdMemType(newLine, linesize - outLen, 2, 0xF0, relayName, linesize, ref newMem);
                                        Array.Copy(LdMem, line * linelength + outLoc + 3, newMem, newLine * linesize + linesize - outLen + 3, 2);
                                        if (outLen > tokenlen)
                                            Array.Copy(LdMem, line * linelength + outLoc + tokenlen, newMem, newLine * linesize + linesize - outLen + tokenlen, outLen - tokenlen);
                                    }
                                    else
                                        Array.Copy(LdMem, line * linelength + outLoc, newMem, newLine * linesize + linesize - outLen, outLen);
                                    revisecornor(newLine, startY + (outLoc - readPos[idx]), linesize, ref newMem);
                                }
                                else
                                    Array.Copy(LdMem, line * linelength + readPos[idx], newMem, newLine * linesize + startY, linelength - readPos[idx]);
                            }
                            else
                            {
                                if (relineNo[idx] != -1)
                                {
                                    startY = tokenlen;
                                    consumed += tokenlen;
                                    SetRelineType(newLine, 0, linesize, relineNo[idx], ref newMem);
                                    Array.Copy(LdMem, line * linelength + readPos[idx], newMem, newLine * linesize + startY, linesize - tokenlen);
                                }
                                else
                                {
                                    int k = 0;
                                    for (; k < relineNo.Length; k++)
                                    {
                                        if (relineNo[k] != -1)
                                            break;
                                    }
                                    if (k == relineNo.Length || pass == 0)
                                    {
                                        startY = 0;
                                        Array.Copy(LdMem, line * linelength + readPos[idx], newMem, newLine * linesize + startY, linesize);
                                    }
                                    else
                                    {
                                        Array.Copy(LdMem, line * linelength + readPos[idx], newMem, newLine * linesize + startY, linesize - tokenlen);
                                        startY = tokenlen;
                                        consumed += tokenlen;
                                    }
                                }
                                if (isLdMemType(newLine, linesize - tokenlen, 1, 0xF0, Spectoken, linesize, newMem)
                                    || isLdMemType(newLine, linesize - tokenlen, 1, 0xF0, Token32bs, linesize, newMem)
                                    || isLdMemType(newLine, linesize - tokenlen, 1, 0xF0, SpecFun, linesize, newMem))
                                {   //Special function is cut at line end
                                    int specStart = getSpecStartLocation(newLine, linesize - tokenlen, linesize, newMem);
                                    if (!isEmptyRange(newMem, linesize, newLine, 0, newLine, linesize - tokenlen))
                                    {
                                        if (specStart >= 0)
                                        {
                                            HlineFillin(newLine, specStart, linesize, linesize - specStart, ref newMem);
                                            if (specStart != linesize - tokenlen)
                                            {
                                                SetLdMemType(line, readPos[idx] + specStart, 1, 0xF0, Cornor_hl, linelength, ref LdMem);
                                                SetLdMemType(line, readPos[idx] + specStart, 2, 0x0F, 0, linelength, ref LdMem);
                                            }
                                            consumed += linesize - specStart;
                                        }
                                        relineCount++;
                                        relineNo[idx] = relineCount;
                                        SetRelineType(newLine, linesize - tokenlen, linesize, relineCount, ref newMem);
                                    }
                                    else
                                    {
                                        Array.Clear(newMem, newLine * linesize + specStart, linesize - specStart);
                                        consumed += linesize - specStart;
                                    }
                                }
                                else
                                {
                                    byte lastCornor = (byte)(GetLdMemType(newLine, linesize - tokenlen, 1, linesize, newMem) & 0x0F);
                                    if (lastCornor >= Cornor_hl && lastCornor <= Cornor_RD)
                                    {   //Line continues on the next segment
                                        relineCount++;
                                        relineNo[idx] = relineCount;
                                        SetRelineType(newLine, linesize - tokenlen, linesize, relineCount, ref newMem);
                                        consumed += tokenlen;
                                    }
                                    else
                                    {
                                        Array.Clear(newMem, newLine * linesize + linesize - tokenlen, tokenlen);
                                        relineNo[idx] = -1;
                                        consumed += tokenlen;
                                    }
                                }
                            }
                            if (!isEmptyLine(newMem, linesize, newLine))
                                newLine++;
                            readPos[idx] += linesize - consumed;
                        }
                    }
                }
                if (LdMem.Length < startX * linesize + newMem.Length)
                    Array.Resize<byte>(ref LdMem, startX * linesize + newMem.Length);
                Array.Copy(newMem, 0, LdMem, startX * linesize, newMem.Length);
                newMem = null;
                result = newLine;
            }
            else
                result = endX - startX + 1;
            return result;
        }

        private int Inst_getMaxLineLength(int startX, int endX, int linelength, byte[] LdMem)
        {
            int line, pos;
            int curMax = 0;
            int lineLen, specStart, maxLen;
            if (linelength >= linesize)
            {
                maxLen = 0;
                for (line = startX; line <= endX; line++)
                {
                    lineLen = linelength;
                    pos = linesize - tokenlen;
                    while (pos + tokenlen <= linelength)
                    {
                        curMax = lineLen;
                        if (!isLdMemType(line, pos, 0, 0xF0, ladtblState, linelength, LdMem))
                        {
                            if (isLdMemType(line, pos, 1, 0xF0, Spectoken, linelength, LdMem)
                                || isLdMemType(line, pos, 1, 0xF0, Token32bs, linelength, LdMem))
                            {
                                specStart = getSpecStartLocation(line, pos, linelength, LdMem);
                                if (curMax < pos + 2 * tokenlen + lineLen - specStart)
                                    curMax = pos + 2 * tokenlen + lineLen - specStart;
                            }
                            else if (!isLdMemType(line, pos, 1, 0xF0, SpecFun, linelength, LdMem)
                                && !isLdMemType(line, pos, 1, 0xF0, OutRy, linelength, LdMem)
                                && !isLdMemType(line, pos, 1, 0xF0, 0, linelength, LdMem))
                            {
                                if (curMax < lineLen + 2 * tokenlen)
                                    curMax = lineLen + 2 * tokenlen;
                            }
                            else if (isLdMemType(line, pos, 1, 0x0F, Cornor_UhDv, linelength, LdMem)
                                || isLdMemType(line, pos, 1, 0x0F, Cornor_LvRh, linelength, LdMem)
                                || isLdMemType(line, pos, 1, 0x0F, Cornor_Cros, linelength, LdMem)
                                || isLdMemType(line, pos, 1, 0x0F, Cornor_LhRv, linelength, LdMem)
                                || isLdMemType(line, pos, 1, 0x0F, Cornor_LD, linelength, LdMem)
                                || isLdMemType(line, pos, 1, 0x0F, Cornor_UvDh, linelength, LdMem)
                                || isLdMemType(line, pos, 1, 0x0F, Cornor_RD, linelength, LdMem))
                            {
                                if (curMax < lineLen + 2 * tokenlen)
                                    curMax = lineLen + 2 * tokenlen;
                            }
                            lineLen = curMax;
                        }
                        pos += linesize;
                    }
                    maxLen = Math.Max(maxLen, curMax);
                }
            }
            else
                maxLen = linesize;
            maxLen = (int)Math.Ceiling((double)maxLen / (double)linesize) * linesize;
            return maxLen;
        }

        private Linkline SearchLinkline(int num, eRelineLink type, List<Linkline> Linklinelist)
        {
            foreach (Linkline link in Linklinelist)
            {
                if (type == eRelineLink.Head && link.Preline == num && link.verticalLine == null)
                    return link;
                if (type == eRelineLink.Tail && link.Nextline == num)
                    return link;
            }
            return null;
        }

        private bool IntergrateReline(List<infoReline> RelineList, ref int RelineSize, ref int RelineNum, byte[] NetMem, ref byte[] RelineMem)
        {
            Linkline root = null;
            Linkline curLink;
            Linkline lastLink = null;
            List<Linkline> linkList = new List<Linkline>();
            int nx = 0;
            int ny = 0;
            RelineNum = 0;
            foreach (infoReline info in RelineList)
            {
                curLink = new Linkline();
                if (info.Head == -1)
                {
                    curLink.ox = info.x;
                    curLink.oy = info.y;
                    if (info.VerticalLink == -1)
                    {
                        curLink.nx = nx++;
                        curLink.ny = ny;
                        curLink.Preline = info.Head;
                        if (root == null)
                            root = curLink;
                        else
                            lastLink.verticalLine = curLink;
                    }
                    else
                    {
                        Linkline headLink = SearchLinkline(info.VerticalLink, eRelineLink.Head, linkList);
                        if (headLink != null)
                        {
                            nx = headLink.nx + 1;
                            ny = headLink.ny;
                            curLink.Preline = headLink.Preline;
                            headLink.verticalLine = curLink;
                            curLink.oy = headLink.oy;
                        }
                        curLink.nx = nx;
                        curLink.ny = ny;
                    }
                    curLink.ox = info.x;
                }
                else
                {
                    Linkline tailLink = SearchLinkline(info.Head, eRelineLink.Tail, linkList);
                    curLink.ox = info.x;
                    curLink.oy = info.y + tokenlen;
                    if (tailLink != null)
                    {
                        nx = tailLink.nx;
                        ny = tailLink.ny + tailLink.blocksize;
                        tailLink.connectLine = curLink;
                    }
                    curLink.nx = nx;
                    curLink.ny = ny;
                    curLink.Preline = info.Head;
                }
                curLink.Nextline = info.Tail;
                if (curLink.Preline != -1 && curLink.Nextline != -1)
                    curLink.blocksize = linesize - tokenlen - tokenlen;
                else if (curLink.Preline == -1 && curLink.Nextline == -1)
                    curLink.blocksize = linesize;
                else
                    curLink.blocksize = linesize - tokenlen;
                lastLink = curLink;
                if (RelineNum < curLink.nx + 1)
                    RelineNum = curLink.nx + 1;
                linkList.Add(curLink);
            }
            RelineSize = RelineSize - (RelineSize / linesize - 1) * 2 * tokenlen;
            Array.Resize<byte>(ref RelineMem, RelineNum * RelineSize);
            int result = ConvertLinklinetoArray(root, RelineSize, NetMem, ref RelineMem);
            linkList.Clear();
            if (result == -1)
                return true;
            return false;
        }

        private void ConvertLinklineCoordinate(int ox, int oy, Linkline root)
        {
            if (root != null)
            {
                if (root.connectLine != null)
                    ConvertLinklineCoordinate(ox, oy + root.blocksize, root.connectLine);
                do
                {
                    root.nx = ox;
                    root.ny = oy;
                    ox++;
                    root = root.verticalLine;
                    if (root != null && root.connectLine != null)
                        ConvertLinklineCoordinate(ox, oy + root.blocksize, root.connectLine);
                }
                while (root != null);
            }
        }

        private int ConvertLinklinetoArray(Linkline root, int RelineSize, byte[] NetMem, ref byte[] RelineMem)
        {
            if (root == null)
                return -1;
            return ConvertverticalLine(root, root.nx, RelineSize, NetMem, ref RelineMem);
        }

        private int ConvertverticalLine(Linkline root, int x, int RelineSize, byte[] NetMem, ref byte[] RelineMem)
        {
            int result = -1;
            if (!IsSegEmpty(RelineMem, RelineSize, root.nx, root.ny, root.blocksize))
            {
                result = root.nx;
                return result;
            }
            Array.Copy(NetMem, root.ox * linesize + root.oy, RelineMem, root.nx * RelineSize + root.ny, root.blocksize);
            if (root.connectLine != null)
            {
                if ((result = ConvertconnectLine(root.connectLine, RelineSize, NetMem, ref RelineMem)) != -1)
                    return result;
                if (root.ox * linesize + root.oy + root.blocksize + tokenlen < NetMem.Length
                    && isLdMemType(root.ox, root.oy + root.blocksize, 1, 0xF0, Reline, linesize, NetMem))
                {
                    byte cornorstore = catchcornor(root.ox, root.oy + root.blocksize, linesize, NetMem);
                    if (cornorstore != 0 && cornorstore != Cornor_hl)
                        reloadcornor(root.nx, root.ny + root.blocksize, RelineSize, ref RelineMem, cornorstore);
                }
            }
            if (root.verticalLine != null)
            {
                result = ConvertverticalLine(root.verticalLine, root.verticalLine.nx, RelineSize, NetMem, ref RelineMem);
                return result;
            }
            return result;
        }

        private int ConvertconnectLine(Linkline root, int RelineSize, byte[] NetMem, ref byte[] RelineMem)
        {
            int result = -1;
            if (!IsSegEmpty(RelineMem, RelineSize, root.nx, root.ny, root.blocksize))
            {
                result = root.nx;
                return result;
            }
            Array.Copy(NetMem, root.ox * linesize + root.oy, RelineMem, root.nx * RelineSize + root.ny, root.blocksize);
            if (root.connectLine != null)
            {
                if ((result = ConvertconnectLine(root.connectLine, RelineSize, NetMem, ref RelineMem)) != -1)
                    return result;
                if (root.ox * linesize + root.oy + root.blocksize + tokenlen < NetMem.Length
                    && isLdMemType(root.ox, root.oy + root.blocksize, 1, 0xF0, Reline, linesize, NetMem))
                {
                    byte cornorstore = catchcornor(root.ox, root.oy + root.blocksize, linesize, NetMem);
                    reloadcornor(root.nx, root.ny + root.blocksize, RelineSize, ref RelineMem, cornorstore);
                }
            }
            if (root.verticalLine != null)
            {
                result = ConvertverticalLine(root.verticalLine, root.verticalLine.nx, RelineSize, NetMem, ref RelineMem);
                return result;
            }
            return result;
        }

        private bool isNeedtoAddReline(int InsertY, int InsertLen, int LineNum, int LineLen, byte[] LdMem)
        {
            int line = 0;
            int pos, outLoc;
            bool needReline = false;
            for (; line < LineNum; line++)
            {
                outLoc = getOutputLocation(line, LineLen, LdMem);
                if (outLoc == -1)
                {
                    for (pos = LineLen - tokenlen - tokenlen; pos >= LineLen - tokenlen - InsertLen; pos -= tokenlen)
                    {
                        if (pos < InsertY
                            || !isLdMemType(line, pos, 1, 0xF0, 0, LineLen, LdMem) && !isLdMemType(line, pos, 1, 0xF0, Hline, LineLen, LdMem))
                        {
                            needReline = true;
                            break;
                        }
                    }
                    if (!needReline && !isLdMemType(line, LineLen - tokenlen, 1, 0x0F, 0, LineLen, LdMem)
                        && !isLdMemType(line, LineLen - tokenlen, 1, 0x0F, Cornor_hl, LineLen, LdMem))
                        needReline = true;
                }
                else
                {
                    for (pos = outLoc - tokenlen; pos >= outLoc - InsertLen; pos -= tokenlen)
                    {
                        if (pos < InsertY
                            || !isLdMemType(line, pos, 1, 0xF0, 0, LineLen, LdMem) && !isLdMemType(line, pos, 1, 0xF0, Hline, LineLen, LdMem))
                        {
                            needReline = true;
                            break;
                        }
                    }
                    if (!needReline && !isLdMemType(line, outLoc, 1, 0x0F, 0, LineLen, LdMem)
                        && !isLdMemType(line, outLoc, 1, 0x0F, Cornor_hl, LineLen, LdMem))
                        needReline = true;
                }
                if (needReline)
                    break;
            }
            return needReline;
        }

        private bool isEmptyToken(int memx, int memy, int linelength, byte[] LdMem)
        {
            for (int i = 0; i < tokenlen; i++)
            {
                if (LdMem[memx * linelength + memy + i] != 0)
                    return false;
            }
            return true;
        }

        private int InsertToken(int memx, int memy, int InsertLen)
        {
            TLadRange range = new TLadRange();
            if (isEmptyLine(memx))
                return 1;
            if (!getLadNetworkRange(ref range, memx))
                return 0;
            int startLine, startY, line, pos;
            int netLines = range.EndLine - range.StartLine + 1;
            byte[] netMem = new byte[netLines * linesize];
            int relineNum;
            int relineSize = 0;
            relineNum = 0;
            Array.Copy(LdData.LdMem, range.StartLine * linesize, netMem, 0, netLines * linesize);
            if (ReorganizationNetwork(netLines, ref relineNum, ref relineSize, ref netMem))
                return 0;
            memx = range.StartLine;
            bool needReline = isNeedtoAddReline(memy, InsertLen, relineNum, relineSize, netMem);
            int segments = (int)Math.Ceiling((double)relineSize / (double)linesize);
            startLine = (memx - range.StartLine) / segments;
            startY = (memx - range.StartLine) % segments * linesize - (memx - range.StartLine) % segments * 2 * tokenlen + memy;
            if (needReline)
            {
                byte[] oldMem = new byte[netMem.Length];
                Array.Copy(netMem, oldMem, netMem.Length);
                Array.Resize<byte>(ref netMem, netMem.Length + InsertLen * relineNum);
                Array.Clear(netMem, 0, netMem.Length);
                for (line = startLine; line < relineNum; line++)
                {
                    if (startY == 0 && !isEmptyToken(line, startY, relineSize, oldMem) && isLdMemType(line, startY, 0, 0xF0, 0, relineSize, oldMem))
                        revisecornor(line, startY, relineSize, ref oldMem);
                    Array.Copy(oldMem, line * relineSize, netMem, line * (relineSize + InsertLen), startY);
                    Array.Copy(oldMem, line * relineSize + startY, netMem, line * (relineSize + InsertLen) + startY + InsertLen, relineSize - startY);
                    if (isLdMemType(line, startY, 1, 0x0F, Cornor_hl, relineSize, oldMem)
                        || isLdMemType(line, startY, 1, 0x0F, Cornor_UhDv, relineSize, oldMem)
                        || isLdMemType(line, startY, 1, 0x0F, Cornor_Cros, relineSize, oldMem)
                        || isLdMemType(line, startY, 1, 0x0F, Cornor_UvDh, relineSize, oldMem)
                        || isLdMemType(line, startY, 1, 0x0F, Cornor_LhRv, relineSize, oldMem)
                        || isLdMemType(line, startY, 1, 0x0F, Cornor_RD, relineSize, oldMem))
                    {   //Horizontal connection passes the insert position
                        for (pos = startY; pos < startY + InsertLen; pos += tokenlen)
                        {
                            SetLdMemType(line, pos, 1, 0x0F, Hline, relineSize + InsertLen, ref netMem);
                            SetLdMemType(line, pos, 1, 0xF0, Cornor_hl, relineSize + InsertLen, ref netMem);
                        }
                    }
                }
                RecoveryRelineNetwork(0, relineNum - 1, relineSize + InsertLen, ref netMem);
                if (netLines < netMem.Length / linesize)
                    ToInserLine(range.EndLine + 1, netMem.Length / linesize - netLines);
                Array.Copy(netMem, 0, LDB.LdData.LdMem, range.StartLine * linesize, netMem.Length);
            }
            else
            {
                for (line = startLine; line < relineNum; line++)
                {
                    int outLoc = getOutputLocation(line, relineSize, netMem);
                    if (startY == 0 && !isEmptyToken(line, startY, relineSize, netMem) && isLdMemType(line, startY, 0, 0xF0, 0, relineSize, netMem))
                        revisecornor(line, startY, relineSize, ref netMem);
                    if (outLoc >= 0)
                    {
                        byte cornorstore = catchcornor(line, outLoc - InsertLen, relineSize, netMem);
                        Array.Copy(netMem, line * relineSize + startY, netMem, line * relineSize + startY + InsertLen, outLoc - startY - InsertLen);
                        reloadcornor(line, outLoc, relineSize, ref netMem, cornorstore);
                    }
                    else
                    {
                        byte cornorstore = catchcornor(line, relineSize - tokenlen - InsertLen, relineSize, netMem);
                        Array.Copy(netMem, line * relineSize + startY, netMem, line * relineSize + startY + InsertLen, relineSize - startY - tokenlen - InsertLen);
                        reloadcornor(line, relineSize - tokenlen, relineSize, ref netMem, cornorstore);
                    }
                    if (isLdMemType(line, startY, 1, 0x0F, Cornor_hl, relineSize, netMem)
                        || isLdMemType(line, startY, 1, 0x0F, Cornor_UhDv, relineSize, netMem)
                        || isLdMemType(line, startY, 1, 0x0F, Cornor_Cros, relineSize, netMem)
                        || isLdMemType(line, startY, 1, 0x0F, Cornor_UvDh, relineSize, netMem)
                        || isLdMemType(line, startY, 1, 0x0F, Cornor_LhRv, relineSize, netMem)
                        || isLdMemType(line, startY, 1, 0x0F, Cornor_RD, relineSize, netMem))
                    {   //Horizontal connection passes the insert position
                        Array.Clear(netMem, line * relineSize + startY, InsertLen);
                        for (pos = startY; pos < startY + InsertLen; pos += tokenlen)
                        {
                            SetLdMemType(line, pos, 1, 0x0F, Hline, relineSize, ref netMem);
                            SetLdMemType(line, pos, 1, 0xF0, Cornor_hl, relineSize, ref netMem);
                        }
                    }
                    else
                        Array.Clear(netMem, line * relineSize + startY, InsertLen);
                }
                RecoveryRelineNetwork(0, relineNum - 1, relineSize, ref netMem);
                Array.Copy(netMem, 0, LDB.LdData.LdMem, range.StartLine * linesize, netMem.Length);
            }
            return 1;
        }

        private bool ConnectionLineAdd(ref int memx, ref int memy, ref int cux, ref int cuy)
        {
            TLadRange range = new TLadRange();
            byte[] tempNum = new byte[2];
            short relineNum = 0;
            bool rst;
            if (MainData.InsertMode)
                rst = false;
            else if (getLadNetworkRange(ref range, memx))
            {
                short curNum;
                for (int line = range.StartLine; line < range.EndLine; line++)
                {
                    if (isLdMemType(line, 0, 1, 0xF0, Reline))
                    {
                        Array.Copy(LdData.LdMem, memx * linesize + memy + 3, tempNum, 0, 2);
                        curNum = BitConverter.ToInt16(tempNum, 0);
                        if (relineNum <= curNum)
                            relineNum = (short)(curNum + 1);
                    }
                    if (isLdMemType(line, linesize - tokenlen, 1, 0xF0, Reline))
                    {
                        Array.Copy(LdData.LdMem, line * linesize + linesize - tokenlen + 3, tempNum, 0, 2);
                        curNum = BitConverter.ToInt16(tempNum, 0);
                        if (relineNum <= curNum)
                            relineNum = (short)(curNum + 1);
                    }
                }
                if (isEmptyLine(range.EndLine + 1))
                {
                    if (memy <= linesize - tokenlen)
                    {
                        int pos;
                        for (pos = memy; pos < linesize - tokenlen; pos += tokenlen)
                        {
                            LdData.LdMem[memx * linesize + pos + 1] = Hline;
                            LdData.LdMem[memx * linesize + pos + 1] += Cornor_hl;
                            revisecornor(memx, pos);
                        }
                        LdData.LdMem[memx * linesize + pos + 1] = Reline;
                        Array.Copy(BitConverter.GetBytes(relineNum), 0, LdData.LdMem, memx * linesize + pos + 3, 2);
                    }
                    LdData.LdMem[(range.EndLine + 1) * linesize + 1] = Reline;
                    Array.Copy(BitConverter.GetBytes(relineNum), 0, LdData.LdMem, (range.EndLine + 1) * linesize + 3, 2);
                    memx = range.EndLine + 1;
                    memy = tokenlen;
                    cux = LDB.whorzlen + LDB.whorzlen * memy / tokenlen;
                    cuy = memx * LDB.wvertlen;
                    rst = true;
                }
                else
                {
                    MessageBox.Show(MainData.rmLang.GetString("Not enough in network"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    rst = false;
                }
            }
            else
            {
                MessageBox.Show(MainData.rmLang.GetString("Editing forbidden"), MainData.rmLang.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                rst = false;
            }
            return rst;
        }

        public bool getLadNetworkRange(ref TLadRange range, int memx)      //check tobe Ladder Netwok and return if have declaration
        {
            byte[] tempmem = new byte[50];
            byte[] returnbyte = new byte[2];
            bool rst = true;
            List<int> mytail = new List<int>();     // relines that end in the network
            List<int> myhead = new List<int>();     // relines that start in the network

            Array.Copy(LdData.LdMem, memx * 50, tempmem, 0, 50);
            if (((tempmem[46] & 0xF0) != Reline) && ((tempmem[1] & 0xF0) != Reline))       //No Reline at line start or end
            {
                int tableTop = -1;
                int tableSize = -1;
                if (isVRTDiagram(memx, ref tableTop, ref tableSize))
                {
                    range.StartLine = tableTop;
                    range.EndLine = tableTop + tableSize - 1;
                    return true;
                }
                if (memx > 0 && !UCorVlineTest(tempmem) && !VerticalLineTest(tempmem, 0))
                {
                    range.StartLine = memx;
                    range.EndLine = memx;
                    if (!NetworkStartTest(tempmem) && !isEmptyLine(tempmem, 50, 0))
                    {
                        rst = false;
                    }
                    return rst;
                }
            }
            while (memx >= 0)
            {
                Array.Copy(LdData.LdMem, (long)(memx * linesize), tempmem, 0, linesize);
                if (isEmptyLine(tempmem, linesize, 0))       //comment region
                    break;
                if (NetworkStartTest(tempmem))
                {
                    if ((tempmem[46] & 0xF0) == Reline)
                    {
                        Array.Copy(tempmem, 48, returnbyte, 0, 2);
                        myhead.Add(BitConverter.ToInt16(returnbyte, 0));
                    }
                    break;
                }
                else
                    memx--;
            }
            if (memx < 0)
                memx = 0;
            range.StartLine = memx;
            memx++;
            while (memx < 10000)
            {
                Array.Copy(LdData.LdMem, memx * 50, tempmem, 0, 50);
                if ((tempmem[1] & 0xF0) == Reline)
                {
                    Array.Copy(tempmem, 3, returnbyte, 0, 2);
                    mytail.Add(BitConverter.ToInt16(returnbyte, 0));
                }

                if ((tempmem[46] & 0xF0) == Reline)
                {
                    Array.Copy(tempmem, 48, returnbyte, 0, 2);
                    myhead.Add(BitConverter.ToInt16(returnbyte, 0));
                    memx++;
                }
                else if (VerticalLineTest(tempmem, 0))
                    memx++;
                else if (mytail.Count != myhead.Count)
                {
                    if (NetworkStartTest(tempmem))
                    {
                        memx--;
                        break;
                    }
                    memx++;
                }
                else
                {
                    if (!NetworkStartTest(tempmem) && !isEmptyLine(tempmem, 50, 0))
                    {
                        break;
                    }
                    memx--;
                    break;
                }
            }
            range.EndLine = memx;

            if ((range.EndLine < 0) || (range.EndLine >= 10000)
                || (range.StartLine < 0) || (range.StartLine >= 10000)
                || (mytail.Count != myhead.Count))
                rst = false;        //not legal Netwwork return
            mytail.Clear();
            myhead.Clear();
            return rst;
        }
        private bool UCorVlineTest(byte[] regmem)
        {
            for (int i = 0; i < 50; i += 5)
            {
                if ((regmem[i + 1] & 0xF0) != Token32bs && (regmem[i + 1] & 0xF0) != Spectoken)
                    if (((regmem[i + 1] & 0xF0) != Reline) || i != 0)
                        if ((regmem[i + 1] & 0x0F) == 1 || (regmem[i + 1] & 0x0F) == 6 || (regmem[i + 1] & 0x0F) == 7 || (regmem[i + 1] & 0x0F) == 8 || (regmem[i + 1] & 0x0F) == 9
                            || (regmem[i + 1] & 0x0F) == 10 || (regmem[i + 1] & 0x0F) == 11)
                            return true;
            }
            return false;
        }

        private bool VerticalLineTest(byte[] regmem, int Start)
        {
            for (int i = 0; i < 50; i += 5)
            {
                if ((regmem[Start + i + 1] & 0xF0) != Spectoken && (regmem[Start + i + 1] & 0xF0) != Token32bs)
                    if ((regmem[i + 2] & 0xF0) == 0x10)       //VLine
                        return true;
            }
            return false;
        }

        private bool NetworkStartTest(byte[] regmem)
        {
            if ((regmem[0] & 0xF0) == 0x10)
                return true;
            if ((regmem[1] & 0xF0) != 0 && (regmem[1] & 0xF0) != Reline && (regmem[1] & 0xF0) != Vline
                && !UCorVlineTest(regmem))
                return true;
            return false;
        }
        //-----Token Move Operations-----//

        private int getNextTokenPositionY(int memx, int memy)
        {
            if ((LdData.LdMem[memx * linesize + memy] & 0xF0) == Dcorvline)
                return linesize;           //Reach end while Comment Region
            memy += tokenlen;
            while (memy < linesize && (isLdMemType(memx, memy, 1, 0xF0, Hline)
                                       || isLdMemType(memx, memy, 1, 0xF0, Vline)
                                       || isLdMemType(memx, memy, 1, 0xF0, Reline)
                                       || isLdMemType(memx, memy, 1, 0xF0, SpecFun)
                                       || isLdMemType(memx, memy, 1, 0xF0, CmpRy)
                                       || isLdMemType(memx, memy, 1, 0xF0, InvRy)
                                       || isLdMemType(memx, memy, 1, 0xF0, 0x00)))
            {
                memy += tokenlen;
            }
            return memy;
        }

        private int getPreTokenPositionY(int memx, int memy)
        {
            if (memy < 0)
                return memy;                //Reach begin while Comment Region
            if ((LdData.LdMem[memx * linesize + memy] & 0xF0) == Dcorvline)
                return (0 - tokenlen);           //Reach end while Comment Region
            memy -= tokenlen;
            while (memy >= linesize && (isLdMemType(memx, memy, 1, 0xF0, Hline)
                                       || isLdMemType(memx, memy, 1, 0xF0, Vline)
                                       || isLdMemType(memx, memy, 1, 0xF0, Reline)
                                       || isLdMemType(memx, memy, 1, 0xF0, SpecFun)
                                       || isLdMemType(memx, memy, 1, 0xF0, CmpRy)
                                       || isLdMemType(memx, memy, 1, 0xF0, InvRy)
                                       || isLdMemType(memx, memy, 1, 0xF0, 0x00)))
            {
                memy -= tokenlen;
            }
            return memy;
        }
        //#region Search & Replcae

        private bool isDeviceMatch(TokenInformation srchToken, TokenInformation cmpToken)
        {
            if (srchToken.DevType != cmpToken.DevType)
                return false;
            if (BitConverter.ToInt32(srchToken.DevNum, 0) != BitConverter.ToInt32(cmpToken.DevNum, 0))
                return false;
            if (srchToken.KnNum != (int)-1)
                if (srchToken.KnNum != cmpToken.KnNum)
                    return false;
            if (srchToken.VZNum != (int)-1)
                if (srchToken.VZNum != cmpToken.VZNum)
                    return false;
            return true;
        }

        private string LadderSearchTokentoString(int memx, int memy, byte devtype)
        {
            if (memy < 0 || memx < 0)
                return "";
            if ((LdData.LdMem[memx * linesize] & 0xF0) == Dcorvline)
            {
                return string.Empty;
            }
            string resultstring = "";

            if (devtype == 0 || (LdData.LdMem[memx * linesize + memy + 1] & 0xF0) == devtype)
                resultstring = LDB.RelayName(memx, memy);
            else
                resultstring = "";
            return resultstring;
        }

        private TokenInformation ConvertDevStringtoTokenInformation(string DevStr)
        {
            TokenInformation tstruct = new TokenInformation();
            if (string.IsNullOrEmpty(DevStr)) return tstruct;
            if ((DevStr[0] == 'K') && (DevStr.Length > 2) && char.IsLetter(DevStr[2]))
            {
                tstruct.KnNum = Convert.ToByte(DevStr.Substring(1, 1));                 //k0 or k1
                DevStr = DevStr.Remove(0, 2);
            }
            switch (DevStr[0])
            {
                case 'X':
                    tstruct.DevType = 9;
                    break;
                case 'Y':
                    tstruct.DevType = 0x0A;
                    break;
                case 'M':
                    tstruct.DevType = 0x05;
                    break;
                case 'A':
                    tstruct.DevType = 0x06;
                    break;
                case 'T':
                    tstruct.DevType = 0x07;
                    break;
                case 'C':
                    tstruct.DevType = 0x01;
                    break;
                case 'D':
                    tstruct.DevType = 0x02;
                    break;
                case 'K':
                    tstruct.DevType = 0x04;
                    break;
                case 'F':
                    tstruct.DevType = 0x03;
                    break;
                case 'V':
                    tstruct.DevType = 0x08;
                    break;
                case 'Z':
                    tstruct.DevType = 0x0B;
                    break;
                case 'P':
                    tstruct.DevType = 0x0C;
                    break;
                case 'I':
                    tstruct.DevType = 0x0E;
                    break;
                case 'N':
                    tstruct.DevType = 0x0D;
                    break;
            }
            if (DevStr.Length > 2)
            {
                if (DevStr[DevStr.Length - 2] == 'V')
                {
                    tstruct.VZNum = Convert.ToInt32(DevStr.Substring(DevStr.Length - 1)) * 2;
                    DevStr = DevStr.Remove(DevStr.Length - 2, 2);
                }
                else if (DevStr[DevStr.Length - 2] == 'Z')
                {
                    tstruct.VZNum = Convert.ToInt32(DevStr.Substring(DevStr.Length - 1)) * 2 + 1;
                    DevStr = DevStr.Remove(DevStr.Length - 2, 2);
                }
            }
            if (tstruct.DevType == 0x0E)
            {
                DevStr = Device.ConvertLabelI(DevStr, 0);
                tstruct.DevNum = BitConverter.GetBytes(Convert.ToInt32(DevStr.Substring(1)));
            }
            else if (tstruct.DevType == 0x03)
                tstruct.DevNum = BitConverter.GetBytes(Convert.ToSingle(DevStr.Substring(1)));
            else
                tstruct.DevNum = BitConverter.GetBytes(Convert.ToInt32(DevStr.Substring(1)));
            return tstruct;
        }

        //description if is uesed label with Search srchstring type is Label
        public int LadderSearchforDevice(List<strLadSrchInfo> srchList, ref int srchX, ref int srchY, bool isbackward)
        {
            int resultint = -1;
            string getstring;
            bool isCirculation = false;
            int i, j;
            int tableTop = 0, tableSize = 0;
            #region 初始化參數
            if (LDB.LadLineEnd == 0 && isEmptyLine(0)) return resultint;
            if (srchX > LDB.LadLineEnd)
                srchX = (int)LDB.LadLineEnd;
            j = srchY;
            if (isVRTDiagram(srchX, ref tableTop, ref tableSize))
            {
                if (isbackward)
                {
                    i = tableTop + tableSize - 1;
                    j = linesize;
                }
                else
                {
                    i = tableTop - 1;
                    j = 0;
                }
            }
            else
            {
                i = srchX;
                if (isbackward)
                {
                    j += LDB.GetTokenLen(i, j) * tokenlen;
                }
                else
                {
                    j = getPreTokenPositionY(i, j);
                }
            }
            #endregion

            #region 向前搜尋
            if (isbackward)
            {
                if (i > LDB.LadLineEnd)
                {
                    i = 0;
                }
                do
                {
                    if (i > LDB.LadLineEnd)
                    {
                        i = 0;
                        isCirculation = true;
                    }
                    if ((LdData.LdMem[i * linesize] & 0xF0) == Dcorvline)//跳過註解串列
                    {
                        i++; j = 0;
                        continue;
                    }

                    //Check Internal Use Label
                    foreach (strLadSrchInfo info in srchList)
                    {
                        TokenInformation tstruct = ConvertDevStringtoTokenInformation(info.SrchName);
                        if (((tstruct.DevType == 0x0C)
                            && LdData.Ladder_LABEL_P[BitConverter.ToInt32(tstruct.DevNum, 0)] == i)
                            || (tstruct.DevType == 0x0E)
                            && LdData.Ladder_LABEL_I[BitConverter.ToInt32(tstruct.DevNum, 0)] == i)
                        {
                            resultint = srchList.IndexOf(info);
                            j = 0 - tokenlen;
                            break;
                        }
                    }
                    if (resultint != -1)
                        break;

                    while (j < linesize)
                    {
                        foreach (strLadSrchInfo srchInfo in srchList)
                        {
                            getstring = LadderSearchTokentoString(i, j, srchInfo.SrchType);

                            if (!string.IsNullOrEmpty(getstring))
                            {
                                TokenInformation tstruct = ConvertDevStringtoTokenInformation(getstring);
                                TokenInformation iTstruct = ConvertDevStringtoTokenInformation(srchInfo.SrchName);

                                if (isDeviceMatch(iTstruct, tstruct))
                                {
                                    resultint = srchList.IndexOf(srchInfo);
                                    break;
                                }
                            }
                        }
                        if (resultint != -1)
                            break;
                        j = getNextTokenPositionY(i, j);
                    }
                    if (resultint != -1)
                        break;
                    i++; j = 0;
                }
                while (!isCirculation || i <= srchX);
            }
            #endregion
            #region 向後搜尋
            else
            {
                do
                {
                    if (i < 0)
                    {
                        i = (int)LDB.LadLineEnd;
                        isCirculation = true;
                    }
                    if ((LdData.LdMem[i * linesize] & 0xF0) == Dcorvline)//跳過註解串列
                    {
                        i--;
                        continue;
                    }

                    //Check Internal Use Label
                    foreach (strLadSrchInfo info in srchList)
                    {
                        TokenInformation tstruct = ConvertDevStringtoTokenInformation(info.SrchName);
                        if (((tstruct.DevType == 0x0C)
                            && LdData.Ladder_LABEL_P[BitConverter.ToInt32(tstruct.DevNum, 0)] == i)
                            || (tstruct.DevType == 0x0E)
                            && LdData.Ladder_LABEL_I[BitConverter.ToInt32(tstruct.DevNum, 0)] == i)
                        {
                            resultint = srchList.IndexOf(info);
                            j = 0 - tokenlen;
                            break;
                        }
                    }
                    if (resultint != -1)
                        break;

                    while (j >= 0)
                    {
                        foreach (strLadSrchInfo srchInfo in srchList)
                        {
                            getstring = LadderSearchTokentoString(i, j, srchInfo.SrchType);

                            if (!string.IsNullOrEmpty(getstring))
                            {
                                TokenInformation tstruct = ConvertDevStringtoTokenInformation(getstring);
                                TokenInformation iTstruct = ConvertDevStringtoTokenInformation(srchInfo.SrchName);

                                if (isDeviceMatch(iTstruct, tstruct))
                                {
                                    resultint = srchList.IndexOf(srchInfo);
                                    break;
                                }
                            }
                        }
                        if (resultint != -1)
                            break;
                        j = getPreTokenPositionY(i, j);
                    }
                    if (resultint != -1)
                        break;
                    i--; j = linesize - tokenlen;
                }
                while (!isCirculation || i >= srchX);
            }
            #endregion
            if (resultint != -1)
            {
                srchX = i;
                srchY = j;
            }
            return resultint;
        }
        public int LadderSearchforDevice(List<string> srchList, byte srchType, ref int srchX, ref int srchY, bool isbackward)
        {
            int resultint = -1;
            string getstring;
            bool isCirculation = false;
            int i, j;
            List<TokenInformation> srchInfo = new List<TokenInformation>();
            int tableTop = 0, tableSize = 0;
            #region 初始化參數
            if (LDB.LadLineEnd == 0 && isEmptyLine(0)) return resultint;
            foreach (string info in srchList)
            {
                TokenInformation tstruct = ConvertDevStringtoTokenInformation(info);
                srchInfo.Add(tstruct);
            }
            if (srchX > LDB.LadLineEnd)
                srchX = (int)LDB.LadLineEnd;
            j = srchY;
            if (isVRTDiagram(srchX, ref tableTop, ref tableSize))
            {
                if (isbackward)
                {
                    i = tableTop + tableSize - 1;
                    j = linesize;
                }
                else
                {
                    i = tableTop - 1;
                    j = 0;
                }
            }
            else
            {
                i = srchX;
                if (isbackward)
                {
                    j += LDB.GetTokenLen(i, j) * tokenlen;
                }
                else
                {
                    j = getPreTokenPositionY(i, j);
                }
            }
            #endregion

            #region 向前搜尋
            if (isbackward)
            {
                if (i > LDB.LadLineEnd)
                {
                    i = 0;
                }
                do
                {
                    if (i > LDB.LadLineEnd)
                    {
                        i = 0;
                        isCirculation = true;
                    }

                    if ((LdData.LdMem[i * linesize] & 0xF0) == Dcorvline)//跳過註解串列
                    {
                        i++; j = 0;
                        continue;
                    }

                    //Check Internal Use Label
                    foreach (TokenInformation tInfo in srchInfo)
                    {
                        if (((tInfo.DevType == 0x0C)
                            && LdData.Ladder_LABEL_P[BitConverter.ToInt32(tInfo.DevNum, 0)] == i)
                            || (tInfo.DevType == 0x0E)
                            && LdData.Ladder_LABEL_I[BitConverter.ToInt32(tInfo.DevNum, 0)] == i)
                        {
                            resultint = srchInfo.IndexOf(tInfo);
                            j = 0 - tokenlen;
                            break;
                        }
                    }
                    if (resultint != -1)
                        break;

                    while (j < linesize)
                    {
                        getstring = LadderSearchTokentoString(i, j, srchType);

                        if (!string.IsNullOrEmpty(getstring))
                        {
                            TokenInformation tstruct = ConvertDevStringtoTokenInformation(getstring);
                            foreach (TokenInformation srchIndex in srchInfo)
                            {
                                if (isDeviceMatch(srchIndex, tstruct))
                                {
                                    resultint = srchInfo.IndexOf(srchIndex);
                                    break;
                                }
                            }
                            if (resultint != -1)
                                break;
                        }
                        j = getNextTokenPositionY(i, j);
                    }

                    if (resultint != -1)
                        break;
                    i++; j = 0;
                }
                while (!isCirculation || i <= srchX);
            }
            #endregion
            #region 向後搜尋
            else
            {
                do
                {
                    if (i < 0)
                    {
                        i = (int)LDB.LadLineEnd;
                        isCirculation = true;
                    }
                    if ((LdData.LdMem[i * linesize] & 0xF0) == Dcorvline)//跳過註解串列
                    {
                        i--;
                        continue;
                    }
                    //Check Internal Use Label
                    foreach (TokenInformation tInfo in srchInfo)
                    {
                        if (((tInfo.DevType == 0x0C)
                            && LdData.Ladder_LABEL_P[BitConverter.ToInt32(tInfo.DevNum, 0)] == i)
                            || (tInfo.DevType == 0x0E)
                            && LdData.Ladder_LABEL_I[BitConverter.ToInt32(tInfo.DevNum, 0)] == i)
                        {
                            resultint = srchInfo.IndexOf(tInfo);
                            j = 0 - tokenlen;
                            break;
                        }
                    }
                    if (resultint != -1)
                        break;

                    while (j >= 0)
                    {
                        getstring = LadderSearchTokentoString(i, j, srchType);

                        if (!string.IsNullOrEmpty(getstring))
                        {
                            TokenInformation tstruct = ConvertDevStringtoTokenInformation(getstring);

                            foreach (TokenInformation srchStruct in srchInfo)
                            {
                                if (isDeviceMatch(srchStruct, tstruct))
                                {
                                    resultint = srchInfo.IndexOf(srchStruct);
                                    break;
                                }
                            }
                            if (resultint != -1)
                                break;
                        }
                        j = getPreTokenPositionY(i, j);
                    }
                    if (resultint != -1)
                        break;
                    i--; j = linesize - tokenlen;
                }
                while (!isCirculation || i >= srchX);
            }
            #endregion
            if (resultint != -1)
            {
                srchX = i;
                srchY = j;
            }
            return resultint;
        }

        public void LadderUndoAdd()
        {
            UndoRedo.InsertInUndoRedoForLadder();
        }

        public void LadderUndoAdd(int iVerticalScrollValue, int iHorizontalScrollValue)
        {
            UndoRedo.InsertInUndoRedoForLadder(iVerticalScrollValue, iHorizontalScrollValue);
        }

        public void RowCommentUndoAdd()
        {
            RowCommentUndoRedo.Push(LDB.Comment.dsRowCmt);
        }

        public void RowCommentUndo()
        {
            LDB.Comment.dsRowCmt = RowCommentUndoRedo.Undo(LDB.Comment.dsRowCmt);
        }

        public void RowCommentRedo()
        {
            LDB.Comment.dsRowCmt = RowCommentUndoRedo.Redo(LDB.Comment.dsRowCmt);
        }

        public bool LadderSearchforInstruction(int srchIndex, ref int srchX, ref int srchY, bool isbackward)
        {
            bool resultint = false;
            bool isSpecialFuncCmd = false;
            bool isCirculation = false;
            if (LDB.LadLineEnd == 0 && isEmptyLine(0)) return false;
            ushort ptCode;
            ushort ptCodeExtra;
            int targetno = 0xFF;
            int j, i;
            int tableTop = 0, tableSize = 0;
            j = linesize - tokenlen;
            if (isVRTDiagram(srchX, ref tableTop, ref tableSize))
            {
                if (isbackward)
                    i = tableTop + tableSize;
                else
                    i = tableTop - 1;
            }
            else if (isbackward)
            {
                i = srchX + 1;
            }
            else
            {
                i = srchX - 1;
            }
            if (isbackward)
            {
                do
                {
                    if (i > LDB.LadLineEnd)
                    {
                        i = 0;
                        isCirculation = true;
                    }
                    targetno = 145;
                    isSpecialFuncCmd = false;
                    if ((LdData.LdMem[i * linesize] & 0xF0) == Dcorvline)
                    {       //Comment Segment Pared 
                    }
                    else
                    {
                        j = linesize - tokenlen;
                        if (isLdMemType(i, j, relaystate, (byte)0xF0, OutRy))
                            targetno = 6;
                        else if (isLdMemType(i, j, relaystate, (byte)0xF0, 0x80)
                            || isLdMemType(i, j, relaystate, (byte)0xF0, 0x90))
                        {
                            if ((isSpecialFuncCmd = isVRTDiagram(i, ref tableTop, ref tableSize)))
                                j = linesize - 2 * tokenlen;
                            else
                                LDB.GetSpecTokenFirst(ref i, ref j);
                            ptCode = BitConverter.ToUInt16(LdData.LdMem, i * linesize + j + 3);
                            ptCodeExtra = BitConverter.ToUInt16(LdData.LdMem, i * linesize + j + tokenlen + 3);
                            targetno = CmdInfo.IndexCatchFromCode(ptCode, ptCodeExtra);
                        }
                    }
                    if (targetno == srchIndex)
                    {
                        resultint = true;
                        break;
                    }
                    else if (isSpecialFuncCmd)
                        i = tableTop + tableSize;
                    else
                        i++;
                }
                while (!isCirculation || (i <= srchX));
            }
            else
            {
                do
                {
                    if (i < 0)
                    {
                        i = (int)LDB.LadLineEnd;
                        isCirculation = true;
                    }
                    targetno = 145;
                    isSpecialFuncCmd = false;

                    if ((LdData.LdMem[i * linesize] & 0xF0) == Dcorvline)
                    {       //Comment Segment Pared 
                    }
                    else
                    {
                        j = linesize - tokenlen;
                        if (isLdMemType(i, j, relaystate, (byte)0xF0, OutRy))
                            targetno = 6;
                        else if (isLdMemType(i, j, relaystate, (byte)0xF0, 0x80)
                            || isLdMemType(i, j, relaystate, (byte)0xF0, 0x90))
                        {
                            if ((isSpecialFuncCmd = isVRTDiagram(i, ref tableTop, ref tableSize)))
                                j = linesize - 2 * tokenlen;
                            else
                                LDB.GetSpecTokenFirst(ref i, ref j);
                            ptCode = BitConverter.ToUInt16(LdData.LdMem, i * linesize + j + 3);
                            ptCodeExtra = BitConverter.ToUInt16(LdData.LdMem, i * linesize + j + tokenlen + 3);
                            targetno = CmdInfo.IndexCatchFromCode(ptCode, ptCodeExtra);
                        }

                    }
                    if (targetno == srchIndex)
                    {
                        resultint = true;
                        break;
                    }
                    else if (isSpecialFuncCmd)
                        i = tableTop - 1;
                    else
                        i--;
                }
                while (!isCirculation || (i >= srchX));
            }
            if (resultint == true)
            {
                srchX = i;
                srchY = j;
            }
            return resultint;
        }
        public bool LadderReplaceforDevice(string repText, byte repType, int memx, int memy)
        {
            byte ele_relaytype;
            int tableTop = 0;
            int tableSize = 0;
            bool rtnFlag = true;

            TokenInformation tstruct = ConvertDevStringtoTokenInformation(repText);
            tableTop = 0;
            tableSize = 0;
            if (memy == -5)//comment region
            {
                rtnFlag = false;
                return rtnFlag;
            }

            ele_relaytype = (byte)(GetLdMemType(memx, memy, 1) & 0xF0);
            if (ele_relaytype == OpenRy
                || ele_relaytype == CloseRy
                || ele_relaytype == LdtuRy
                || ele_relaytype == LdtdRy)
            {
                if (!isVRTDiagram(memx, ref tableTop, ref tableSize))          // if search is vrt area then replace device is not be veritify
                {
                    if ((repType == OpenRy)
                        || (repType == CloseRy)
                        || (repType == LdtuRy)
                        || (repType == LdtdRy)
                        || (repType == 0))
                    {
                        if (Device.Validate_Device_X(repText, false) || Device.Validate_Device_Y(repText, false) || Device.Validate_Device_M(repText, false)
                            || Device.Validate_Device_A(repText, false) || Device.Validate_Device_T(repText, false) || Device.Validate_Device_C(repText, false))
                        {
                            if (repType == 0)
                                repType = ele_relaytype;
                            SetLdMemType(memx, memy, 1, 0x0F, repType);
                            SetLdMemType(memx, memy, 2, 0xF0, tstruct.DevType);
                            Array.Copy(tstruct.DevNum, 0, LdData.LdMem, memx * linesize + memy + 3, 2);
                            rtnFlag = true;
                        }
                        else
                            rtnFlag = false;
                    }
                    else
                        rtnFlag = false;
                }
                else
                    rtnFlag = false;
            }
            else if (ele_relaytype == OutRy)
            {
                if ((repType == OutRy) || (repType == 0))
                {
                    if (Device.Validate_Device_Y(repText, false) || Device.Validate_Device_M(repText, false) || Device.Validate_Device_A(repText, false))
                    {
                        if (repType == 0)
                            repType = ele_relaytype;
                        SetLdMemType(memx, memy, 1, 0x0F, repType);
                        SetLdMemType(memx, memy, 2, 0xF0, tstruct.DevType);
                        Array.Copy(tstruct.DevNum, 0, LdData.LdMem, memx * linesize + memy + 3, 2);
                        rtnFlag = true;
                    }
                    else
                        rtnFlag = false;
                }
                else
                    rtnFlag = false;
            }
            else if (ele_relaytype == Spectoken)
            {
                if ((repType == Spectoken) || (repType == 0))
                {
                    if (repType == 0)
                        repType = ele_relaytype;
                    SetLdMemType(memx, memy, 1, 0x0F, repType);
                    SetLdMemType(memx, memy, 2, 0xF0, tstruct.DevType);
                    Array.Copy(tstruct.DevNum, 0, LdData.LdMem, memx * linesize + memy + 3, 2);     //Target num
                    if ((GetLdMemType(memx, memy + tokenlen, 1) & 0xF0) == Token32bs)
                    {
                        if (tstruct.DevType == 4 || tstruct.DevType == 3)       //(RegKind == K0) or (F)
                            Array.Copy(tstruct.DevNum, 2, LdData.LdMem, memx * linesize + memy + tokenlen + 3, 2);     //Target num
                    }
                    rtnFlag = true;
                }
                else
                    rtnFlag = false;
            }
            else
                rtnFlag = false;

            if (rtnFlag == true)       //Exec if successfully replace
            {
                EditRangeSet(memx);
                LDB.DisableLadderBlock();
                MainData.DataChangeFg = true;
                MainData.CompileFg = false;
            }
            return rtnFlag;
        }
        #region 模擬模式下可取代
        /// <summary>
        /// Simulation Mode 專用取代
        /// </summary>
        public bool LadderReplaceforDeviceSimulation(string repText, byte repType, int memx, int memy)
        {
            byte ele_relaytype;
            int tableTop = 0;
            int tableSize = 0;
            bool rtnFlag = true;

            TokenInformation tstruct = ConvertDevStringtoTokenInformation(repText);
            tableTop = 0;
            tableSize = 0;
            if (memy == -5)//comment region
            {
                rtnFlag = false;
                return rtnFlag;
            }

            ele_relaytype = (byte)(GetLdMemType(memx, memy, 1) & 0xF0);
            if (ele_relaytype == OpenRy
                || ele_relaytype == CloseRy
                || ele_relaytype == LdtuRy
                || ele_relaytype == LdtdRy)
            {
                if (!isVRTDiagram(memx, ref tableTop, ref tableSize))          // if search is vrt area then replace device is not be veritify
                {
                    if ((repType == OpenRy)
                        || (repType == CloseRy)
                        || (repType == LdtuRy)
                        || (repType == LdtdRy)
                        || (repType == 0))
                    {
                        if (Device.Validate_Device_X(repText, false) || Device.Validate_Device_Y(repText, false) || Device.Validate_Device_M(repText, false)
                            || Device.Validate_Device_A(repText, false) || Device.Validate_Device_T(repText, false) || Device.Validate_Device_C(repText, false))
                        {
                            rtnFlag = true;
                        }
                        else
                            rtnFlag = false;
                    }
                    else
                        rtnFlag = false;
                }
                else
                    rtnFlag = false;
            }
            else if (ele_relaytype == OutRy)
            {
                if ((repType == OutRy) || (repType == 0))
                {
                    if (Device.Validate_Device_Y(repText, false) || Device.Validate_Device_M(repText, false) || Device.Validate_Device_A(repText, false))
                    {
                        rtnFlag = true;
                    }
                    else
                        rtnFlag = false;
                }
                else
                    rtnFlag = false;
            }
            else if (ele_relaytype == Spectoken)
            {
                if ((repType == Spectoken) || (repType == 0))
                {
                    rtnFlag = true;
                }
                else
                    rtnFlag = false;
            }
            else
                rtnFlag = false;
            return rtnFlag;
        }
        #endregion  
    }
}
