using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using static MLCEditor.SysDef;

namespace MLCEditor
{
    /// <summary>
    /// The ladder document and its view state. Ladder memory is one flat array of lines, each
    /// linesize (50) bytes long holding ten cells of tokenlen (5) bytes; LadderEditAction
    /// describes the meaning of each byte. The view has eleven columns: the label column
    /// (mem_y -5) and the ten cells (mem_y 0, 5, ... 45), each whorzlen pixels wide, and one line
    /// of wvertlen pixels per memory line. A vertical line runs down from the left edge of the
    /// cell that carries it.
    /// </summary>
    public class Ladder
    {
        /// <summary>
        /// Letter of each device kind code stored in the low nibble of cell byte 2 (see
        /// LadderEditAction.TexttoladType).
        /// </summary>
        private static readonly string[] RelayLetter = { "", "C", "D", "F", "K", "M", "A", "T", "V", "X", "Y", "Z", "P", "N", "I" };
        /// <summary>
        /// Zoom steps in percent, indexed by MainData.SizeStyle.
        /// </summary>
        private static readonly int[] ZoomPercent = { 50, 75, 100, 125, 150, 175, 200 };
        private const int BaseCellWidth = 60;
        private const int BaseCellHeight = 40;
        private const int BaseCommentHeight = 24;
        private const int BaseRowCommentWidth = 240;

        public LadderDataStruct LdData;
        public DeviceCollection Device;
        public MLCCommandCollection CmdInfo;
        public CommentCollection Comment;
        public LadderEditAction LadderEdit;
        public Monitor MLCMonitor;
        /// <summary>
        /// Operand sizes of the application instructions: one row per operand with the
        /// instruction name (INST), the operand's place (ID) and its size in words (ParaLen).
        /// </summary>
        public DataTable dtAppHint;
        /// <summary>
        /// Compare operators in the order of the compare index stored in a compare head cell;
        /// odd entries are the 32-bit forms.
        /// </summary>
        public string[] lad_Cmp = { "=", "D=", ">", "D>", "<", "D<", "<>", "D<>", "<=", "D<=", ">=", "D>=" };

        // Cursor: memory line and byte column (-5 is the label column), and the same in pixels.
        public int mem_x;
        public int mem_y;
        public int cu_x;
        public int cu_y;
        // Cell width and line height in pixels at the present zoom.
        public int whorzlen;
        public int wvertlen;
        // Block selection, ordered, with an exclusive end.
        public Point ptBlkBeg;
        public Point ptBlkEnd;
        public bool bBlocking;
        /// <summary>
        /// Last used memory line.
        /// </summary>
        public uint LadLineEnd;
        public int CompileErrStartLine = -1;

        private Point ptBlkAnchor;
        private Point ptBlkCurrent;
        private float fZoom = 1f;

        public Ladder()
        {
            // LadderEditAction reads LdData, Device and CmdInfo in its constructor, so they are
            // built first.
            LdData = new LadderDataStruct();
            LdData.Init();
            Device = new DeviceCollection();
            CmdInfo = new MLCCommandCollection(Device);
            Comment = new CommentCollection(Device);
            LadderEdit = new LadderEditAction(this);
            MLCMonitor = new Monitor();
            // Operand sizes of the application instructions, from the instruction database.
            dtAppHint = MLCCompile.GetDataTable("Select ID, INST, ParaLen From AppHint", null);
            LadLineEnd = 0;
            mem_x = 0;
            mem_y = 0;
            SetZoom(MainData.SizeStyle);
        }

        #region Memory access
        private byte Cell(int memx, int memy, int state)
        {
            return LdData.LdMem[memx * linesize + memy + state];
        }

        private byte CellType(int memx, int memy)
        {
            return (byte)(LdData.LdMem[memx * linesize + memy + 1] & 0xF0);
        }

        private static bool isOperand(byte type)
        {
            return type == Spectoken || type == Token32bs;
        }

        public bool isLadderCommentState(int memx)
        {
            if (memx < 0 || memx >= LadMaxLine)
                return false;
            return (LdData.LdMem[memx * linesize] & 0xF0) == ladcmtState;
        }

        private bool isTableLine(int memx)
        {
            return (LdData.LdMem[memx * linesize] & 0xF0) == ladtblState;
        }

