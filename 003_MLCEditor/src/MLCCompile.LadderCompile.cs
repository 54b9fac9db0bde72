/*
 * Compiles the editor's ladder rows into a byte array of controller instructions and reports the
 * outcome to the user. LadderCompile pushes undo steps, calls Ladder_to_Code, and on success
 * regenerates the grid from the code through Code_to_Ladder before warning about devices that are
 * output from several rows. Ladder_to_Code resets the shared fields, lets converse_lad cut the
 * rows into networks with GetNetworkArea and append each instruction through Convert_To_Code, then
 * runs Import.pass1 over the whole result. Failures travel through ErrorBreak, ErrorCode and
 * ErrorLocation, which ConvertToErrorMessage turns into output-window text. Rows are linesize
 * bytes, read token by token with nibble masks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Threading;
using System.Drawing;
using CNCNetLib;
namespace MLCEditor
{
    public partial class MLCCompile
    {
        /// <summary>
        /// Initionlize all temporary data which relative with ladder compiling
        /// </summary>
        private void LadderCompileInit()
        {
            Import.InitCompile();
            // netStart and netEnd hold row numbers while compiling, but Read_Code reuses the same
            // two fields as byte offsets into the code, so each phase resets them before use (here
            // and in InstCompileInit).
            netStart = 0;
            netEnd = 0;
            LadderLineEnd = 0;
            // MLCCode goes back to null rather than an empty array because Convert_To_Code treats
            // null as nothing emitted yet and creates the first instruction's array directly, and
            // converse_lad records segment comments at offset 0 while it is null.
            MLCCode = null;
            // The error fields start at zero so that Ladder_to_Code can treat any non-zero value
            // left by the label checks, by Convert_To_Code or by Import.pass1 as a failure of this
            // run.
            ErrorLocation.X = 0;
            ErrorLocation.Y = 0;
            ErrorBreak = 0;
            ErrorCode = 0;
            // Segment comments from an earlier compile are dropped, so AddSegmentComment, which
            // runs while Code_to_Ladder rebuilds the grid, reinserts only the rows recorded during
            // this run.
            SegInfoList.Clear();
        }
        /// <summary>
        /// Transform from editorLadder to iL and output MLCCommand-Instance.Code and
        /// update MLCCommand-Instance.TblDataList
        /// </summary>
        /// <returns></returns>
        public bool LadderCompile()
        {

            // Each compile's messages replace those of the last one.
            MainForm.Control.lb_OutputMsg.Items.Clear();
            // Undo steps for the ladder and the row comments are pushed before compiling because a
            // successful compile ends with Code_to_Ladder replacing the row buffer with a grid
            // rebuilt from the code, so the edited layout is captured before it is overwritten.
            LDB.DisableLadderBlock();
            LDB.LadderEdit.LadderUndoAdd();
            LDB.LadderEdit.RowCommentUndoAdd();
            // Ladder_to_Code returns true on failure, and this method passes that same flag back,
            // so a caller sees true for a failed compile and false for success.
            Boolean GetErr = Ladder_to_Code();
            if (GetErr == false)
            {
                // The grid is regenerated from the code first and the multi-output check then runs
                // on the regenerated rows, so the row numbers in its warnings match what the user
                // now sees.
                Code_to_Ladder();
                CheckLadderMultiOut();
                // A successful compile marks the program both compiled and changed; the status
                // strip shows the byte size that Ladder_to_Code stored in MLCCodeSize, which
                // includes any END instruction EndCmdAdd appended.
                MainData.CompileFg = true;
                MainData.DataChangeFg = true;
                // Pending edit ranges refer to the layout that Code_to_Ladder has just replaced,
                // so they are discarded rather than applied to the new rows.
                LDB.LadderEdit.EditRangeList.Clear();
                MainForm.Control.MainStatusStrip_SizeItem_Update(MainData.MLCCodeSize);
                if (MainData.isCompileCompletedMessage)
                {
                    MessageBox.Show(MainData.rmLang.GetString("Compiling is complete"), MainData.rmLang.GetString("Confirm"),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                // On failure the compiled flag is cleared and the row buffer is left as the user
                // edited it, because Code_to_Ladder only runs on the success path.
                MainData.CompileFg = false;
                if (MainData.isCompileCompletedMessage)
                {
                    MessageBox.Show(MainData.rmLang.GetString("Failed to compile"), MainData.rmLang.GetString("Ladder Diagram Error"),
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                // The editor position is moved to the failing spot: X is a row and Y a byte
                // column, which the label checks set to -tokenlen and other failures leave at
                // zero.
                LDB.mem_x = ErrorLocation.X;
                LDB.mem_y = ErrorLocation.Y;
            }
            return GetErr;
        }

        /// <summary>
        /// Check the ladder multioutInstruction output.
        /// </summary>
        private void CheckLadderMultiOut()
        {
            // A setting of 0 turns the check off; any other value is handed to
            // getLadderMultiOutDev, which returns each device name with the rows that output it.
            if (MainData.CheckMultiOutputInst == 0)
            {
                return;
            }
            else
            {
                Dictionary<string, List<int>> MultiOutDict = LDB.getLadderMultiOutDev(MainData.CheckMultiOutputInst);
                foreach (KeyValuePair<string, List<int>> item in MultiOutDict)
                {
                    List<int> alist = item.Value;
                    // Only a device listed with two or more rows produces a warning. For example a
                    // device found on rows 3 and 12 gives a line ending in "Row:    3,   12 )",
                    // each row right-aligned in four characters and the name right-aligned in six.
                    if (alist.Count > 1)
                    {
                        StringBuilder builder = new StringBuilder();
                        builder.Append(" [ ");
                        builder.Append(MainData.rmLang.GetString("Warning"));
                        builder.Append(" ] ");
                        builder.Append(MainData.rmLang.GetString("Devices multiple output"));
                        builder.Append(" ( ");
                        builder.Append(MainData.rmLang.GetString("Device Name"));
                        builder.Append(":" + String.Format("{0, 6}", item.Key.ToString()) + ", ");
                        builder.Append(MainData.rmLang.GetString("Row"));
                        builder.Append(": ");
                        foreach (int line in alist)
                        {
                            // IndexOf returns the first position holding the value, and a row gets
                            // no trailing comma when that position is the last one in the list;
                            // for distinct rows that is only the final entry.
                            if (alist.IndexOf(line) != alist.Count - 1)
                            {
                                builder.Append(String.Format("{0, 4}", line) + ", ");
                            }
                            else
                            {
                                builder.Append(String.Format("{0, 4}", line));
                            }
                        }
                        builder.Append(" )");
                        MainForm.Control.MessageDumpToOutputWindow(builder.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Convert the errbreak to errormessage
        /// </summary>
        /// <param name="errbreak"></param>
        /// <param name="errCode"></param>
        /// <returns></returns>
        private string ConvertToErrorMessage(byte errbreak, uint errCode)
        {
            StringBuilder builder = new StringBuilder();
            // A zero ErrorCode means the failure was detected in this editor and errbreak says
            // which kind; a non-zero code is instead looked up in the ErrorMsg table of the
            // command database.
            if (errCode == 0)
            {
                switch (errbreak)
                {
                    // Value 0 is left when converse_lad fails without setting ErrorBreak (network
                    // reorganising, CodeTree, a missing VRT table or an empty instruction list),
                    // so the message names the whole network row range netStart ~ netEnd.
                    case 0:
                        builder.Append(MainData.rmLang.GetString("Reference Step Number") + " " +
                            MainData.rmLang.GetString("Row") + " " + netStart.ToString() + " ~ " + netEnd.ToString());
                        LDB.CompileErrStartLine = netStart;
                        break;
                    // Value 1 comes from Convert_To_Code when CmdInfo.InputCodeTest rejects the
                    // instruction text; the message again points at the network range being
                    // compiled.
                    case 1:
                        builder.Append(MainData.rmLang.GetString("model doesn't support") + "\n\n" +
                            MainData.rmLang.GetString("Reference Step Number") + " " + MainData.rmLang.GetString("Row") + " (" +
                            netStart.ToString() + " ~ " + netEnd.ToString() + ")");
                        LDB.CompileErrStartLine = netStart;
                        break;
                    // Value 2 comes from Convert_To_Code when appending would pass the machine
                    // memory size; no row is reported, so CompileErrStartLine stays at the -1
                    // Ladder_to_Code set.
                    case 2:
                        builder.Append(MainData.rmLang.GetString("Not enough space"));
                        break;
                    // Values 3 and 4 come from isLabelExceedLadderEnd and isLabelBetweenNetwork,
                    // which store the offending label row in ErrorLocation.X, so the message and
                    // the error start line use that single row.
                    case 3:
                        builder.Append(MainData.rmLang.GetString("Reference Step Number") + " " + MainData.rmLang.GetString("Row") + " " + ErrorLocation.X);
                        LDB.CompileErrStartLine = ErrorLocation.X;
                        break;
                    case 4:
                        builder.Append(MainData.rmLang.GetString("Reference Step Number") + " " + MainData.rmLang.GetString("Row") + " " + ErrorLocation.X);
                        LDB.CompileErrStartLine = ErrorLocation.X;
                        break;
                }
            }
            else
            {
                // Only the low 16 bits are kept and printed as four uppercase hex digits, the key
                // format of the ErrorMsg table; for example a code of 0x2A5 becomes "02A5", and
                // 0x102A5 becomes the same key.
                errCode &= 0xFFFF;
                string errorHex = errCode.ToString("X4");
                errorHex = errorHex.ToUpper();
                string selectCmd = "Select * From ErrorMsg Where ErrorCode = ?";
                // GetDataTable returns null when the database cannot be built or the query fails;
                // the hex code and a tab are still returned, with no message text after them.
                DataTable dtErrMessage = GetDataTable(selectCmd, errorHex);
                builder.Append(errorHex + "\t");
                if (dtErrMessage != null)
                {
                    foreach (DataRow dr in dtErrMessage.Rows)
                    {
                        // The message column is chosen by the UI culture name; for any culture
                        // other than the three tested, only the hex code and tab are returned, and
                        // several matching rows each add their text followed by ";" and a newline.
                        if (Thread.CurrentThread.CurrentUICulture.Name == "en-US")
                        {
                            builder.Append(dr["ErrorMessage_ENG"].ToString() + ";\n");
                        }
                        else if (Thread.CurrentThread.CurrentUICulture.Name == "zh-CHT")
                        {
                            builder.Append(dr["ErrorMessage_CHT"].ToString() + ";\n");
                        }
                        else if (Thread.CurrentThread.CurrentUICulture.Name == "zh-CHS")
                        {
                            builder.Append(dr["ErrorMessage_CHS"].ToString() + ";\n");
                        }
                    }
                }
            }
            return builder.ToString();
        } 

        /// <summary>
        /// To convert editorload.Ladder to MLCCommand-Instance.Code and ldInf.TblDataList
        /// ending by line LadderLineEnd
        /// </summary>
        /// <returns></returns>
        private Boolean Ladder_to_Code()
        {
            Boolean GetErr;
            List<IL_Position> ILPositionList = new List<IL_Position>();
            int[] hintpt = new int[2];
            LadderCompileInit();
            // LadderLineEnd is the last row that the compile reads; it bounds both the network
            // loop in converse_lad and the forward scan in GetNetworkArea, and sets the progress
            // bar range.
            LadderLineEnd = LDB.GetLineEnd(false);
            // Vertical lines in the first token column are removed from the row buffer before any
            // network is cut, so a line drawn on the left rail does not join separate networks
            // through DetectNetworkArea.
            ClearStartVLIne();
            MainForm.Control.tslProgressItem.Visible = true;
            MainForm.Control.tslProgressItem.Maximum = (int)LadderLineEnd;
            MainForm.Control.tslProgressItem.Minimum = 0;
            // -1 marks that no error row has been chosen; ConvertToErrorMessage overwrites it only
            // for error kinds that point at a row.
            LDB.CompileErrStartLine = -1;

            GetErr = converse_lad(ref ILPositionList);
            if (!GetErr)
            {
                // When every network was a comment or produced no bytes, MLCCode is still null, so
                // an empty array is created and pass1 always receives a real array with its
                // length.
                if (MLCCode == null)
                {
                    MLCCode = new byte[0];
                }
                // pass1 checks the complete code after all networks are emitted and reports
                // through ErrorBreak and ErrorCode; either one non-zero fails the compile even
                // though converse_lad returned no error.
                Import.pass1(MLCCode, (uint)MLCCode.Length, ref hintpt, ref ErrorBreak, ref ErrorCode);
            }
            
            // Any of the three failure signals leads to the same output: a "Failed to compile"
            // line, then one "[ Error ]" line built from the error fields, and GetErr forced to
            // true so the caller skips the success path.
            if (GetErr || ErrorBreak > 0 || ErrorCode > 0)
            {
                StringBuilder builder = new StringBuilder();
                MainForm.Control.MessageDumpToOutputWindow(MainData.rmLang.GetString("Failed to compile"));
                builder.Append(" [ ");
                builder.Append(MainData.rmLang.GetString("Error"));
                builder.Append(" ]  ");
                builder.Append(ConvertToErrorMessage(ErrorBreak, ErrorCode));
                MainForm.Control.MessageDumpToOutputWindow(builder.ToString());
                GetErr = true;
            }
            else
            {
                // On success the shared instruction store is reset and then filled: the code, and
                // both label offset tables that converse_lad passed to InputCodeTest. Array.Copy
                // throws if the store's arrays are shorter than the source, so they must be at
                // least MLCCode's length and 256 and 64 entries.
                INST.InsData.Init();
                // END is appended before the copy and before MLCCodeSize is set, so the stored
                // code and the reported size both include those two extra bytes.
                EndCmdAdd();
                Array.Copy(MLCCode, INST.InsData.MLCCode,MLCCode.Length);
                Array.Copy(Label_P_Offset, INST.InsData.Label_P_Offset, Label_P_Offset.Length);
                Array.Copy(Label_I_Offset, INST.InsData.Label_I_Offset, Label_I_Offset.Length);
                MainData.MLCCodeSize = (uint)MLCCode.Length;
            }
            // The progress item is hidden on both outcomes; converse_lad moved it row by row
            // during the network loop.
            MainForm.Control.tslProgressItem.Visible = false;
            return GetErr;
        }
        /// <summary>
        /// Clear all the token of start vertical line
        /// </summary>
        private void ClearStartVLIne()
        {
            Boolean type;
            int line;
            // Every row up to LadMaxLine is visited, not only rows up to LadderLineEnd, because
            // this runs before any network is read.
            for (line = 0; line < LadMaxLine; line++)
            {
                // Only non-empty rows whose first token has a zero high nibble in its row-kind
                // byte (ordinary ladder rows) are touched; comment and table rows keep their first
                // token.
                if (!isEmptyToken(line, 0, linesize, LdData.LdMem))
                {
                    type = isLdMemType(line, 0, ladstate, 0xf0, ladderState, linesize, LdData.LdMem);
                    if (type)
                    {
                        // The corner of the first token is recomputed before testing, so the Vline
                        // and Dcorvline tests below see the state implied by the current
                        // neighbours.
                        revisecornor(line, 0, linesize, ref LdData.LdMem, true);
                        // A Vline element in column 0 becomes a plain horizontal cell: the element
                        // nibble and the link flag are cleared, the corner becomes Cornor_hl, and
                        // the row below is revised so its corner no longer counts a line coming
                        // down. For example a relaystate of 0x61 ends as 0x02.
                        if (isLdMemType(line, 0, relaystate, 0xf0, Vline, linesize, LdData.LdMem))
                        {
                            LdData.LdMem[line * linesize + relaystate] &= 0x0f;
                            LdData.LdMem[line * linesize + relayname] &= 0x0f;
                            LdData.LdMem[line * linesize + relaystate] &= 0xf0;
                            LdData.LdMem[line * linesize + relaystate] |= Cornor_hl;
                            revisecornor(line + 1, 0, linesize, ref LdData.LdMem, true);
                        }
                        else if (isLdMemType(line, 0, relayname, 0xf0, Dcorvline, linesize, LdData.LdMem))
                        {
                            LdData.LdMem[line * linesize + relayname] &= 0x0f;
                            LdData.LdMem[line * linesize + relaystate] &= 0xf0;
                            LdData.LdMem[line * linesize + relaystate] |= Cornor_hl;
                            revisecornor(line + 1, 0, linesize, ref LdData.LdMem, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Decode the segment comment from editorLadder and append to SegInfoList.
        /// </summary>
        /// <param name="memx"></param>
        /// <param name="offset"></param>
        private void RecordSegmentCommentInfo(int memx, int offset)
        {
            // The whole comment row (linesize bytes starting at row memx) is copied into the
            // record, tagged with offset, the byte length of MLCCode at that moment;
            // AddSegmentComment later reinserts the row before the network whose code starts at or
            // after that offset. The record's comment array must hold at least linesize bytes.
            SegmentCommentReocrd SegInfoItem = new SegmentCommentReocrd();
            SegInfoItem.offset = offset;
            Array.Copy(LDB.LdData.LdMem, memx * linesize, 
                SegInfoItem.comment, 0, linesize);
            SegInfoList.Add(SegInfoItem);
        }
        /// <summary>
        /// Read to final code from editorLadder
        /// </summary>
        /// <param name="ILPositionList"></param>
        /// <returns></returns>
        private Boolean converse_lad(ref List<IL_Position> ILPositionList)
        {
            Boolean GetErr = false;
            int linelen;
            int lastcode = 0;
            int cmdcodelen = 0;
            int mapcodelen = 0;
            byte[] linedata = new byte[linesize];
            
            for (int i = 0; i < Label_P_Offset.Length; i++)
            {
                Label_P_Offset[i] = -1;
            }
            for (int i = 0; i < Label_I_Offset.Length; i++)
            {
                Label_I_Offset[i] = -1;
            }
            // Labels lying beyond the last used row are rejected before any network is processed,
            // which skips the loop and leaves ErrorBreak 3 for the message.
            if (isLabelExceedLadderEnd((int)LadderLineEnd, ref ErrorBreak, ref ErrorLocation))
            {
                GetErr = true;
            }
            while (netStart <= LadderLineEnd && !GetErr)
            {
                //Recording the location of ladderline that is processing.
                MainForm.Control.tslProgressItem.Value = netStart;
                // GetNetworkArea may move netStart forward past blank rows and sets netEnd; its
                // row count sizes linedata to count * linesize bytes, a copy of just that network.
                if ((linelen = GetNetworkArea(ref netStart, ref netEnd)) != -1)
                {
                    Array.Resize<byte>(ref linedata, linelen * linesize);
                    Array.Copy(LdData.LdMem, netStart * linesize, linedata,
                                    0, linelen * linesize);
                }
                else
                {
                    GetErr = true;
                    // GetNetworkArea returns -1 when a reline opened at a row end is never closed
                    // before LadderLineEnd; the compile stops with this code, which
                    // ConvertToErrorMessage looks up under the key "C401".
                    ErrorCode = 0xC401;
                    break;
                }
                // A comment row produces no code; its position is recorded against the current
                // code length so the rebuilt grid can place it back before the next network, and
                // the loop moves on to the row after it.
                if (LDB.isLadderCommentState(netStart))
                {
                    if (MLCCode != null)
                    {
                        RecordSegmentCommentInfo(netStart, MLCCode.Length);
                    }
                    else
                    {
                        RecordSegmentCommentInfo(netStart, 0);
                    }
                    netStart = netEnd + 1;
                    continue;
                }
                else
                {
                    // A label sitting on netStart is allowed, but one on any later row of the same
                    // network fails with ErrorBreak 4, because a label must start its own network.
                    GetErr = isLabelBetweenNetwork(netStart, netEnd, ref ErrorBreak, ref ErrorLocation);
                    if (GetErr)
                    {
                        break;
                    }
                    // ReorganizationNetwork may rewrite linedata and reports cmdcodelen, the row
                    // width CodeTree works with; CodeTree then receives the row count as
                    // linedata.Length / cmdcodelen.
                    GetErr = LDB.LadderEdit.ReorganizationNetwork(linelen, ref mapcodelen, ref cmdcodelen, ref linedata);
                    if (GetErr)
                    {
                        break;
                    }
                    List<pILInf> pILInfs = Import.CodeTree(linedata, cmdcodelen, netStart, LdData.GetLabelNum(netStart, TDevType.P),
                                                                LdData.GetLabelNum(netStart, TDevType.I), ref GetErr, (linedata.Length / cmdcodelen));
                    if (pILInfs.Count > 0)
                    {
                        for (int i = 0; i < pILInfs.Count; i++)
                        {
                            pILInf pILInfItem = pILInfs[i];
                            byte[] TblTableIndex = null;
                            // For a VRT-style instruction the table bytes stored for this network
                            // are appended, so the instruction length grows by the table size;
                            // InstNum is lastcode / 2, the start position in 16-bit words. For
                            // example with 10 bytes emitted before it, InstNum becomes 5.
                            if (LDB.LadderEdit.isVRTCmdString(pILInfItem.inst_code))
                            {
                                TblTableIndex = MainData.TblDataList.GetTableData(netStart, true);
                                if (TblTableIndex != null)
                                {
                                    pILInfItem.inst_length = pILInfItem.inst_length + TblTableIndex.Length;
                                    MainData.TblDataList.GetItem(netStart, true).InstNum = lastcode/2;
                                }
                                else
                                {
                                    GetErr = true;
                                    break;
                                }
                            }
                            // Convert_To_Code returns 0 on success, 1 when the instruction text is
                            // rejected and 2 when memory runs out; that value becomes ErrorBreak,
                            // which ConvertToErrorMessage turns into the matching message.
                            ErrorBreak = (byte)Convert_To_Code(pILInfItem.inst_code, TblTableIndex, ref Label_P_Offset, ref Label_I_Offset);
                            if (ErrorBreak == 0)
                            {
                                IL_Position ILPositionItemTemp = new IL_Position();
                                // The position records the instruction's row, column and byte
                                // offset before the offset advances by this instruction's length,
                                // so each entry points at the start of its own bytes.
                                ILPositionItemTemp.SetData(pILInfItem.row, pILInfItem.col, lastcode, pILInfItem.inst_code);
                                lastcode = lastcode + pILInfItem.inst_length;
                                ILPositionList.Add(ILPositionItemTemp);
                            }
                            else
                            {
                                GetErr = true;
                                break;
                            }
                        }
                        pILInfs.Clear();
                    }
                    else
                    {
                        // An empty instruction list ends the loop quietly when the network runs
                        // past LadderLineEnd; otherwise it fails with ErrorBreak still 0, which
                        // reports the network range.
                        if (netEnd > (int)LadderLineEnd)
                        {
                            break;
                        }
                        GetErr = true;
                        break;
                    }
                    if (!GetErr)
                    {
                        // netStart advances only when the network compiled, so on failure netStart
                        // and netEnd still describe the failing network for the error message.
                        netStart = netEnd +1;
                    }
                }
            }
            return GetErr;
        }

        /// <summary>
        /// Transform editorLadder to MLCCommand-Instance.Code
        /// </summary>
        /// <param name="inputline"></param>
        /// <param name="TblTable"></param>
        /// <param name="Ladder_LABEL_P"></param>
        /// <param name="Ladder_LABEL_I"></param>
        /// <returns></returns>
        private int Convert_To_Code(string inputline, byte[] TblTable, ref int[] Ladder_LABEL_P,
                                           ref int[] Ladder_LABEL_I)
        {
            // codedt is passed by reference, so InputCodeTest can hand back a different array;
            // whatever array comes back, its full Length is appended to MLCCode.
            Byte[] codedt = new Byte[100];
            bool rst = false;
            int msgerr = -1;
            if (CmdInfo.InputCodeTest(inputline, ref codedt, ref msgerr, ref rst, TblTable,
                ref Ladder_LABEL_P, ref Ladder_LABEL_I))
            {
                // The first instruction becomes MLCCode as a copy; the memory limit test applies
                // only when appending to code that already exists.
                if (MLCCode == null)
                {
                    MLCCode = new Byte[codedt.Length];
                    Array.Copy(codedt, MLCCode, codedt.Length);
                }
                else
                {
                    int mlcsize = MLCCode.Length;
                    // The limit is SysDef.MachineMemSize[0] bytes. For example with a limit of
                    // 1000, 996 bytes already emitted and a 6-byte instruction, 1002 > 1000 and
                    // the method returns 2 without changing MLCCode.
                    if (mlcsize + codedt.Length <= SysDef.MachineMemSize[0])
                    {
                        Array.Resize<byte>(ref MLCCode, mlcsize + codedt.Length);
                        Array.Copy(codedt, 0, MLCCode, mlcsize, codedt.Length);
                    }
                    else
                    {
                        return 2;
                    }
                }
                return 0;
            }
            return 1;

        }
        /// <summary>
        /// Set the token type and designated value to create lines to the location.
        /// </summary>
        /// <param name="memx"></param>
        /// <param name="memy"></param>
        /// <param name="linewidth"></param>
        /// <param name="length"></param>
        /// <param name="ldmem"></param>
        private void HlineFillin(int memx, int memy, int linewidth, int length, ref byte[] ldmem)
        {
            // Writes Hline elements into row memx over length bytes starting at byte column memy,
            // one token at a time; length should be a multiple of tokenlen, and zero or a negative
            // length writes nothing. For example memy 10 and length 15 fill the tokens at 10, 15
            // and 20.
            byte cornorstore = 0;
            Boolean cornortypefg;
            int stpt = memy + length;
            while (memy < stpt)
            {
                cornortypefg = false;
                // For ordinary cells the corner nibble and the Dcorvline flag are saved before the
                // token is wiped and put back afterwards, so a vertical line crossing the cell
                // survives; operand tokens and function tokens are overwritten without saving.
                if (!isLdMemType(memx, memy, relaystate, 0xf0, Spectoken, linewidth, ldmem) &&
                    !isLdMemType(memx, memy, relaystate, 0xf0, Token32bs, linewidth, ldmem) &&
                    !isLdMemType(memx, memy, relaystate, 0xf0, SpecFun, linewidth, ldmem))
                {
                    cornortypefg = true;
                }
                if (cornortypefg == true)
                {
                    cornorstore = catchcornor(memx, memy, linewidth, ldmem);
                }
                // The token is zeroed first, so adding Hline to the byte is the same as setting
                // its element nibble.
                Array.Clear(ldmem, memx * linewidth + memy, tokenlen);
                ldmem[memx * linewidth + memy + relaystate] += Hline;
                if (cornortypefg == true)
                {
                    reloadcornor(memx, memy, linewidth, ref ldmem, cornorstore);
                }
                // A cell left with no corner gets Cornor_hl so that it counts as a horizontal
                // line; revisecornor then derives the final corner from the neighbours and may
                // cascade into the rows below.
                if (isLdMemType(memx, memy, relaystate, 0x0f, 0, linewidth, ldmem))
                {
                    ldmem[memx * linewidth + memy + relaystate] |= Cornor_hl;
                }
                revisecornor(memx, memy, linewidth, ref ldmem, true);
                memy += tokenlen;
            }
        }
        /// <summary>
        /// Check the result of label line that if locate is overstep the condition.
        /// </summary>
        /// <param name="netStart"></param>
        /// <param name="netEnd"></param>
        /// <param name="errbreak"></param>
        /// <returns></returns>
        private Boolean isLabelBetweenNetwork(int netStart, int netEnd, ref byte errbreak,
            ref Point errLocation)
        {
            int i;
            for (i = 0; i < LdData.Ladder_LABEL_P.Length; i++)
            {
                if (LdData.Ladder_LABEL_P[i] > netStart && LdData.Ladder_LABEL_P[i] <= netEnd)
                {
                    errbreak = (byte)4;
                    errLocation.X = LdData.Ladder_LABEL_P[i];
                    errLocation.Y = 0 - tokenlen;
                    return (true);
                }
            }
            for (i = 0; i < LdData.Ladder_LABEL_I.Length; i++)
            {
                if (LdData.Ladder_LABEL_I[i] > netStart && LdData.Ladder_LABEL_I[i] <= netEnd)
                {
                    errbreak = (byte)4;
                    errLocation.X = LdData.Ladder_LABEL_I[i];
                    errLocation.Y = 0 - tokenlen;
                    return (true);
                }
            }
            return (false);
        }
        /// <summary>
        /// Return the flag whether label line beyond the ladder end, it is True, or not for False.
        /// </summary>
        /// <param name="LadLineEnd"></param>
        /// <param name="errbreak"></param>
        /// <returns></returns>
        private Boolean isLabelExceedLadderEnd(int LadLineEnd, ref byte errbreak,
                ref Point errLocation)
        {
            for (int i = 0; i < LDB.LdData.Ladder_LABEL_P.Length; i++)
            {
                if (LDB.LdData.Ladder_LABEL_P[i] > LadLineEnd)
                {
                    errbreak = (byte)3;
                    errLocation.X = LdData.Ladder_LABEL_P[i];
                    errLocation.Y = 0 - tokenlen;
                    return (true);
                }
            }
            for (int i = 0; i < LDB.LdData.Ladder_LABEL_I.Length; i++)
            {
                if (LDB.LdData.Ladder_LABEL_I[i] > LadLineEnd)
                {
                    errbreak = (byte)3;
                    errLocation.X = LdData.Ladder_LABEL_I[i];
                    errLocation.Y = 0 - tokenlen;
                    return (true);
                }
            }
            return (false);
        }
        /// <summary>
        /// Read the ldmem array to get the network area in ladder networking. 
        /// </summary>
        /// <param name="StartLine"></param>
        /// <param name="EndLine"></param>
        /// <returns></returns>
        public int GetNetworkArea(ref int StartLine, ref int EndLine)
        {
            // Returns the row count of the network starting at StartLine, moving StartLine forward
            // past blank rows and setting EndLine to its last row; it returns -1 when the rows end
            // with an unbalanced reline.
            int CommandLen=-1;
            int transtx=-1;
            Boolean netflag = false;
            int opent = 0;

            EndLine = StartLine;
            // The scan continues while the current row links down into the next (netflag), while a
            // reline is still open (opent above 0), or while nothing has been consumed yet
            // (StartLine equal to EndLine), and never past LadderLineEnd.
            while ((netflag || opent > 0 || StartLine == EndLine) && EndLine <= LadderLineEnd)
            {
                // This tests StartLine, not EndLine: a comment row at StartLine stops the scan at
                // once and is returned as a one-row network, which converse_lad then recognises as
                // a comment.
                if (isLdMemType(StartLine, 0, ladstate, 0xf0, ladcmtState, linesize, LdData.LdMem))//Now line is comment line.
                {
                    break;
                }
                // A VRT diagram returns its own extent: StartLine moves to the row isVRTDiagram
                // reports and EndLine covers CommandLen rows from there.
                if (LDB.LadderEdit.isVRTDiagram(StartLine, ref transtx,ref CommandLen))
                {
                    StartLine = transtx;
                    EndLine = StartLine + CommandLen - 1;
                    return (CommandLen);
                }
                // Blank rows before the network move StartLine and EndLine together, so leading
                // empty rows are skipped instead of counted.
                if (isEmptyLine(LdData.LdMem, EndLine) && StartLine == EndLine)
                {
                    StartLine = StartLine + 1;
                    EndLine = EndLine + 1;
                }
                else
                {
                    netflag = DetectNetworkArea(EndLine);
                    // A reline in a row's last token opens a continuation that a reline in the
                    // first token of a later row closes. For example row 3 ends with a reline
                    // (opent 1) and row 4 starts with one (opent 0) with no vertical link, so the
                    // network is rows 3..4 and 2 is returned.
                    if (isLdMemType(EndLine, linesize - tokenlen, relaystate, 0xf0, Reline, 
                        linesize, LdData.LdMem))
                    {
                        opent = opent + 1;
                    }
                    if (isLdMemType(EndLine, 0, relaystate, 0xf0, Reline, 
                        linesize, LdData.LdMem))
                    {
                        opent = opent - 1;
                    }
                    if (netflag || opent > 0)
                    {
                        //Recording the location of ladderline that is processing.
                        EndLine = EndLine + 1;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // When the scan reaches LadderLineEnd with a reline still open, the count is -1 and
            // converse_lad fails the compile.
            if (opent == 0)
            {
                CommandLen = EndLine - StartLine + 1;
            }
            else
            {
                CommandLen = -1;
            }
            return (CommandLen);
        }
        /// <summary>
        /// Read the ldmem array to check ending of the network area in ladder networking
        /// </summary>
        /// <param name="netx"></param>
        /// <returns></returns>
        private Boolean DetectNetworkArea(int netx)
        {
            // Returns true when row netx has at least one vertical link (Dcorvline flag or Vline
            // element) outside operand tokens and each such link meets, in the row below, an
            // operand token, one of the seven corner codes listed, or the end of the buffer; the
            // first link that meets none of these returns false at once.
            int y;
            Boolean RegEnd = false;
            for (y = 0; y < linesize; y = y + tokenlen)
            {
                if (!isSpecToken(netx, y))
                {
                    if (isLdMemType(netx, y, relayname, 0xf0, Dcorvline, linesize, LdData.LdMem) ||
                        isLdMemType(netx, y, relaystate, 0xf0, Vline, linesize, LdData.LdMem))
                    {
                        RegEnd = true;
                        if (netx + 1 < LadMaxLine && 
                            !isSpecToken(netx + 1, y) &&//Next line not spec locate
                            !isLdMemType(netx + 1, y, relaystate, 0x0f, Cornor_vl, linesize, LdData.LdMem) &&
                            !isLdMemType(netx + 1, y, relaystate, 0x0f, Cornor_LvRh, linesize, LdData.LdMem) &&
                            !isLdMemType(netx + 1, y, relaystate, 0x0f, Cornor_Cros, linesize, LdData.LdMem) &&
                            !isLdMemType(netx + 1, y, relaystate, 0x0f, Cornor_LhRv, linesize, LdData.LdMem) &&
                            !isLdMemType(netx + 1, y, relaystate, 0x0f, Cornor_LD, linesize, LdData.LdMem) &&
                            !isLdMemType(netx + 1, y, relaystate, 0x0f, Cornor_UvDh, linesize, LdData.LdMem) &&
                            !isLdMemType(netx + 1, y, relaystate, 0x0f, Cornor_RD, linesize, LdData.LdMem))
                        {
                            return false;//when the vertical line does not go on, it is not the network end
                        }
                    }
                }
            }
            return RegEnd;
        }
        /// <summary>
        /// Search a line item in List<Linkline>
        /// </summary>
        /// <param name="num"></param>
        /// <param name="type"></param>
        /// <param name="Linklinelist"></param>
        /// <returns></returns>
        private Linkline SearchLinkline(int num, eRelineLink type, List<Linkline> Linklinelist)
        {
            // Returns the first matching entry or null: for Head, an entry whose Preline is num
            // and which has no vertical line attached; for Tail, an entry whose Nextline is num.
            foreach (Linkline item in Linklinelist)
            {
                if (type == eRelineLink.Head && item.Preline == num && item.verticalLine == null)
                {
                    return item;
                }
                else if (type == eRelineLink.Tail && item.Nextline == num)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Detect the item of UorV-line in the locate.
        /// </summary>
        /// <param name="memx"></param>
        /// <returns></returns>
        private Boolean isUCorVline(int memx)
        {
            // Returns true when some token of the row, other than operand tokens and a reline in
            // the first column, carries one of the seven corner codes listed below.
            for (int y = 0; y < linesize; y = y + tokenlen)
            {
                if (!isSpecToken(memx, y))
                {
                    if (!(y == 0 && isLdMemType(memx, y, relaystate, 0xf0, Reline, linesize, LdData.LdMem)))
                    {
                        if (isLdMemType(memx, y, relaystate, 0x0f, Cornor_vl, linesize, LdData.LdMem) ||
                            isLdMemType(memx, y, relaystate, 0x0f, Cornor_LvRh, linesize, LdData.LdMem) ||
                            isLdMemType(memx, y, relaystate, 0x0f, Cornor_Cros, linesize, LdData.LdMem) ||
                            isLdMemType(memx, y, relaystate, 0x0f, Cornor_LhRv, linesize, LdData.LdMem) ||
                            isLdMemType(memx, y, relaystate, 0x0f, Cornor_LD, linesize, LdData.LdMem) ||
                            isLdMemType(memx, y, relaystate, 0x0f, Cornor_UvDh, linesize, LdData.LdMem) ||
                            isLdMemType(memx, y, relaystate, 0x0f, Cornor_RD, linesize, LdData.LdMem))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Detect the item of special-type in the locate.
        /// </summary>
        /// <param name="memx"></param>
        /// <param name="memy"></param>
        /// <returns></returns>
        private Boolean isSpecToken(int memx, int memy)
        {
            // Operand tokens (Spectoken) and the upper halves of 32-bit operands (Token32bs)
            // belong to a function block rather than to the wiring, so the line tests above skip
            // them.
            if (isLdMemType(memx, memy, relaystate, 0xf0, Spectoken, linesize, LdData.LdMem) ||
                isLdMemType(memx, memy, relaystate, 0xf0, Token32bs, linesize, LdData.LdMem))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Detect the data of desinated line is empty or not.
        /// </summary>
        /// <param name="regmem"></param>
        /// <param name="stline"></param>
        /// <returns></returns>
        private Boolean isEmptyLine(byte[] regmem, int stline)
        {
            // Row stline is measured in linesize bytes, so this test is only right for buffers
            // whose rows are linesize bytes wide; any non-zero byte, even a lone corner nibble,
            // makes the row non-empty.
            stline *= linesize;
            for (int i = stline; i < stline + linesize; i++)
            {
                if (regmem[i] != 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Detect the data that is empty or not in the special segment.
        /// </summary>
        /// <param name="regmem"></param>
        /// <param name="linelen"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private Boolean IsSegEmpty(byte[] regmem, int linelen, int x, int y, int len)
        {
            // Only the element nibble of each token in [y, y + len) is tested, so a cell with only
            // a corner or a vertical-link flag still counts as empty.
            for (int i = y; i < y + len; i += tokenlen)
            {
                if ((regmem[x * linelen + i + relaystate] & 0xf0) != 0x00)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Detect the data that is excited Relay in the special segment.
        /// </summary>
        /// <param name="regmem"></param>
        /// <param name="linelen"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private Boolean IsSegEmptyRelaySign(byte[] regmem, int linelen, int x, int y, int len)
        {
            // Returns true when every token in [y, y + len) is blank or holds only a line (Hline,
            // Vline or no element with a corner); a contact, output, function or operand token
            // returns false. A negative len, which means the range lies past the row end, counts
            // as empty.
            if (len < 0)
            {
                return true;
            }
            for (int i = y; i < y + len; i += tokenlen)
            {
                if (regmem[x * linelen + i + relaystate] != 0x00 &&
                    (regmem[x * linelen + i + relaystate] & 0xf0) != Hline &&
                    (regmem[x * linelen + i + relaystate] & 0xf0) != Vline &&
                    (regmem[x * linelen + i + relaystate] & 0xf0) != 0x00)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Detect the vertical-line in the line outside the special tokens.
        /// </summary>
        /// <param name="regmem"></param>
        /// <param name="stline"></param>
        /// <returns></returns>
        private Boolean hasVerticalLine(byte[] regmem, int stline)
        {
            // A Dcorvline flag in an operand token is not a line, because the high nibble of byte
            // 2 also carries V/Z index codes in those tokens.
            stline *= linesize;
            for (int i = stline; i < stline + linesize; i += tokenlen)
            {
                if ((regmem[i + relaystate] & 0xf0) != Spectoken &&
                    (regmem[i + relaystate] & 0xf0) != Token32bs &&
                    (regmem[i + relayname] & 0xf0) == Dcorvline)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returrn the byte location of relay's location
        /// </summary>
        /// <param name="memx"></param>
        /// <param name="linelen"></param>
        /// <param name="ldmem"></param>
        /// <returns></returns>
        private int getOutputLocation(int memx, int linelen, byte[] ldmem)
        {
            // Returns the byte column of the first token whose element is a function block or an
            // output, scanning left to right; -1 when the row has neither.
            int locateout;
            for (locateout = 0; locateout < linelen; locateout += tokenlen)
            {
                if ((ldmem[memx * linelen + locateout + relaystate] & 0xf0) == SpecFun ||
                     (ldmem[memx * linelen + locateout + relaystate] & 0xf0) == OutRy)
                {
                    return locateout;
                }
            }
            return -1;
        }

        /// <summary>
        /// Get the cornor store
        /// </summary>
        /// <param name="memx"></param>
        /// <param name="memy"></param>
        /// <param name="linelen"></param>
        /// <param name="ldmem"></param>
        /// <returns></returns>
        private byte catchcornor(int memx, int memy, int linelen, byte[] ldmem)
        {
            // Packs the corner nibble of relaystate with the link nibble of relayname into one
            // byte. For example relaystate 0x57 and relayname 0x1A give 0x17.
            return (byte)((ldmem[memx * linelen + memy + relaystate] & 0x0f) |
                    ((byte)(ldmem[memx * linelen + memy + relayname] & 0xf0)));
        }
        /// <summary>
        /// Reset first/second byte token
        /// </summary>
        /// <param name="memx"></param>
        /// <param name="memy"></param>
        /// <param name="linelen"></param>
        /// <param name="ldmem"></param>
        /// <param name="cornorstore"></param>
        private void reloadcornor(int memx, int memy, int linelen, ref byte[] ldmem, byte cornorstore)
        {
            // Inverse of catchcornor: the corner goes back into the low nibble of relaystate and
            // the link flag into the high nibble of relayname, leaving the other nibbles. For
            // example 0x17 put into 0x50 and 0x0A gives 0x57 and 0x1A.
            ldmem[memx * linelen + memy + relaystate] &= 0xf0;
            ldmem[memx * linelen + memy + relayname] &= 0x0f;
            ldmem[memx * linelen + memy + relaystate] += (byte)(cornorstore & 0x0f);
            ldmem[memx * linelen + memy + relayname] += (byte)(cornorstore & 0xf0);
        }
    }
}
