/*
 * Imports a subroutine file into the open ladder program, and also holds several other menu
 * handlers of the main form. The import reads a CRC-checked binary file field by field at a
 * running offset. It then checks the stored label and machine string against the tree node the
 * user selected and asks for confirmation in a dialog. On OK it makes sure the program has FEND
 * and END lines, opens blank rows at the END line, and pastes the file's ladder block through the
 * clipboard. It finishes by writing labels, device comments and row comments. The other handlers
 * delete a subroutine or interrupt block, compare two project files and reopen one of them, and
 * find the form's MDI client.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;

namespace MLCEditor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Each failure in reading, checking or writing ends the handler early with a message box.
        /// Any exception inside the try is shown as the localized import-failure message, such as
        /// Array.Copy running past the end of a truncated file. Ladder edits applied before a later
        /// step fails stay in place.
        /// </summary>
        private void Import_Click(object sender, EventArgs e)
        {
            Point scrollPos = LdForm.AutoScrollPosition;
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Multiselect = false;
            openFileDialog.Filter = "MLC Subroutine Files | *.sbd";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    #region read infomation
                    string fileName = openFileDialog.FileName;
                    // The chosen path is checked again before reading; a missing file stops with a
                    // localized error and nothing else runs.
                    if (!File.Exists(fileName))
                    {
                        MessageBox.Show(MainData.rmLang.GetString("File doesn't exsit"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }

                    // bData is reallocated to each field's width before each copy, so a field
                    // never carries bytes left over from a longer one.
                    byte[] bData = new byte[4];
                    byte[] fileStream;
                    FileInfo sbdInfo;

                    int iStreamLen = 0;
                    int iDataAmount = 0;

                    sbdInfo = new FileInfo(fileName);
                    // The whole file is read at once, and fileStream is the only source for every
                    // field below; iStreamLen is the running offset and starts at 0.
                    fileStream = System.IO.File.ReadAllBytes(fileName);
                    // The last two bytes hold the stored checksum, read with BitConverter in the
                    // machine's byte order. They are zeroed before CRC_Check runs over the full
                    // length, so the checksum covers the file with those two bytes as 0. A file
                    // shorter than two bytes makes Array.Copy throw into the catch.
                    Array.Copy(fileStream, sbdInfo.Length - 2, bData, 0, 2);
                    ushort iCRC = BitConverter.ToUInt16(bData, 0);
                    fileStream[sbdInfo.Length - 2] = 0x00;
                    fileStream[sbdInfo.Length - 1] = 0x00;
                    if (CRC_Check(fileStream, (uint)sbdInfo.Length) != iCRC)
                    {
                        MessageBox.Show("Open File" + sbdInfo.Name + " CRC Error");
                        return;
                    }

                    // Text fields are fixed-width UTF-8: 32 bytes each for version, author and
                    // machine, 8 for the label and 64 for the comment. Trailing zero bytes decode
                    // to '\0' characters and stay in these strings. Uses that need the bare text
                    // take the part before the first '\0'.
                    iDataAmount = 32;
                    bData = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                    string strSbdVer = System.Text.Encoding.UTF8.GetString(bData);
                    iStreamLen += iDataAmount;

                    iDataAmount = 32;
                    bData = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                    string strSbdAut = System.Text.Encoding.UTF8.GetString(bData);
                    iStreamLen += iDataAmount;

                    iDataAmount = 32;
                    bData = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                    string strSbdMach = System.Text.Encoding.UTF8.GetString(bData);
                    iStreamLen += iDataAmount;

                    iDataAmount = 8;
                    bData = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                    string strLabel = System.Text.Encoding.UTF8.GetString(bData);
                    iStreamLen += iDataAmount;

                    iDataAmount = 64;
                    bData = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                    string strComment = System.Text.Encoding.UTF8.GetString(bData);
                    iStreamLen += iDataAmount;

                    iDataAmount = 4;
                    bData = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                    // A 4-byte count precedes the 64-byte row comments, and a count of 0 or less
                    // reads none. The same count-then-records pattern repeats for relays, tables
                    // and labels. Example: 2 row comments advance the offset by 4 + 2 × 64 = 132.
                    int iRowCommentAmount = BitConverter.ToInt32(bData, 0); ;
                    iStreamLen += iDataAmount;

                    List<string> listRowComment = new List<string>();
                    for (int i = 0; i < iRowCommentAmount; i++)
                    {
                        iDataAmount = 64;
                        bData = new byte[iDataAmount];
                        Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                        listRowComment.Add(System.Text.Encoding.UTF8.GetString(bData));
                        iStreamLen += iDataAmount;
                    }

                    iDataAmount = 4;
                    bData = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                    int iRelayAmount = BitConverter.ToInt32(bData, 0);
                    iStreamLen += iDataAmount;
                    // Each relay record takes 104 bytes: 8 for the name, 64 for the comment and 32
                    // for the symbol. Example: 3 relays advance the offset by 4 + 3 × 104 = 316.
                    List<Relay> listRelayData = new List<Relay>();
                    for (int i = 0; i < iRelayAmount; i++)
                    {
                        Relay rData = new Relay();
                        iDataAmount = 8;
                        bData = new byte[iDataAmount];
                        Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                        rData.Name = System.Text.Encoding.UTF8.GetString(bData);
                        iStreamLen += iDataAmount;

                        iDataAmount = 64;
                        bData = new byte[iDataAmount];
                        Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                        rData.Comment = System.Text.Encoding.UTF8.GetString(bData);
                        iStreamLen += iDataAmount;

                        iDataAmount = 32;
                        bData = new byte[iDataAmount];
                        Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                        rData.Symbol = System.Text.Encoding.UTF8.GetString(bData);
                        iStreamLen += iDataAmount;

                        listRelayData.Add(rData);
                    }

                    iDataAmount = 4;
                    bData = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                    // iSbdLen and iSbdPos are not used for reading. They become the paste object's
                    // positions, and iSbdLen also shifts the stored label rows into the ladder's
                    // numbering.
                    int iSbdLen = BitConverter.ToInt32(bData, 0);
                    iStreamLen += iDataAmount;

                    iDataAmount = 4;
                    bData = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                    int iSbdPos = BitConverter.ToInt32(bData, 0);
                    iStreamLen += iDataAmount;

                    iDataAmount = 4;
                    bData = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                    int iTblAmount = BitConverter.ToInt32(bData, 0);
                    iStreamLen += iDataAmount;

                    // iTblAmount is the length of the raw ladder block that follows. The block is
                    // copied as is into temp and later into the copy object, and iTblAmount also
                    // sets how many rows are opened for the paste.
                    iDataAmount = iTblAmount;
                    byte[] temp = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, temp, 0, (int)iDataAmount);
                    iStreamLen += iDataAmount;

                    TBLStructCollection TempTbl = new TBLStructCollection();
                    iDataAmount = 4;
                    bData = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                    int iCNT = BitConverter.ToInt32(bData, 0);
                    iStreamLen += iDataAmount;
                    // Each table entry has a 10-byte header (4 + 4 + 1 + 1) followed by bQty
                    // values. A nonzero flag byte means 4-byte floats and a zero flag byte means
                    // 2-byte ushorts. Example: a ushort table with bQty 3 takes 10 + 3 × 2 = 16
                    // bytes.
                    for (int j = 0; j < iCNT; j++)
                    {
                        iDataAmount = 4;
                        bData = new byte[iDataAmount];
                        Array.Copy(fileStream, iStreamLen, bData, 0, 4);
                        int iP2 = BitConverter.ToInt32(bData, 0); ;
                        iStreamLen += iDataAmount;

                        iDataAmount = 4;
                        bData = new byte[iDataAmount];
                        Array.Copy(fileStream, iStreamLen, bData, 0, 4);
                        int iP3 = BitConverter.ToInt32(bData, 0);
                        iStreamLen += 4;

                        iDataAmount = 1;
                        bData = new byte[iDataAmount];
                        Array.Copy(fileStream, iStreamLen, bData, 0, 1);
                        bool bTblType = BitConverter.ToBoolean(bData, 0);
                        iStreamLen += 1;

                        // bQty is a single byte, so a table holds at most 255 values.
                        byte bQty;
                        bQty = fileStream[iStreamLen];
                        iStreamLen += 1;

                        if (bTblType)   //table for float
                        {
                            float[] data = new float[bQty];
                            for (int k = 0; k < bQty; k++)
                            {
                                iDataAmount = 4;
                                bData = new byte[iDataAmount];
                                Array.Copy(fileStream, iStreamLen, bData, 0, 4);
                                data[k] = BitConverter.ToSingle(bData, 0);
                                iStreamLen += iDataAmount;
                            }
                            // Each table is stored with its two header integers as the first two
                            // arguments, in file order.
                            TempTbl.Add<float>(iP2, iP3, data);
                        }
                        else    //table for ushort
                        {
                            ushort[] data = new ushort[bQty];
                            for (int k = 0; k < bQty; k++)
                            {
                                iDataAmount = 2;
                                bData = new byte[iDataAmount];
                                Array.Copy(fileStream, iStreamLen, bData, 0, 2);
                                data[k] = BitConverter.ToUInt16(bData, 0);
                                iStreamLen += iDataAmount;
                            }
                            TempTbl.Add<ushort>(iP2, iP3, data);
                        }
                    }

                    List<LabelInfo> listLabelInfo = new List<LabelInfo>();
                    iDataAmount = 4;
                    bData = new byte[iDataAmount];
                    Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                    int iLabelNum = BitConverter.ToInt32(bData, 0);
                    iStreamLen += iDataAmount;
                    for (int i = 0; i < iLabelNum; i++)
                    {
                        // Each label record takes 76 bytes: an 8-byte name, a 4-byte row number in
                        // the file's own row numbering, and a 64-byte comment.
                        LabelInfo linfo = new LabelInfo();
                        iDataAmount = 8;
                        bData = new byte[iDataAmount];
                        Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                        linfo.Name = System.Text.Encoding.UTF8.GetString(bData);
                        iStreamLen += iDataAmount;

                        iDataAmount = 4;
                        bData = new byte[iDataAmount];
                        Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                        linfo.Line = BitConverter.ToInt32(bData, 0);
                        iStreamLen += iDataAmount;

                        iDataAmount = 64;
                        bData = new byte[iDataAmount];
                        Array.Copy(fileStream, iStreamLen, bData, 0, (int)iDataAmount);
                        linfo.Comment = System.Text.Encoding.UTF8.GetString(bData);
                        iStreamLen += iDataAmount;

                        listLabelInfo.Add(linfo);
                    }

                    // The offset moves past a further 1024 bytes after the labels; no field is
                    // read from them.
                    iStreamLen += 1024;
                    #endregion

                    #region Check
                    // The checks depend on the selected tree node. Under Subroutine a P label is
                    // expected, and an interrupt label needs a Yes to continue. Under Interrupt it
                    // is the reverse. Any other node, or a label starting with neither P nor IX,
                    // IC, IT or IR, stops with a file error. With no node selected, SelectedNode
                    // is null and the exception is reported as an import failure.
                    if (treeView1.SelectedNode.Name.CompareTo("Subroutine") == 0)
                    {
                        // A P label needs a number from 0 to 255 after the P. Example: 'P12'
                        // passes and 'P300' stops with a file error.
                        if (strLabel.Substring(0, 1).CompareTo("P") == 0)
                        {
                            int iL;
                            if (Int32.TryParse(strLabel.Substring(1), out iL))
                            {
                                // The file's machine string must equal this one value; any other
                                // machine string shows the machine-type error and stops.
                                if (strSbdMach.CompareTo("NC300A-MI-A") == 0)
                                {
                                    if (iL >= 256 || iL < 0)
                                    {
                                        MessageBox.Show(MainData.rmLang.GetString("FileError"));
                                        return;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(MainData.rmLang.GetString("MTypeError"));
                                    return;
                                }
                            }
                        }
                        else if
                                (
                                        strLabel.Substring(0, 2).CompareTo("IX") == 0 ||
                                        strLabel.Substring(0, 2).CompareTo("IC") == 0 ||
                                        strLabel.Substring(0, 2).CompareTo("IT") == 0 ||
                                        strLabel.Substring(0, 2).CompareTo("IR") == 0
                                )
                        {
                            // Interrupt label ranges are IX 0 to 7, IC 0 to 1, IT only 0, and IR 0
                            // to 23. Example: 'IR23' passes, while 'IR24' and 'IT1' stop with a
                            // file error.
                            int iL = 0;

                            //check interrupt pointer label
                            if (Int32.TryParse(strLabel.Substring(2), out iL))
                            {
                                if (strSbdMach.CompareTo("NC300A-MI-A") == 0)
                                {
                                    if (strLabel.Substring(0, 2).CompareTo("IX") == 0)
                                    {
                                        if (iL >= 8 || iL < 0)
                                        {
                                            MessageBox.Show(MainData.rmLang.GetString("FileError"));
                                            return;
                                        }
                                    }
                                    else if (strLabel.Substring(0, 2).CompareTo("IC") == 0)
                                    {
                                        if (iL >= 2 || iL < 0)
                                        {
                                            MessageBox.Show(MainData.rmLang.GetString("FileError"));
                                            return;
                                        }
                                    }
                                    else if (strLabel.Substring(0, 2).CompareTo("IT") == 0)
                                    {
                                        if (iL != 0)
                                        {
                                            MessageBox.Show(MainData.rmLang.GetString("FileError"));
                                            return;
                                        }
                                    }
                                    else if (strLabel.Substring(0, 2).CompareTo("IR") == 0)
                                    {
                                        if (iL >= 24 || iL < 0)
                                        {
                                            MessageBox.Show(MainData.rmLang.GetString("FileError"));
                                            return;
                                        }
                                    }

                                    // An interrupt-style label imported under the Subroutine node
                                    // goes on only if the user answers Yes.
                                    if (MessageBox.Show(MainData.rmLang.GetString("It is interrupt"), "", MessageBoxButtons.YesNo) == DialogResult.No)
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(MainData.rmLang.GetString("MTypeError"));
                                    return;
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(MainData.rmLang.GetString("FileError"));
                            return;
                        }
                    }

                    //interrupt check
                    else if (treeView1.SelectedNode.Name.CompareTo("Interrupt") == 0)
                    {
                        // The Interrupt branch repeats the same prefix ranges but asks no question
                        // for interrupt labels. It asks instead when the label is a P label.
                        if
                        (
                                strLabel.Substring(0, 2).CompareTo("IX") == 0 ||
                                strLabel.Substring(0, 2).CompareTo("IC") == 0 ||
                                strLabel.Substring(0, 2).CompareTo("IT") == 0 ||
                                strLabel.Substring(0, 2).CompareTo("IR") == 0
                        )
                        {
                            int iL = 0;
                            if (Int32.TryParse(strLabel.Substring(2), out iL))
                            {
                                if (strSbdMach.CompareTo("NC300A-MI-A") == 0)
                                {
                                    if (strLabel.Substring(0, 2).CompareTo("IX") == 0)
                                    {
                                        if (iL >= 8 || iL < 0)
                                        {
                                            MessageBox.Show(MainData.rmLang.GetString("FileError"));
                                            return;
                                        }
                                    }
                                    else if (strLabel.Substring(0, 2).CompareTo("IC") == 0)
                                    {
                                        if (iL >= 2 || iL < 0)
                                        {
                                            MessageBox.Show(MainData.rmLang.GetString("FileError"));
                                            return;
                                        }
                                    }
                                    else if (strLabel.Substring(0, 2).CompareTo("IT") == 0)
                                    {
                                        if (iL != 0)
                                        {
                                            MessageBox.Show(MainData.rmLang.GetString("FileError"));
                                            return;
                                        }
                                    }
                                    else if (strLabel.Substring(0, 2).CompareTo("IR") == 0)
                                    {
                                        if (iL >= 24 || iL < 0)
                                        {
                                            MessageBox.Show(MainData.rmLang.GetString("FileError"));
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(MainData.rmLang.GetString("MTypeError"));
                                    return;
                                }
                            }
                        }
                        else if (strLabel.Substring(0, 1).CompareTo("P") == 0)
                        {
                            int iL = 0;
                            if (Int32.TryParse(strLabel.Substring(1), out iL))
                            {
                                if (strSbdMach.CompareTo("NC300A-MI-A") == 0)
                                {
                                    if (iL >= 256 || iL < 0)
                                    {
                                        MessageBox.Show(MainData.rmLang.GetString("FileError"));
                                        return;
                                    }
                                    if (MessageBox.Show(MainData.rmLang.GetString("It is subroutine"), "", MessageBoxButtons.YesNo) == DialogResult.No)
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(MainData.rmLang.GetString("MTypeError"));
                                    return;
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(MainData.rmLang.GetString("FileError"));
                            return;
                        }
                    }
                    else
                    {
                        // Reached when the selected node is neither Subroutine nor Interrupt.
                        MessageBox.Show(MainData.rmLang.GetString("FileError"));
                        return;
                    }
                    #endregion

                    #region write infomation
                    // The dialog is prefilled with the raw fixed-width strings, and the user may
                    // change the label. Its Label and Comment, and its three overwrite and version
                    // flags, drive all of the writing below.
                    SubroutineDialog SubroutineDialog = new SubroutineDialog(true, this.LDB);
                    SubroutineDialog.Label = strLabel;
                    SubroutineDialog.Version = strSbdVer;
                    SubroutineDialog.Author = strSbdAut;
                    SubroutineDialog.Comment = strComment;
                    SubroutineDialog.Machine = strSbdMach;


                    //open comfirm dialog
                    if (DialogResult.OK == SubroutineDialog.ShowDialog())
                    {
                        //reset subroutine info
                        bool bLabelStCreat = false;
                        // iLineEnd is the ladder's current line end. Where it is 0 it is raised to
                        // 1 before FEND or END is placed, so those lines start at row 1 or later.
                        int iLineEnd = (int)LDB.GetLineEnd(true);

                        //no project and label, creat now
                        if (SubLadManger.iProjLadEndLine == -1)
                        {
                            string strInsData = string.Empty;
                            if (iLineEnd == 0)
                            {
                                iLineEnd += 1;
                            }

                            //if no main have ladder, creat it first
                            if (SubLadManger.iMainLadEndLine == -1)
                            {
                                LDB.mem_x = iLineEnd;
                                LDB.mem_y = 0;

                                // The post-increment places FEND's block at iLineEnd + 1 and then
                                // moves iLineEnd on by one, so END goes one row lower. Example: an
                                // empty ladder gives 0, raised to 1. FEND is placed with mem_x 1
                                // and block row 2, iLineEnd becomes 2, and END is placed with
                                // mem_x 2 and block row 3.
                                LDB.SetBlockRange(iLineEnd++ + 1, 0, 1);
                                strInsData = "FEND";
                                if (false == LDB.InstructionCommandInput(strInsData))
                                {
                                    MessageBox.Show(MainData.rmLang.GetString("ImportFail"));
                                    return;
                                }
                                // The manager's end lines are taken from mem_x after input, the
                                // row where the instruction actually landed.
                                SubLadManger.iMainLadEndLine = LDB.mem_x;
                            }
                            LDB.mem_x = iLineEnd;
                            LDB.mem_y = 0;

                            LDB.SetBlockRange(iLineEnd + 1, 0, 1);
                            strInsData = "END";
                            if (false == LDB.InstructionCommandInput(strInsData))
                            {
                                MessageBox.Show(MainData.rmLang.GetString("ImportFail"));
                                return;
                            }
                            SubLadManger.iProjLadEndLine = LDB.mem_x;
                            bLabelStCreat = true;
                        }

                        //no main, creat it now
                        if (SubLadManger.iMainLadEndLine == -1)
                        {
                            // This block runs only while no FEND line is recorded, which after the
                            // block above means an END line existed before the import. The line
                            // end is read again here.
                            iLineEnd = (int)LDB.GetLineEnd(true);
                            //if project exist, insert to project front
                            if (SubLadManger.iProjLadEndLine != -1)
                            {
                                if (iLineEnd == 0)
                                {
                                    iLineEnd += 1;
                                }

                                LDB.mem_x = SubLadManger.iProjLadEndLine;
                                LDB.mem_y = 0;
                                // A blank line is inserted at the recorded END row, and FEND is
                                // then entered with mem_x on that row.
                                LDB.LadderEdit.LadderInserLineAction(LDB.mem_x, 1);

                                LDB.SetBlockRange(iLineEnd + 1, 0, 1);
                                string strInsData = "FEND";
                                if (false == LDB.InstructionCommandInput(strInsData))
                                {
                                    MessageBox.Show(MainData.rmLang.GetString("ImportFail"));
                                    return;
                                }
                                SubLadManger.iMainLadEndLine = LDB.mem_x;
                            }
                            else//have nothing insert to front
                            {
                                if (iLineEnd == 0)
                                {
                                    iLineEnd += 1;
                                }

                                LDB.mem_x = iLineEnd;
                                LDB.mem_y = 0;
                                LDB.SetBlockRange(iLineEnd + 1, 0, 1);
                                string strInsData = "FEND";

                                if (false == LDB.InstructionCommandInput(strInsData))
                                {
                                    MessageBox.Show(MainData.rmLang.GetString("ImportFail"));
                                    return;
                                }

                                SubLadManger.iMainLadEndLine = LDB.mem_x;
                            }

                            bLabelStCreat = true;
                        }
                        // LadLineEnd keeps the line end used above; the row-comment table is
                        // resized from it further down.
                        LDB.LadLineEnd = (uint)(iLineEnd);

                        // The project tree is rebuilt here only when FEND or END had to be
                        // created.
                        if (bLabelStCreat == true)
                        {
                            ProjTreeUpdate();
                        }

                        //Write
                        {
                            int iInsRow;
                            int iInsPos;
                            Point CrtScrn;
                            Point OriScrn;
                            LadderCopyObject Obj;
                            MemoryStream ms;

                            //RowNumber

                            int iiii = iTblAmount / 50;
                            int jjjj;
                            // Rows to open are iTblAmount divided by 50, rounded up. Example: 120
                            // gives 2 with remainder 20, so 3 rows; 100 gives exactly 2; 0 gives
                            // none.
                            if (iTblAmount % 50 == 0)
                            {
                                jjjj = 0;
                            }
                            else
                            {
                                jjjj = 1;
                            }
                            iInsRow = iiii + jjjj;

                            // The blank rows are opened at the row recorded for END, and that same
                            // row is where the block is pasted.
                            iInsPos = SubLadManger.iProjLadEndLine;
                            LDB.LadderEdit.LadderInserLineAction(iInsPos, iInsRow);

                            //Copy
                            CrtScrn = new Point(iSbdLen, 0);
                            // The copy object carries the file's two stored positions as points,
                            // the raw block length, the parsed tables and the raw bytes; the paste
                            // below takes its content from this object.
                            OriScrn = new Point(iSbdPos, 50);

                            Obj = new LadderCopyObject(CrtScrn, OriScrn, iTblAmount);
                            for (int i = 0; i < TempTbl.Count; i++)
                            {
                                Obj.listTblData.Add(TempTbl[i]);
                            }
                            // copyData must hold at least iTblAmount bytes for this copy;
                            // otherwise Array.Copy throws and the catch reports an import failure.
                            Array.Copy(temp, 0, Obj.copyData, 0, iTblAmount);

                            // The object's ToString result is used as the clipboard format name.
                            // Previous clipboard content is cleared before the new data is set.
                            string s = Obj.ToString();
                            Clipboard.Clear();

                            ms = new MemoryStream();
                            // BinaryFormatter requires LadderCopyObject and the table entries it
                            // holds to be serializable; a serialization error throws into the
                            // catch.
                            BinaryFormatter bf = new BinaryFormatter();
                            bf.Serialize(ms, Obj);
                            // The clipboard hands out copies of the stream as it is; the paste
                            // reads them from the start.
                            ms.Position = 0;

                            Clipboard.SetData(s, ms);

                            // The cursor and the block are both set on the first opened row before
                            // the paste, which reads and updates mem_x and mem_y by reference.
                            LDB.mem_x = iInsPos;
                            LDB.mem_y = 0;
                            LDB.SetBlockRange(iInsPos, 0, 1);
                            LDB.SetBlockRange(iInsPos, 0, 3);
                            LDB.bBlocking = false;
                            LDB.LadderEdit.LadderPasteAction(ref LDB.mem_x, ref LDB.mem_y);

                            //Insert Label
                            LDB.mem_x = (iInsPos + 1);
                            // The label from the dialog, not the one read from the file, is
                            // entered at column -5 on the row after iInsPos.
                            LDB.mem_y = -5;
                            strLabel = SubroutineDialog.Label;
                            if (false == LDB.InstructionCommandInput(strLabel))
                            {
                                MessageBox.Show(MainData.rmLang.GetString("ImportFail"));
                                return;
                            }

                            for (int i = 0; i < listLabelInfo.Count; i++)
                            {
                                LDB.mem_x = (iInsPos) + listLabelInfo[i].Line - iSbdLen;
                                LDB.mem_y = -5;
                                if (false == LDB.InstructionCommandInput(listLabelInfo[i].Name))
                                {
                                    MessageBox.Show(MainData.rmLang.GetString("ImportFail"));
                                    return;
                                }
                            }

                            // Device comments and symbols from the file replace the current ones
                            // only when the dialog's device-comment option is set.
                            if (SubroutineDialog.OverWriteDevComm)
                            {
                                for (int i = 0; i < listRelayData.Count; i++)
                                {
                                    Relay dData = listRelayData[i];
                                    // Each field ends at its first '\0', or fills its whole width.
                                    LDB.Comment.SetDeviceComment(dData.Name, dData.Comment.Split('\0')[0]);
                                    LDB.Comment.SetUserDefineName(dData.Name, dData.Symbol.Split('\0')[0]);
                                }
                            }
                            if (SubroutineDialog.OverWriteLineComm)
                            {
                                // The row-comment table is resized to LadLineEnd + 1 rows before
                                // writing. The file's comments then go into column 1 of
                                // consecutive rows starting at iInsPos, and a row index past the
                                // table throws into the catch.
                                LDB.Comment.ReviseRowCmtDataSet((int)LDB.LadLineEnd + 1);
                                DataTable RowCmtTable = LDB.Comment.dsRowCmt.Tables["RowComment"];
                                for (int i = 0; i < listRowComment.Count; i++)
                                {
                                    RowCmtTable.Rows[iInsPos + i][1] = listRowComment[i].Split('\0')[0];
                                }
                                // AcceptChanges commits the edited rows, so the table is left with
                                // no pending changes.
                                RowCmtTable.AcceptChanges();
                            }

                            //Delete t version info and the blank line
                            // The labels and row comments above are placed by the rows of the file,
                            // whose first row is the version row; deleting it moves them up.
                            if (SubroutineDialog.WriteVersionAuthor == false)
                            {
                                // The row deleted is the one at iInsPos, the first row of the
                                // pasted block.
                                LDB.mem_x = iInsPos;
                                LDB.mem_y = 0;
                                LDB.LadderEdit.LadderDeleteLineAction(ref LDB.mem_x, ref LDB.mem_y);
                            }
                        }

                        // These comments are written whatever the overwrite options are. The
                        // dialog's label gets the dialog's comment, and each file label gets its
                        // stored comment cut at the first '\0'.
                        LDB.Comment.SetDeviceComment(strLabel, SubroutineDialog.Comment);
                        for (int i = 0; i < listLabelInfo.Count; i++)
                        {
                            LabelInfo LInfo = listLabelInfo[i];
                            LDB.Comment.SetDeviceComment(LInfo.Name, LInfo.Comment.Split('\0')[0]);
                        }

                        // After writing, the ladder view is laid out and repainted, control state
                        // is updated and the tree is rebuilt so the new block shows.
                        scrollPos = LdForm.AutoScrollPosition;
                        LdForm.PerformLayout();
                        LdForm.Invalidate();
                        Control.UpdateState();
                        this.ProjTreeUpdate();
                    }
                    //close comfirm dialog
                    if (false == SubroutineDialog.IsDisposed)
                    {
                        // The dialog is disposed whether it closed with OK or not, and a
                        // collection is then forced.
                        SubroutineDialog.Dispose();
                        GC.Collect();
                    }
                    #endregion
                }
                catch
                {
                    // Any exception from reading, checking or writing ends here with the
                    // import-failure message; nothing done before it is rolled back.
                    MessageBox.Show(MainData.rmLang.GetString("ImportFail"));
                }
            }
        }

        /// <summary>
        /// Adds a device name to dicExtendInfo with its current comment and symbol, but only when
        /// the name's first character is X, Y, M, A, T, C, D, V or Z. A name already present is
        /// left alone, so its entry keeps the comment and symbol from its first addition. An empty
        /// name makes Substring throw.
        /// </summary>
        private void addExtendInfoIntoDic(string strRelayName)
        {
            string strDeviceName = strRelayName.Substring(0, 1);
            if (strDeviceName.CompareTo("X") == 0 || strDeviceName.CompareTo("Y") == 0 ||
                strDeviceName.CompareTo("M") == 0 || strDeviceName.CompareTo("A") == 0 ||
                strDeviceName.CompareTo("T") == 0 || strDeviceName.CompareTo("C") == 0 ||
                strDeviceName.CompareTo("D") == 0 || strDeviceName.CompareTo("V") == 0 || strDeviceName.CompareTo("Z") == 0)
            {
                if (!dicExtendInfo.ContainsKey(strRelayName))
                {
                    Relay relayData = new Relay();
                    relayData.Name = strRelayName;
                    relayData.Comment = LDB.Comment.GetDeviceComment(strRelayName);
                    relayData.Symbol = LDB.Comment.GetUserDefineName(strRelayName);
                    dicExtendInfo.Add(strRelayName, relayData);
                }
            }
        }

        private void tsmiInfo_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Deletes the ladder lines of the subroutine or interrupt whose label matches the selected
        /// node's text. The parent node's name picks which manager's lists to search. The first
        /// match among its first iSubroutineNum entries gives start and end lines, and the block
        /// from start line, column 0, to end line, column 45, is marked and deleted. A selected
        /// node with no parent throws; any other parent only refreshes the views.
        /// </summary>
        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            //Remove subroutine 
            if (treeView1.SelectedNode.Parent.Name.CompareTo("Subroutine") == 0)
            {
                for (int i = 0; i < SubLadManger.iSubroutineNum; i++)
                {
                    if (treeView1.SelectedNode.Text.CompareTo(SubLadManger.listSubLadLabelName[i]) == 0)
                    {
                        int iStartLine = SubLadManger.listSubLadStartLine[i];
                        int iEndLine = SubLadManger.listSubLadEndLine[i];

                        // The subroutine case puts the cursor at column 45 before deleting, while
                        // the interrupt case below uses column 0.
                        LDB.mem_x = iStartLine;
                        LDB.mem_y = 45;
                        LDB.SetBlockRange(iStartLine, 0, 1);
                        LDB.SetBlockRange(iEndLine, 45, 2);
                        LDB.SetBlockRange(iEndLine, 45, 3);
                        LDB.LadderEdit.LadderDeleteLineAction(ref LDB.mem_x, ref LDB.mem_y);
                        break;
                    }
                }
            }
            else if (treeView1.SelectedNode.Parent.Name.CompareTo("Interrupt") == 0)
            {
                for (int i = 0; i < InterruptLadManger.iSubroutineNum; i++)
                {
                    if (treeView1.SelectedNode.Text.CompareTo(InterruptLadManger.listSubLadLabelName[i]) == 0)
                    {
                        int iStartLine = InterruptLadManger.listSubLadStartLine[i];
                        int iEndLine = InterruptLadManger.listSubLadEndLine[i];

                        LDB.mem_x = iStartLine;
                        LDB.mem_y = 0;
                        LDB.SetBlockRange(iStartLine, 0, 1);
                        LDB.SetBlockRange(iEndLine, 45, 2);
                        LDB.SetBlockRange(iEndLine, 45, 3);
                        LDB.LadderEdit.LadderDeleteLineAction(ref LDB.mem_x, ref LDB.mem_y);
                        break;
                    }
                }
            }
            // The refresh runs even when no label matched, so the tree and ladder view are always
            // redrawn.
            Control.UpdateState();
            this.ProjTreeUpdate();

            LdForm.PerformLayout();
            LdForm.Invalidate();
        }

        /// <summary>
        /// Hides the output message panel.
        /// </summary>
        private void tsbtnCloseCompilePanel_Click(object sender, EventArgs e)
        {
            pal_OutputMsg.Visible = false;
        }

        /// <summary>
        /// Compares two project files chosen by the user and can reopen one of them. Cancelling
        /// either file dialog returns at once. If the compare form reports that a ladder should be
        /// opened, file 1 is loaded when its index is 1 and file 2 for any other index. A
        /// successful read marks the project saved, sets the file name, resets the project and
        /// builds the tree.
        /// </summary>
        private void MmCompare_Click(object sender, EventArgs e)
        {
            // The close menu item is clicked first, so the current project is closed even if the
            // comparison is cancelled later.
            MmClose.PerformClick();

            OpenFileDialog open1 = new OpenFileDialog();

            open1.Multiselect = false;
            open1.Filter = "MLC Files(*.gmc)|*.gmc";

            if (open1.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            OpenFileDialog open2 = new OpenFileDialog();
            open2.Multiselect = false;
            open2.Filter = "MLC Files(*.gmc)|*.gmc";

            if (open2.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            CompareForm CompareForm = new CompareForm(open1.FileName, open2.FileName);
            CompareForm.ShowDialog(this);

            if (CompareForm.bLadderOpen)
            {
                // The tree is updated and the tab control shown after this even when the chosen
                // file fails to read.
                CloseProject();
                //File1
                if (CompareForm.iLadderOpenIdx == 1)
                {
                    if (MLCFileRead(open1.FileName))
                    {
                        MainData.isSaveProject = true;
                        SetFileName(open1.FileName);
                        ResettingPorject();
                        ProjTreeInit(open1.FileName);
                    }
                }
                else
                {
                    if (MLCFileRead(open2.FileName))
                    {
                        MainData.isSaveProject = true;
                        SetFileName(open2.FileName);
                        ResettingPorject();
                        ProjTreeInit(open2.FileName);
                    }
                }
                ProjTreeUpdate();
                this.tabControl1.Visible = true;
            }
            // The file dialogs and the compare form are disposed, and a collection forced, only on
            // this path; the early returns skip it.
            open1.Dispose();
            open2.Dispose();
            CompareForm.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Returns the first MdiClient among the form's direct child controls, or null when there
        /// is none; nested controls are not searched.
        /// </summary>
        public System.Windows.Forms.MdiClient GetMdiClientWindow()
        {
            foreach (System.Windows.Forms.Control ctl in this.Controls)
            {
                if (ctl is System.Windows.Forms.MdiClient)
                {
                    return ctl as System.Windows.Forms.MdiClient;
                }
            }
            return null;
        }

        /// <summary>
        /// Disposes the designer components only when called with disposing true and components is
        /// not null, then always passes the call on to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