        private bool isEmptyLine(int memx)
        {
            for (int i = memx * linesize; i < (memx + 1) * linesize; i++)
            {
                if (LdData.LdMem[i] != 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the last line that holds anything, a label included (0 for an empty ladder).
        /// With isUpdate the result is also kept in LadLineEnd.
        /// </summary>
        public uint GetLineEnd(bool isUpdate)
        {
            int line = LadMaxLine - 1;
            while (line > 0 && isEmptyLine(line))
                line--;
            foreach (int labline in LdData.Ladder_LABEL_P)
            {
                if (labline > line && labline < LadMaxLine)
                    line = labline;
            }
            foreach (int labline in LdData.Ladder_LABEL_I)
            {
                if (labline > line && labline < LadMaxLine)
                    line = labline;
            }
            if (isUpdate)
                LadLineEnd = (uint)line;
            return (uint)line;
        }

        /// <summary>
        /// Moves (memx, memy) from an operand cell back to the head of its function or compare.
        /// </summary>
        public void GetSpecTokenFirst(ref int memx, ref int memy)
        {
            if (memx < 0 || memx >= LadMaxLine || memy <= 0 || memy >= linesize)
                return;
            while (memy > 0 && isOperand(CellType(memx, memy)))
                memy -= tokenlen;
        }

        /// <summary>
        /// Width in cells of the function or compare whose head is at (memx, memy) of a buffer of
        /// 50-byte lines: the head and the operand cells that follow it.
        /// </summary>
        public int GetSpecFunLen(int memx, int memy, byte[] LdMem)
        {
            int pos = memx * linesize + memy;
            int len = 1;
            // A line's first cell is never an operand, so the count stops at the line end.
            while (pos + (len + 1) * tokenlen <= LdMem.Length && isOperand((byte)(LdMem[pos + len * tokenlen + 1] & 0xF0)))
            {
                len++;
            }
            return len;
        }

        /// <summary>
        /// Width in cells of the element at (memx, memy); 1 for everything but functions and
        /// compares.
        /// </summary>
        public int GetTokenLen(int memx, int memy)
        {
            if (memy < 0)
                return 1;
            byte type = CellType(memx, memy);
            if (type == SpecFun || type == CmpRy)
                return GetSpecFunLen(memx, memy, LdData.LdMem);
            return 1;
        }
        #endregion

        #region Names and instruction text
        /// <summary>
        /// "P12" or the interrupt label standing on the line, else "".
        /// </summary>
        public string CallLabeLineMatch(int line)
        {
            for (int i = 0; i < LdData.Ladder_LABEL_P.Length; i++)
            {
                if (LdData.Ladder_LABEL_P[i] == line)
                    return "P" + i.ToString();
            }
            for (int i = 0; i < LdData.Ladder_LABEL_I.Length; i++)
            {
                if (LdData.Ladder_LABEL_I[i] == line)
                {
                    string label = Device.ConvertLabelI("I" + i.ToString(), 1);
                    return string.IsNullOrEmpty(label) ? "I" + i.ToString() : label;
                }
            }
            return "";
        }

        /// <summary>
        /// The device written in a contact, coil or operand cell, such as "X0", "K2X10", "D100V1",
        /// "K-5" or "F1.5"; "" for any other cell.
        /// </summary>
        public string RelayName(int memx, int memy)
        {
            if (memx < 0 || memx >= LadMaxLine || memy < 0 || memy >= linesize || isLadderCommentState(memx))
                return "";
            byte type = CellType(memx, memy);
            int kind = Cell(memx, memy, 2) & 0x0F;
            if (kind >= RelayLetter.Length)
                return "";
            ushort num = BitConverter.ToUInt16(LdData.LdMem, memx * linesize + memy + 3);
            switch (type)
            {
                case OpenRy:
                case CloseRy:
                case OutRy:
                case LdtuRy:
                case LdtdRy:
                    return RelayLetter[kind] + num.ToString();
                case Spectoken:
                    break;
                default:
                    return "";
            }
            // 32-bit operands keep their upper half in the next cell.
            bool is32 = (memy + tokenlen < linesize) && CellType(memx, memy + tokenlen) == Token32bs;
            byte[] value = new byte[4];
            Array.Copy(LdData.LdMem, memx * linesize + memy + 3, value, 0, 2);
            if (is32)
                Array.Copy(LdData.LdMem, memx * linesize + memy + tokenlen + 3, value, 2, 2);
            string name;
            switch (RelayLetter[kind])
            {
                case "K":
                    name = "K" + (is32 ? BitConverter.ToInt32(value, 0) : BitConverter.ToInt16(value, 0)).ToString();
                    break;
                case "F":
                    name = "F" + BitConverter.ToSingle(value, 0).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "I":
                    name = Device.ConvertLabelI("I" + num.ToString(), 1);
                    if (string.IsNullOrEmpty(name))
                        name = "I" + num.ToString();
                    break;
                case "":
                    return "";
                default:
                    name = RelayLetter[kind] + num.ToString();
                    break;
            }
            // Bit groups keep their digit in the low nibble of byte 1.
            int kn = Cell(memx, memy, 1) & 0x0F;
            if (kn != 0 && (kind == 9 || kind == 10 || kind == 5 || kind == 6))
                name = "K" + kn.ToString() + name;
            // Index registers: V0..Z6 in the high nibble of byte 2, V7 and Z7 in byte 0.
            int vz = Cell(memx, memy, 2) >> 4;
            if (vz >= 2)
                name += ((vz % 2 == 0) ? "V" : "Z") + ((vz - 2) / 2).ToString();
            else if ((Cell(memx, memy, 0) & 0xF0) == 0x40)
                name += "V7";
            else if ((Cell(memx, memy, 0) & 0xF0) == 0x80)
                name += "Z7";
            return name;
        }

        /// <summary>
        /// The device under the cursor; on a function head, its first operand.
        /// </summary>
        public string ConvertLadderTokentoDevName(int memx, int memy)
        {
            GetSpecTokenFirst(ref memx, ref memy);
            string name = RelayName(memx, memy);
            if (name == "" && memy >= 0 && memy + tokenlen < linesize
                && (CellType(memx, memy) == SpecFun || CmpRy == CellType(memx, memy)))
                name = RelayName(memx, memy + tokenlen);
            return name;
        }

        /// <summary>
        /// Command index of a function head's code, or -1.
        /// </summary>
        private int CommandIndexOfCode(ushort code)
        {
            for (int i = 0; i < CmdInfo.CommandCodes.Length - 1; i++)
            {
                if (CmdInfo.CommandCodes[i] == code && i != (int)TCmdSet.BLD)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// LD, AND or OR for a contact at (memx, memy): LD in the first cell, OR when a branch
        /// comes down into its left edge from the line above, AND otherwise.
        /// </summary>
        private string ContactPrefix(int memx, int memy)
        {
            if (memy == 0)
                return "LD";
            if (memx > 0 && !isLadderCommentState(memx - 1) && !isOperand(CellType(memx - 1, memy))
                && ((Cell(memx - 1, memy, 2) & 0xF0) == Dcorvline || CellType(memx - 1, memy) == Vline))
                return "OR";
            return "AND";
        }

        private string OperandList(int memx, int memy)
        {
            StringBuilder sb = new StringBuilder();
            for (int y = memy + tokenlen; y < linesize && isOperand(CellType(memx, y)); y += tokenlen)
            {
                if (CellType(memx, y) == Spectoken)
                    sb.Append(" " + RelayName(memx, y));
            }
            return sb.ToString();
        }

        /// <summary>
        /// The instruction text of the element at (memx, memy), as it would be typed: "LD X0",
        /// "MOV K1 D0", a label in the label column, the text of a comment line, or "" for wires
        /// and empty cells.
        /// </summary>
        public string ConvertLadderTokentoInstruction(int memx, int memy)
        {
            if (memx < 0 || memx >= LadMaxLine)
                return "";
            if (memy < 0)
                return CallLabeLineMatch(memx);
            if (isLadderCommentState(memx))
                return SegmentCommentText(memx);
            if (isTableLine(memx))
            {
                int start = 0, num = 0;
                if (LadderEdit.isVRTDiagram(memx, ref start, ref num) && CellType(start, linesize - 2 * tokenlen) == SpecFun)
                {
                    int index = CommandIndexOfCode(BitConverter.ToUInt16(LdData.LdMem, start * linesize + linesize - 2 * tokenlen + 3));
                    if (index >= 0)
                        return CmdInfo.CommandName[index] + " " + RelayName(start, 0) + " K" + num.ToString()
                               + OperandList(start, linesize - 2 * tokenlen);
                }
            }
            GetSpecTokenFirst(ref memx, ref memy);
            string name = RelayName(memx, memy);
            switch (CellType(memx, memy))
            {
                case OpenRy:
                    return ContactPrefix(memx, memy) + " " + name;
                case CloseRy:
                    return (ContactPrefix(memx, memy) == "AND" ? "ANI" : ContactPrefix(memx, memy) + "I") + " " + name;
                case LdtuRy:
                    return ContactPrefix(memx, memy) + "P " + name;
                case LdtdRy:
                    return ContactPrefix(memx, memy) + "F " + name;
                case OutRy:
                    return "OUT " + name;
                case InvRy:
                    return "INV";
                case SpecFun:
                    {
                        int index = CommandIndexOfCode(BitConverter.ToUInt16(LdData.LdMem, memx * linesize + memy + 3));
                        if (index < 0)
                            return "";
                        return CmdInfo.CommandName[index] + OperandList(memx, memy);
                    }
                case CmpRy:
                    {
                        int cmp = BitConverter.ToUInt16(LdData.LdMem, memx * linesize + memy + 3);
                        if (cmp >= lad_Cmp.Length)
                            return "";
                        return ((cmp % 2 == 1) ? "D" : "") + ContactPrefix(memx, memy) + lad_Cmp[cmp].TrimStart('D')
                               + OperandList(memx, memy);
                    }
            }
            return "";
        }

        private string SegmentCommentText(int memx)
        {
            string text = MainData.MLCEncoding.GetString(LdData.LdMem, memx * linesize + 1, linesize - 1);
            int end = text.IndexOf('\0');
            return (end >= 0 ? text.Substring(0, end) : text).TrimEnd();
        }

        private string RowCommentText(int memx)
        {
            DataTable dt = Comment.dsRowCmt.Tables["RowComment"];
            DataRow row = (dt == null) ? null : dt.Rows.Find(memx);
            return (row == null) ? "" : row["Comment"].ToString();
        }
        #endregion

        #region Cursor and selection
        /// <summary>
        /// Rebuilds the pixel cursor from mem_x and mem_y and shows it in the status bar.
        /// </summary>
        private void ReviseCursorPixel()
        {
            cu_x = whorzlen + whorzlen * mem_y / tokenlen;
            cu_y = mem_x * wvertlen;
            MainStatusStrip_CursorItem_Update(mem_x, mem_y);
        }

        /// <summary>
        /// Pixel point of the ladder (scroll already removed) to cursor cell. A point inside a
        /// function or compare selects its head.
        /// </summary>
        public void SetCursorCoord(int px, int py)
        {
            mem_x = Math.Max(0, Math.Min(LadMaxLine - 1, py / wvertlen));
            int column = Math.Max(0, Math.Min(linesize / tokenlen, px / whorzlen));
            mem_y = (column - 1) * tokenlen;
            GetSpecTokenFirst(ref mem_x, ref mem_y);
            ReviseCursorPixel();
        }

        /// <summary>
        /// Moves the cursor to (memx, memy), scrolls it into view and repaints.
        /// </summary>
        public void MoveCurrsortoPostion(int memx, int memy)
        {
            mem_x = Math.Max(0, Math.Min(LadMaxLine - 1, memx));
            mem_y = Math.Max(-tokenlen, Math.Min(linesize - tokenlen, memy));
            GetSpecTokenFirst(ref mem_x, ref mem_y);
            CursorMoved();
        }

        /// <summary>
        /// After a cursor move: pixel position, status bar, scrolling and repaint.
        /// </summary>
        private void CursorMoved()
        {
            ReviseCursorPixel();
            LadderForm form = LadderForm.Control;
            if (form == null || form.IsDisposed)
                return;
            ReviseScrollSize(form);
            Point pos = new Point(-form.AutoScrollPosition.X, -form.AutoScrollPosition.Y);
            int width = whorzlen * ((mem_y < 0) ? 1 : GetTokenLen(mem_x, mem_y));
            if (cu_y < pos.Y)
                pos.Y = cu_y;
            else if (cu_y + wvertlen > pos.Y + form.ClientSize.Height)
                pos.Y = cu_y + wvertlen - form.ClientSize.Height;
            if (cu_x < pos.X)
                pos.X = cu_x;
            else if (cu_x + width > pos.X + form.ClientSize.Width)
                pos.X = cu_x + width - form.ClientSize.Width;
            if (pos.X != -form.AutoScrollPosition.X || pos.Y != -form.AutoScrollPosition.Y)
            {
                form.AutoScrollPosition = pos;
                if (MainData.MonitorFlag)
                    MLCMonitor.LadderMonitorUpdate();
            }
            form.Invalidate();
        }

        private int LinearPosition(Point pt)
        {
            return pt.X * linesize + pt.Y;
        }

        /// <summary>
        /// Block selection by the mouse in ladder memory coordinates: phase 1 (press) sets the
        /// anchor, 2 (drag) and 3 (release) move the other end. The block runs from the first cell
        /// to the last one in memory order; ptBlkEnd is exclusive and takes in the whole element
        /// at the last cell.
        /// </summary>
        public void SetBlockRange(int x, int y, int phase)
        {
            Point pt = new Point(Math.Max(0, Math.Min(LadMaxLine - 1, x)), Math.Max(0, Math.Min(linesize - tokenlen, y)));
            if (phase == SysDef.Block_MouseDown)
            {
                ptBlkAnchor = pt;
                ptBlkCurrent = pt;
                bBlocking = false;
            }
            else
            {
                ptBlkCurrent = pt;
                bBlocking = (ptBlkCurrent != ptBlkAnchor);
            }
            Point beg = ptBlkAnchor, last = ptBlkCurrent;
            if (LinearPosition(beg) > LinearPosition(last))
            {
                beg = ptBlkCurrent;
                last = ptBlkAnchor;
            }
            if (isLadderCommentState(beg.X))
                beg.Y = 0;
            int bx = beg.X, by = beg.Y;
            GetSpecTokenFirst(ref bx, ref by);
            ptBlkBeg = new Point(bx, by);
            if (isLadderCommentState(last.X))
            {
                ptBlkEnd = new Point(last.X, linesize);
            }
            else
            {
                int ex = last.X, ey = last.Y;
                GetSpecTokenFirst(ref ex, ref ey);
                ptBlkEnd = new Point(ex, ey + GetTokenLen(ex, ey) * tokenlen);
            }
        }

        /// <summary>
        /// Selects every used line.
        /// </summary>
        public void SetBlockRangeAll()
        {
            GetLineEnd(true);
            ptBlkAnchor = new Point(0, 0);
            ptBlkCurrent = new Point((int)LadLineEnd, linesize - tokenlen);
            ptBlkBeg = new Point(0, 0);
            ptBlkEnd = new Point((int)LadLineEnd, linesize);
            bBlocking = true;
        }

        /// <summary>
        /// Ends the selection; the block corners stay, as the edit actions read them afterwards.
        /// </summary>
        public void DisableLadderBlock()
        {
            bBlocking = false;
        }

        /// <summary>
        /// Puts the two corners in memory order.
        /// </summary>
        public void resetBlockRange(ref Point ptBeg, ref Point ptEnd)
        {
            if (LinearPosition(ptBeg) > LinearPosition(ptEnd))
            {
                Point temp = ptBeg;
                ptBeg = ptEnd;
                ptEnd = temp;
            }
        }

        /// <summary>
        /// Byte length of the block from ptBeg to the exclusive ptEnd.
        /// </summary>
        public int GetBlockRangeLen(Point ptBeg, Point ptEnd)
        {
            return Math.Max(0, LinearPosition(ptEnd) - LinearPosition(ptBeg));
        }

        /// <summary>
        /// While a selection is dragged past an edge of the window, scrolls one cell that way.
        /// x and y are window client coordinates.
        /// </summary>
        public void MouseMoveScrollBar(int x, int y)
        {
            LadderForm form = LadderForm.Control;
            if (form == null || form.IsDisposed)
                return;
            Point pos = new Point(-form.AutoScrollPosition.X, -form.AutoScrollPosition.Y);
            if (y < 0)
                pos.Y = Math.Max(0, pos.Y - wvertlen);
            else if (y > form.ClientSize.Height)
                pos.Y += wvertlen;
            if (x < 0)
                pos.X = Math.Max(0, pos.X - whorzlen);
            else if (x > form.ClientSize.Width)
                pos.X += whorzlen;
            if (pos.X != -form.AutoScrollPosition.X || pos.Y != -form.AutoScrollPosition.Y)
            {
                ReviseScrollSize(form);
                form.AutoScrollPosition = pos;
            }
        }
        #endregion

        #region Keys
        private void AfterKey()
        {
            CursorMoved();
            if (isMainFormOpen())
                MainForm.Control.UpdateState();
        }

        public void KeyDown_Direction_Action(Keys key)
        {
            DisableLadderBlock();
            switch (key)
            {
                case Keys.Left:
                    if (mem_y >= 0)
                    {
                        mem_y -= tokenlen;
                        GetSpecTokenFirst(ref mem_x, ref mem_y);
                    }
                    break;
                case Keys.Right:
                    {
                        int next = (mem_y < 0) ? 0 : mem_y + GetTokenLen(mem_x, mem_y) * tokenlen;
                        if (next < linesize)
                            mem_y = next;
                    }
                    break;
                case Keys.Up:
                    if (mem_x > 0)
                    {
                        mem_x--;
                        GetSpecTokenFirst(ref mem_x, ref mem_y);
                    }
                    break;
                case Keys.Down:
                    if (mem_x < LadMaxLine - 1)
                    {
                        mem_x++;
                        GetSpecTokenFirst(ref mem_x, ref mem_y);
                    }
                    break;
            }
            AfterKey();
        }

        /// <summary>
        /// Page Up and Page Down move one window height; Home and End go to the first and last
        /// cell of the line.
        /// </summary>
        public void KeyDown_PageUpDown_Action(Keys key)
        {
            DisableLadderBlock();
            int page = 1;
            if (LadderForm.Control != null && !LadderForm.Control.IsDisposed)
                page = Math.Max(1, LadderForm.Control.ClientSize.Height / wvertlen);
            switch (key)
            {
                case Keys.Prior:
                    mem_x = Math.Max(0, mem_x - page);
                    break;
                case Keys.Next:
                    mem_x = Math.Min(LadMaxLine - 1, mem_x + page);
                    break;
                case Keys.Home:
                    mem_y = 0;
                    break;
                case Keys.End:
                    mem_y = linesize - tokenlen;
                    break;
            }
            GetSpecTokenFirst(ref mem_x, ref mem_y);
            AfterKey();
        }

        /// <summary>
        /// Enter edits the element at the cursor; Backspace deletes the element before it.
        /// </summary>
        public void KeyDown_Execute_Action(Keys key)
        {
            if (MainData.OnlineModeFg)
                return;
            if (key == Keys.Return)
            {
                CommandEditDialog dialog = new CommandEditDialog(this, isLadderCommentState(mem_x) ? InputCmdType.LadderSegCmt : InputCmdType.LadderCmd);
                GetSpecTokenFirst(ref mem_x, ref mem_y);
                dialog.tb_InputCmd.Clear();
                dialog.tb_InputCmd.Text = ConvertLadderTokentoInstruction(mem_x, mem_y);
                ShowInputDialog(dialog);
            }
            else if (key == Keys.Back && mem_y > 0)
            {
                DisableLadderBlock();
                mem_y -= tokenlen;
                GetSpecTokenFirst(ref mem_x, ref mem_y);
                LadderEdit.LadderDeleteAction(ref mem_x, ref mem_y);
                GetLineEnd(true);
            }
            AfterKey();
        }

        /// <summary>
        /// Insert switches between insert and overwrite mode.
        /// </summary>
        public void KeyDown_Insert_Action(Keys key)
        {
            MainData.InsertMode = !MainData.InsertMode;
            MainStatusStrip_ModeItem_Update(MainData.InsertMode);
        }

        /// <summary>
        /// F1 LD, F2 LDI, F3 LDP, F4 LDF, F6 application instruction, F7 OUT, F8 horizontal
        /// line, F9 vertical line, Alt+F9 vertical line on the right, F11 INV.
        /// </summary>
        public void KeyDown_Function_Key_Action(Keys key, bool alt)
        {
            if (MainData.OnlineModeFg)
                return;
            switch (key)
            {
                case Keys.F1:
                case Keys.F2:
                case Keys.F3:
                case Keys.F4:
                case Keys.F7:
                    BasicCmdInputDialogCreate(SysDef.BtnCmd[key - Keys.F1]);
                    break;
                case Keys.F6:
                    ApplicationCmdInputDialogCreate();
                    break;
                case Keys.F8:
                    BasicCmdInputDialogCreate("HLine");
                    break;
                case Keys.F9:
                    BasicCmdInputDialogCreate(alt ? "SvVLine" : "VLine");
                    break;
                case Keys.F11:
                    BasicCmdInputDialogCreate("INV");
                    break;
            }
            AfterKey();
        }

        /// <summary>
        /// Ctrl+D deletes the vertical line at the cursor, Alt+D the one on its right.
        /// </summary>
        public void KeyDown_Char_Key_Action(Keys key, bool alt, bool ctrl)
        {
            if (MainData.OnlineModeFg || key != Keys.D)
                return;
            BasicCmdInputDialogCreate(alt ? "SvDelVLine" : "DelVLine");
            AfterKey();
        }

        /// <summary>
        /// Typing starts an entry: the command dialog opens with the typed character.
        /// </summary>
        public void KeyDown_Letter_Action(char ch)
        {
            if (MainData.OnlineModeFg)
                return;
            CommandEditDialog dialog = new CommandEditDialog(this, isLadderCommentState(mem_x) ? InputCmdType.LadderSegCmt : InputCmdType.LadderCmd);
            dialog.tb_InputCmd.Text = ch.ToString();
            dialog.tb_InputCmd.SelectionStart = dialog.tb_InputCmd.Text.Length;
            ShowInputDialog(dialog);
            AfterKey();
        }
        #endregion

        #region Instruction input
        /// <summary>
        /// Checks one typed instruction or label and writes it at the cursor, which then moves on.
        /// Returns false when it is refused (the check has shown why).
        /// </summary>
        public bool InstructionCommandInput(string inputline)
        {
            int CmdType = SysDef.NoSign;
            if (!LadderEdit.LadderInputVerify(mem_x, mem_y, inputline, ref CmdType))
                return false;
            LadderEdit.input_process(ref mem_x, ref mem_y, ref cu_x, ref cu_y, inputline, CmdType);
            GetLineEnd(true);
            ReviseCursorPixel();
            return true;
        }

        private void ShowInputDialog(CommandEditDialog dialog)
        {
            if (dialog.ShowDialog() == DialogResult.OK && MainData.isPromptCommentEdit && !isLadderCommentState(mem_x))
                PromptCommentEdit(dialog.tb_InputCmd.Text);
            dialog.Dispose();
            GetLineEnd(true);
        }

        /// <summary>
        /// Toolbar entry by tag: the lines and INV are drawn at once, the contacts and OUT open
        /// the command dialog with their mnemonic filled in.
        /// </summary>
        public void BasicCmdInputDialogCreate(string tag)
        {
            if (MainData.OnlineModeFg || mem_x < 0)
                return;
            if ((mem_y < 0 || isLadderCommentState(mem_x)) && tag != "LD" && tag != "LDI" && tag != "LDP" && tag != "LDF" && tag != "OUT")
                return;
            int memx = mem_x, memy = mem_y;
            switch (tag)
            {
                case "HLine":
                    LadderEdit.input_process(ref mem_x, ref mem_y, ref cu_x, ref cu_y, tag, SysDef.HlineSign);
                    break;
                case "INV":
                    LadderEdit.input_process(ref mem_x, ref mem_y, ref cu_x, ref cu_y, tag, SysDef.InvSign);
                    break;
                case "VLine":
                    LadderEdit.input_process(ref memx, ref memy, ref cu_x, ref cu_y, tag, SysDef.VlineSign);
                    break;
                case "SvVLine":
                    if (memy + tokenlen < linesize)
                    {
                        memy += tokenlen;
                        LadderEdit.input_process(ref memx, ref memy, ref cu_x, ref cu_y, tag, SysDef.VlineSign);
                    }
                    break;
                case "DelVLine":
                    LadderEdit.input_delvline(ref memx, ref memy);
                    break;
                case "SvDelVLine":
                    if (memy + tokenlen < linesize)
                    {
                        memy += tokenlen;
                        LadderEdit.input_delvline(ref memx, ref memy);
                    }
                    break;
                default:
                    {
                        CommandEditDialog dialog = new CommandEditDialog(this, InputCmdType.LadderCmd);
                        dialog.tb_InputCmd.Text = tag + " ";
                        dialog.tb_InputCmd.SelectionStart = dialog.tb_InputCmd.Text.Length;
                        ShowInputDialog(dialog);
                    }
                    break;
            }
            GetLineEnd(true);
            ReviseCursorPixel();
        }

        /// <summary>
        /// Opens the command dialog empty, for an application instruction.
        /// </summary>
        public void ApplicationCmdInputDialogCreate()
        {
            if (MainData.OnlineModeFg || isLadderCommentState(mem_x))
                return;
            CommandEditDialog dialog = new CommandEditDialog(this, InputCmdType.LadderCmd);
            dialog.tb_InputCmd.Clear();
            ShowInputDialog(dialog);
            ReviseCursorPixel();
        }

        /// <summary>
        /// Edits the comments of the devices an instruction uses (constants left out).
        /// </summary>
        public void PromptCommentEdit(string instruction)
        {
            List<string> devices = new List<string>();
            string[] tokens = LadderEdit.StringSplit(instruction ?? "");
            for (int i = 0; i < tokens.Length; i++)
            {
                // A lone word is a label or a bare device (labels stand in the label column).
                if (i == 0 && tokens.Length > 1)
                    continue;
                string device = Device.CmdTokenToDeviceName(tokens[i]);
                if (device == "" || Device.Validate_Constant_K(device, 0) || Device.Validate_Constant_DK(device, 16)
                    || Device.Validate_Constant_F(device) || !Device.isCorrectDeviceName(device) || devices.Contains(device))
                    continue;
                devices.Add(device);
            }
            if (devices.Count == 0)
                return;
            DeviceCommentEditDialog dialog = new DeviceCommentEditDialog(devices);
            dialog.ShowDialog();
            dialog.Dispose();
        }
        #endregion

        #region View settings
        /// <summary>
        /// Sets the zoom step (0 to 6, 50% to 200%) and the cell size that goes with it.
        /// </summary>
        private void SetZoom(ushort sizeStyle)
        {
            if (sizeStyle >= ZoomPercent.Length)
                sizeStyle = (ushort)(ZoomPercent.Length - 1);
            MainData.SizeStyle = sizeStyle;
            fZoom = ZoomPercent[sizeStyle] / 100f;
            whorzlen = (int)(BaseCellWidth * fZoom);
            wvertlen = (int)((BaseCellHeight + (MainData.bShowDevComFlag ? BaseCommentHeight : 0)) * fZoom);
            ReviseCursorPixel();
            LadderForm form = LadderForm.Control;
            if (form != null && !form.IsDisposed)
            {
                ReviseScrollSize(form);
                CursorMoved();
            }
        }

        public void LadderZoomInAction()
        {
            if (MainData.SizeStyle < ZoomPercent.Length - 1)
                SetZoom((ushort)(MainData.SizeStyle + 1));
        }

        public void LadderZoomOutAction()
        {
            if (MainData.SizeStyle > 0)
                SetZoom((ushort)(MainData.SizeStyle - 1));
        }

        public void LadderZoomToAction(ushort sizeStyle)
        {
            SetZoom(sizeStyle);
        }

        /// <summary>
        /// Takes the largest zoom at which the eleven columns fit the window's width.
        /// </summary>
        public void LadderAutoZoomAction()
        {
            LadderForm form = LadderForm.Control;
            if (form == null || form.IsDisposed)
                return;
            ushort best = 0;
            for (ushort i = 0; i < ZoomPercent.Length; i++)
            {
                if ((int)(BaseCellWidth * ZoomPercent[i] / 100f) * 11 <= form.ClientSize.Width)
                    best = i;
            }
            SetZoom(best);
        }

        /// <summary>
        /// Shows or hides the device comments under the devices; each line grows to hold them.
        /// </summary>
        public void LadderIsShowComment(bool isShow)
        {
            MainData.bShowDevComFlag = isShow;
            SetZoom(MainData.SizeStyle);
        }

        public int getTokenHeight()
        {
            return wvertlen;
        }

        private int DisplayLineCount()
        {
            return Math.Min(LadMaxLine, Math.Max((int)LadLineEnd, mem_x) + SysDef.LadEmptyLine + 1);
        }

        private void ReviseScrollSize(LadderForm form)
        {
            Size size = new Size(whorzlen * 11 + (int)(BaseRowCommentWidth * fZoom), DisplayLineCount() * wvertlen);
            if (form.AutoScrollMinSize != size)
                form.AutoScrollMinSize = size;
        }
        #endregion

        #region Status strip
        private static bool isMainFormOpen()
        {
            return MainForm.Control != null && !MainForm.Control.IsDisposed;
        }

        public void MainStatusStrip_ModeItem_Update(bool isInsert)
        {
            if (isMainFormOpen() && MainData.rmLang != null)
                MainForm.Control.tslModeItem.Text = MainData.rmLang.GetString(isInsert ? "Insert" : "Overwrite");
        }

        public void MainStatusStrip_CursorItem_Update(int memx, int memy)
        {
            if (isMainFormOpen() && MainData.rmLang != null)
                MainForm.Control.tslCursorItem.Text = MainData.rmLang.GetString("Row") + " " + memx.ToString() + " : " + (memy / tokenlen + 1).ToString();
        }

        public void MainStatusStrip_MonitorItem_Update(bool isOnline, bool isRun)
        {
            if (isMainFormOpen())
                MainForm.Control.MainStatusStrip_MonitorItem_SetAction(isOnline ? (isRun ? "RUN" : "STOP") : "");
        }
        #endregion

        #region Monitor
        /// <summary>
        /// Names of the devices in the lines the ladder window shows, without constants and
        /// labels.
        /// </summary>
        public void GetMonitorDevList(ref List<string> DevList)
        {
            DevList.Clear();
            LadderForm form = LadderForm.Control;
            int first = 0, last = (int)LadLineEnd;
            if (form != null && !form.IsDisposed)
            {
                first = -form.AutoScrollPosition.Y / wvertlen;
                last = Math.Min(LadMaxLine - 1, first + form.ClientSize.Height / wvertlen + 1);
            }
            for (int x = first; x <= last; x++)
            {
                for (int y = 0; y < linesize; y += tokenlen)
                {
                    string name = MonitorName(x, y);
                    if (name != "" && !DevList.Contains(name))
                        DevList.Add(name);
                }
            }
        }

        private string MonitorName(int memx, int memy)
        {
            string name = RelayName(memx, memy);
            if (name == "")
                return "";
            name = Device.CmdTokenToDeviceName(name);
            if (Device.Validate_Constant_K(name, 0) || Device.Validate_Constant_DK(name, 16) || Device.Validate_Constant_F(name)
                || "PIN".IndexOf(name[0]) >= 0)
                return "";
            return name;
        }

        /// <summary>
        /// Forces the bit device at the cursor on or off.
        /// </summary>
        public void LadderMonitorSetStatus(bool status)
        {
            string name = MonitorName(mem_x, mem_y);
            if (name != "")
                MLCMonitor.SetLadderDeviceStatus(name, status);
        }

        /// <summary>
        /// Output devices and the lines that drive them: OUT coils, and with mode 2 also the
        /// devices of SET.
        /// </summary>
        public Dictionary<string, List<int>> getLadderMultiOutDev(uint mode)
        {
            Dictionary<string, List<int>> dict = new Dictionary<string, List<int>>();
            GetLineEnd(true);
            for (int x = 0; x <= LadLineEnd; x++)
            {
                if (isLadderCommentState(x))
                    continue;
                for (int y = 0; y < linesize; y += tokenlen)
                {
                    string name = "";
                    if (CellType(x, y) == OutRy)
                        name = RelayName(x, y);
                    else if (mode >= 2 && CellType(x, y) == SpecFun && y + tokenlen < linesize)
                    {
                        int index = CommandIndexOfCode(BitConverter.ToUInt16(LdData.LdMem, x * linesize + y + 3));
                        if (index == (int)TCmdSet.BSET || index == (int)TCmdSet.BSET_A)
                            name = RelayName(x, y + tokenlen);
                    }
                    if (name == "")
                        continue;
                    if (!dict.ContainsKey(name))
                        dict.Add(name, new List<int>());
                    dict[name].Add(x);
                }
            }
            return dict;
        }

        /// <summary>
        /// The ladder window is closing: monitoring and the selection end.
        /// </summary>
        public void FormClosingAction()
        {
            if (MainData.MonitorFlag)
                MLCMonitor.LadderMonitorStop();
            DisableLadderBlock();
            if (isMainFormOpen())
                MainForm.Control.UpdateState();
        }
        #endregion

        #region Drawing
        private static readonly StringFormat fmtMiddle = new StringFormat { LineAlignment = StringAlignment.Center };
        private static readonly StringFormat fmtCenter = new StringFormat { Alignment = StringAlignment.Center };
        private static readonly StringFormat fmtCenterMiddle = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        private Font fntDevice;
        private Font fntComment;
        private float fFontZoom;

        private void ReviseFonts()
        {
            if (fntDevice != null && fFontZoom == fZoom)
                return;
            if (fntDevice != null)
            {
                fntDevice.Dispose();
                fntComment.Dispose();
            }
            fntDevice = new Font(FontFamily.GenericSansSerif, 11f * fZoom, GraphicsUnit.Pixel);
            fntComment = new Font(FontFamily.GenericSansSerif, 10f * fZoom, GraphicsUnit.Pixel);
            fFontZoom = fZoom;
        }

        /// <summary>
        /// Paints the lines the window shows (all used lines when form is null, as for printing):
        /// labels, wires, contacts, coils, functions, comment and table lines, values while
        /// monitoring, the selection and the cursor, in the MainData.ColorList colours.
        /// </summary>
        public void Draw(Graphics g, LadderForm form)
        {
            GetLineEnd(true);
            ReviseFonts();
            int first = 0, last = (int)LadLineEnd;
            Point scroll = Point.Empty;
            if (form != null)
            {
                ReviseScrollSize(form);
                scroll = form.AutoScrollPosition;
                first = Math.Max(0, -scroll.Y / wvertlen);
                last = Math.Min(DisplayLineCount() - 1, first + form.ClientSize.Height / wvertlen + 1);
                g.Clear(MainData.ColorList[0]);
            }
            g.TranslateTransform(scroll.X, scroll.Y);
            using (Pen pen = new Pen(MainData.ColorList[1], Math.Max(1f, fZoom)))
            {
                for (int x = first; x <= last; x++)
                    DrawLine(g, pen, x);
            }
            if (bBlocking)
                DrawBlock(g, first, last);
            if (form != null)
                DrawCursor(g);
            g.ResetTransform();
        }

        private void DrawLine(Graphics g, Pen pen, int memx)
        {
            int y0 = memx * wvertlen;
            int right = whorzlen * 11;
            // Lines changed since the last compile are marked at the left.
            if (LadderEdit.isEditRange(memx) != -1)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(255, 200, 80)))
                    g.FillRectangle(brush, 0, y0, Math.Max(2, whorzlen / 15), wvertlen);
            }
            if (isLadderCommentState(memx))
            {
                using (Brush brush = new SolidBrush(MainData.ColorList[7]))
                    g.DrawString(SegmentCommentText(memx), fntDevice, brush, new RectangleF(whorzlen, y0, right - whorzlen, wvertlen),
                                 fmtMiddle);
            }
            else
            {
                int yl = RungY(y0);
                g.DrawLine(pen, whorzlen, y0, whorzlen, y0 + wvertlen);
                string label = CallLabeLineMatch(memx);
                if (label != "")
                {
                    using (Brush brush = new SolidBrush(MainData.ColorList[2]))
                        g.DrawString(label, fntDevice, brush, 2 + whorzlen / 15, yl - fntDevice.Height);
                }
                for (int memy = 0; memy < linesize; memy += tokenlen)
                    DrawCell(g, pen, memx, memy, y0, yl);
            }
            string rowComment = RowCommentText(memx);
            if (rowComment != "")
            {
                using (Brush brush = new SolidBrush(MainData.ColorList[8]))
                    g.DrawString(rowComment, fntComment, brush, right + 4, y0 + 2);
            }
        }

        /// <summary>
        /// Height of the wire in a line: below the device name, above the device comment.
        /// </summary>
        private int RungY(int y0)
        {
            return y0 + (int)(24 * fZoom);
        }

        private void DrawCell(Graphics g, Pen pen, int memx, int memy, int y0, int yl)
        {
            int x0 = whorzlen * (1 + memy / tokenlen);
            int w = whorzlen;
            int sh = (int)(7 * fZoom);
            byte type = CellType(memx, memy);
            // Vertical line down from the left edge; operand cells use that nibble otherwise.
            if (!isOperand(type) && ((Cell(memx, memy, 2) & 0xF0) == Dcorvline || type == Vline))
                g.DrawLine(pen, x0, yl, x0, yl + wvertlen);

            string name = RelayName(memx, memy);
            bool isOn = MainData.MonitorFlag && name != "" && MLCMonitor.GetDevMonitorState(Device.CmdTokenToDeviceName(name));
            switch (type)
            {
                case Hline:
                    g.DrawLine(pen, x0, yl, x0 + w, yl);
                    break;
                case OpenRy:
                case CloseRy:
                case LdtuRy:
                case LdtdRy:
                    {
                        int a = x0 + w * 35 / 100, b = x0 + w * 65 / 100;
                        if (isOn)
                            using (Brush brush = new SolidBrush(MainData.ColorList[5]))
                                g.FillRectangle(brush, a, yl - sh, b - a, 2 * sh);
                        g.DrawLine(pen, x0, yl, a, yl);
                        g.DrawLine(pen, a, yl - sh, a, yl + sh);
                        g.DrawLine(pen, b, yl - sh, b, yl + sh);
                        g.DrawLine(pen, b, yl, x0 + w, yl);
                        if (type == CloseRy)
                            g.DrawLine(pen, a - sh / 2, yl + sh, b + sh / 2, yl - sh);
                        else if (type == LdtuRy || type == LdtdRy)
                        {
                            int c = (a + b) / 2, dir = (type == LdtuRy) ? -1 : 1;
                            g.DrawLine(pen, c, yl - sh + 2, c, yl + sh - 2);
                            g.DrawLine(pen, c, yl + dir * (sh - 2), c - sh / 3, yl + dir * (sh / 3));
                            g.DrawLine(pen, c, yl + dir * (sh - 2), c + sh / 3, yl + dir * (sh / 3));
                        }
                        DrawDeviceText(g, name, x0, y0, w, yl + sh);
                    }
                    break;
                case OutRy:
                    {
                        int a = x0 + w * 30 / 100, b = x0 + w * 70 / 100;
                        if (isOn)
                            using (Brush brush = new SolidBrush(MainData.ColorList[5]))
                                g.FillEllipse(brush, a, yl - sh, b - a, 2 * sh);
                        g.DrawLine(pen, x0, yl, a, yl);
                        g.DrawArc(pen, a, yl - sh, b - a, 2 * sh, 120, 120);
                        g.DrawArc(pen, a, yl - sh, b - a, 2 * sh, -60, 120);
                        g.DrawLine(pen, b, yl, x0 + w, yl);
                        DrawDeviceText(g, name, x0, y0, w, yl + sh);
                    }
                    break;
                case InvRy:
                    g.DrawLine(pen, x0, yl, x0 + w, yl);
                    g.DrawLine(pen, x0 + w / 2 - sh / 2, yl + sh, x0 + w / 2 + sh / 2, yl - sh);
                    break;
                case Reline:
                    {
                        short num = BitConverter.ToInt16(LdData.LdMem, memx * linesize + memy + 3);
                        using (Brush brush = new SolidBrush(MainData.ColorList[2]))
                        {
                            if (memy == 0)
                            {
                                g.DrawString(num.ToString() + ">", fntDevice, brush, x0 + 2, yl - fntDevice.Height / 2);
                                g.DrawLine(pen, x0 + w / 2, yl, x0 + w, yl);
                            }
                            else
                            {
                                g.DrawLine(pen, x0, yl, x0 + w / 2, yl);
                                g.DrawString(">" + num.ToString(), fntDevice, brush, x0 + w / 2 + 2, yl - fntDevice.Height / 2);
                            }
                        }
                    }
                    break;
                case SpecFun:
                case CmpRy:
                    DrawFunction(g, pen, memx, memy, y0, yl);
                    break;
                case TBL:
                    if (memy == linesize - 2 * tokenlen && isTableLine(memx))
                        DrawTableValues(g, pen, memx, x0, y0);
                    break;
            }
        }

        /// <summary>
        /// Device name (or symbol) above a contact or coil and its comment below.
        /// </summary>
        private void DrawDeviceText(Graphics g, string name, int x0, int y0, int w, int yComment)
        {
            if (name == "")
                return;
            string shown = name;
            Color color = DeviceColor(name);
            if (MainData.bShowUserDefDevFlag)
            {
                string symbol = name;
                if (Comment.IsSetUserDefineName(ref symbol))
                {
                    shown = symbol;
                    color = MainData.ColorList[3];
                }
            }
            using (Brush brush = new SolidBrush(color))
                g.DrawString(shown, fntDevice, brush, new RectangleF(x0, y0 + 2 * fZoom, w, fntDevice.Height + 2), fmtCenter);
            if (MainData.bShowDevComFlag)
            {
                string comment = Comment.GetDeviceComment(Device.CmdTokenToDeviceName(name));
                if (comment != "")
                    using (Brush brush = new SolidBrush(MainData.ColorList[6]))
                        g.DrawString(comment, fntComment, brush, new RectangleF(x0, yComment + 1, w, y0 + wvertlen - yComment - 1), fmtCenter);
            }
        }

        /// <summary>
        /// Special devices get their own colour: M1024-M1983 and D1024-D1313 belong to the MLC,
        /// M and D above those ranges to the NC.
        /// </summary>
        private Color DeviceColor(string name)
        {
            string device = Device.CmdTokenToDeviceName(name);
            int num;
            if (device.Length > 1 && (device[0] == 'M' || device[0] == 'D') && int.TryParse(device.Substring(1), out num))
            {
                int min = (device[0] == 'M') ? SysDef.SpecMDev_Min : SysDef.SpecDDev_Min;
                int max = (device[0] == 'M') ? SysDef.SpecMDev_Max : SysDef.SpecDDev_Max;
                if (num >= min && num <= max)
                    return MainData.ColorList[11];
                if (num > max)
                    return MainData.ColorList[10];
            }
            return MainData.ColorList[2];
        }

        /// <summary>
        /// A function or compare: a box over its cells with the instruction in it, a wire into it
        /// (and out of a compare), and the operand values while monitoring.
        /// </summary>
        private void DrawFunction(Graphics g, Pen pen, int memx, int memy, int y0, int yl)
        {
            int x0 = whorzlen * (1 + memy / tokenlen);
            int len = GetTokenLen(memx, memy);
            int gap = whorzlen / 10;
            int boxTop = y0 + (int)(4 * fZoom), boxBottom = yl + (int)(10 * fZoom);
            Rectangle box = new Rectangle(x0 + gap, boxTop, len * whorzlen - 2 * gap, boxBottom - boxTop);
            g.DrawLine(pen, x0, yl, box.Left, yl);
            if (CellType(memx, memy) == CmpRy)
                g.DrawLine(pen, box.Right, yl, x0 + len * whorzlen, yl);
            g.DrawRectangle(pen, box);

            string text;
            if (isTableLine(memx))
                text = CmdInfo.CommandName[Math.Max(0, CommandIndexOfCode(BitConverter.ToUInt16(LdData.LdMem, memx * linesize + memy + 3)))]
                       + OperandList(memx, memy);
            else
                text = ConvertLadderTokentoInstruction(memx, memy);
            if (MainData.bShowUserDefDevFlag)
            {
                string[] words = text.Split(' ');
                for (int i = 1; i < words.Length; i++)
                {
                    string symbol = Device.CmdTokenToDeviceName(words[i]);
                    if (Comment.IsSetUserDefineName(ref symbol))
                        words[i] = words[i].Replace(Device.CmdTokenToDeviceName(words[i]), symbol);
                }
                text = string.Join(" ", words);
            }
            using (Brush brush = new SolidBrush(MainData.ColorList[2]))
                g.DrawString(text, fntDevice, brush, box, fmtCenterMiddle);

            int yValue = box.Bottom + 1;
            if (MainData.MonitorFlag)
            {
                using (Brush brush = new SolidBrush(MainData.ColorList[9]))
                {
                    for (int y = memy + tokenlen; y < memy + len * tokenlen; y += tokenlen)
                    {
                        string name = MonitorName(memx, y);
                        if (name == "" || "XYMA".IndexOf(name[0]) >= 0)
                            continue;
                        bool is32 = (y + tokenlen < linesize) && CellType(memx, y + tokenlen) == Token32bs;
                        g.DrawString(FormatMonitorValue(MLCMonitor.GetDevMonitorValue(name), is32), fntComment, brush,
                                     whorzlen * (1 + y / tokenlen), yValue);
                    }
                }
            }
            else if (MainData.bShowDevComFlag)
            {
                using (Brush brush = new SolidBrush(MainData.ColorList[6]))
                {
                    for (int y = memy + tokenlen; y < memy + len * tokenlen; y += tokenlen)
                    {
                        string name = RelayName(memx, y);
                        string comment = (name == "") ? "" : Comment.GetDeviceComment(Device.CmdTokenToDeviceName(name));
                        if (comment != "")
                            g.DrawString(comment, fntComment, brush, new RectangleF(whorzlen * (1 + y / tokenlen), yValue, whorzlen, y0 + wvertlen - yValue));
                    }
                }
            }
        }

        private string FormatMonitorValue(byte[] value, bool is32)
        {
            switch (MainData.MonitorDataFormat)
            {
                case eMonitFormat.DEC_NONSGLFORMAT:
                    return is32 ? BitConverter.ToUInt32(value, 0).ToString() : BitConverter.ToUInt16(value, 0).ToString();
                case eMonitFormat.HEX_FORMAT:
                    return "H" + (is32 ? BitConverter.ToUInt32(value, 0).ToString("X") : BitConverter.ToUInt16(value, 0).ToString("X"));
                case eMonitFormat.FLOAT_FORMAT:
                    return BitConverter.ToSingle(value, 0).ToString(System.Globalization.CultureInfo.InvariantCulture);
                default:
                    return is32 ? BitConverter.ToInt32(value, 0).ToString() : BitConverter.ToInt16(value, 0).ToString();
            }
        }

        /// <summary>
        /// The values of a table, shared out over its lines after the head line.
        /// </summary>
        private void DrawTableValues(Graphics g, Pen pen, int memx, int x0, int y0)
        {
            int start = 0, num = 0;
            if (!LadderEdit.isVRTDiagram(memx, ref start, ref num) || num < 2)
                return;
            TblDataStruct table = MainData.TblDataList.GetItem(start, true);
            Rectangle box = new Rectangle(x0 + whorzlen / 10, y0 + 2, 2 * whorzlen - whorzlen / 5, wvertlen - 4);
            g.DrawRectangle(pen, box);
            if (table == null)
                return;
            int perLine = (table.TableCount + num - 2) / (num - 1);
            StringBuilder sb = new StringBuilder();
            for (int i = (memx - start - 1) * perLine; i < Math.Min(table.TableCount, (memx - start) * perLine); i++)
            {
                if (sb.Length > 0)
                    sb.Append(' ');
                sb.Append(table.DVrtFg ? table.ftable[i].ToString(System.Globalization.CultureInfo.InvariantCulture) : table.table[i].ToString());
            }
            using (Brush brush = new SolidBrush(MainData.ColorList[9]))
                g.DrawString(sb.ToString(), fntComment, brush, box);
        }

        private void DrawBlock(Graphics g, int first, int last)
        {
            using (Brush brush = new SolidBrush(Color.FromArgb(80, MainData.ColorList[4])))
            {
                for (int pos = Math.Max(LinearPosition(ptBlkBeg), first * linesize);
                     pos < Math.Min(LinearPosition(ptBlkEnd), (last + 1) * linesize); pos += tokenlen)
                {
                    int memx = pos / linesize, memy = pos % linesize;
                    g.FillRectangle(brush, whorzlen * (1 + memy / tokenlen), memx * wvertlen, whorzlen, wvertlen);
                }
            }
        }

        private void DrawCursor(Graphics g)
        {
            // On a comment line the cursor covers the whole comment.
            int x = whorzlen + whorzlen * mem_y / tokenlen;
            int width = whorzlen * ((mem_y < 0) ? 1 : GetTokenLen(mem_x, mem_y));
            if (isLadderCommentState(mem_x) && mem_y >= 0)
            {
                x = whorzlen;
                width = whorzlen * 10;
            }
            using (Pen pen = new Pen(MainData.ColorList[4], 2))
                g.DrawRectangle(pen, x + 1, mem_x * wvertlen + 1, width - 2, wvertlen - 2);
        }
        #endregion
    }
}
