/*
 * Runs the main MDI window of a ladder-program editor: status-strip texts, new/open/save/close
 * handlers, menu commands passed on to the ladder child window, and the project tree. The ways of
 * opening a project (New dialog, Open menu, recent-file menu item, command-line path and
 * StartOpenNewFile) all end by calling ResettingPorject, ProjTreeInit and then ProjTreeUpdate
 * before they show the tab control. ProjTreeUpdate fills the tree's Subroutine and Interrupt
 * branches by scanning the ladder memory. Handlers share state through MainData (change flag,
 * language resources, encoding, settings) and through the LDB, INST and LdForm fields, and many of
 * them finish with UpdateState.
 */
using System;
using System.IO;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

using CNCNetData;
using CNCNetData.MLCData;
using CNCNetComm.MLC;



namespace MLCEditor
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region  自定义函数  MainStatusStrip
        /// <summary>
        /// Sets the monitor status label from a mode keyword. Only the exact strings "RUN" and
        /// "STOP" match, because the comparison is case-sensitive. Any other value, including an
        /// empty string, blanks the label.
        /// </summary>
        public void MainStatusStrip_MonitorItem_SetAction(string str)
        {
            if (String.Compare(str, "RUN") == 0)
            {
                this.tslMonitorItem.BackColor = System.Drawing.Color.LimeGreen;
                this.tslMonitorItem.ForeColor = System.Drawing.Color.White;
                // The shown text is looked up in the language resources under the keyword itself,
                // so "RUN" must exist as a resource key.
                this.tslMonitorItem.Text = MainData.rmLang.GetString("RUN");
            }
            else if (String.Compare(str, "STOP") == 0)
            {
                tslMonitorItem.BackColor = Color.Red;
                tslMonitorItem.ForeColor = Color.White;
                tslMonitorItem.Text = MainData.rmLang.GetString("STOP");
            }
            else
            {
                tslMonitorItem.BackColor = SystemColors.Control;
                // The foreground is set to the same colour as the background and the text is
                // cleared, so the label shows as an empty strip in this state.
                tslMonitorItem.ForeColor = SystemColors.Control;
                tslMonitorItem.Text = "";
            }
        }

        public void MainStatusStrip_SizeItem_SetAction(string str)
        {
            this.tslSizeItem.Text = str;
        }

        public void MainStatusStrip_MachineItem_SetAction(string str)
        {
            this.tslMachineItem.Text = str;
        }

        /// <summary>
        /// Builds the "used/total Steps" text from byte counts. Both values are halved, so each
        /// step counts as two bytes. For example, size 1000 with a machine memory entry of 16000
        /// gives "500/8000 Steps".
        /// </summary>
        public void MainStatusStrip_SizeItem_Update(uint size)
        {
            string str;

            // MainData.MemorySizeIndex must be a valid index into SysDef.MachineMemSize, or this
            // line throws.
            str = System.Convert.ToString(size / 2) + "/" + System.Convert.ToString(SysDef.MachineMemSize[MainData.MemorySizeIndex] / 2) + " " + MainData.rmLang.GetString("Steps");
            MainStatusStrip_SizeItem_SetAction(str);
        }

        /// <summary>
        /// The argument only decides whether a name is shown at all: a negative value clears the
        /// label. The name itself is read from MainData.MachineType.
        /// </summary>
        public void MainStatusStrip_MachineItem_Update(int MachineType)
        {
            string str;

            if (MachineType >= 0)
                str = SysDef.MachineTypeString[MainData.MachineType];
            else
                str = "";

            MainStatusStrip_MachineItem_SetAction(str);
        }
        #endregion
        #region 自定义函数
        /// <summary>
        /// Looks up an open MDI child by its Name property with a case-sensitive comparison. It
        /// returns the first match, or null if there is none. Callers use it to keep a single
        /// instance of a child window.
        /// </summary>
        private System.Windows.Forms.Form isMdiChildrenContains(string FormName)
        {
            foreach (System.Windows.Forms.Form mdichild in this.MdiChildren)
            {
                if (String.Compare(mdichild.Name, FormName) == 0)
                {
                    return mdichild;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends one line to the output list and makes the output area visible. The list is never
        /// cleared here, so messages build up until a caller clears lb_OutputMsg.Items, as
        /// BnLadToCode_Click does before compiling.
        /// </summary>
        public void MessageDumpToOutputWindow(string msg)
        {
            this.splitter_OutputWin.Visible = true;
            this.lb_OutputMsg.Visible = true;
            this.pal_OutputMsg.Visible = true;
            this.lb_OutputMsg.Items.Add(msg);
        }


        /// <summary>
        /// Runs when the user confirms a file in the open dialog. The current project is closed
        /// before the read starts.
        /// </summary>
        private void OpenDlg_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            CloseProject();
            // Setting e.Cancel keeps the dialog open when the read fails, so the user can pick
            // another file.
            if (MLCFileRead(OpenDlg.FileName) == false)
                e.Cancel = true;
        }

  

        /// <summary>
        /// Creates a new project. The user first gets a save prompt if there are unsaved changes,
        /// then a confirmation if a project is loaded, and only then sees the new-project dialog.
        /// Cancel at either prompt, or a failed save, leaves everything as it was.
        /// </summary>
        private void MmNew_Click(object sender, System.EventArgs e)
        {
            StringBuilder           str = new StringBuilder();
            DialogResult            result;

            if (MainData.DataChangeFg == true)
            {
                str.Append(MainData.rmLang.GetString("want to save") + " " + MainData.GmcName + " ?");
                result = MessageBox.Show(str.ToString(), MainData.rmLang.GetString("Confirm"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // A failed save stops the whole command, so unsaved data is not thrown away.
                    if (SaveFile() == false)
                        return;
                }
                else if (result == DialogResult.Cancel)
                    return;
            }

            // A project counts as loaded when either LDB or INST is non-null. In that case the
            // project is closed only after the user confirms with OK.
            if ((this.LDB != null) || (this.INST != null))
            {
                result = MessageBox.Show(MainData.rmLang.GetString("create new project"), MainData.rmLang.GetString("Confirm"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK)
                {
                    this.CloseProject();
                }
                else
                {
                    return;
                }
            }

            // The new-project dialog gets a file name suggestion built from the last open-dialog
            // file name.
            NewProjectDialog projDlg = new NewProjectDialog(DefineNewFileName(OpenDlg.FileName));

            if (projDlg.ShowDialog() == DialogResult.OK)
            {
           
                // The extension is set and the project is opened before the tree is built.
                // ProjTreeUpdate reads LDB, so the project data must exist by that point.
                this.SetFileExtension();

                this.OpenProject();
                this.ResettingPorject();
                // The root label shows the name typed in the dialog's FileName_Txt box.
                this.ProjTreeInit(projDlg.FileName_Txt.Text.ToString());
                this.ProjTreeUpdate();
                this.tabControl1.Visible = true;
            }
        }

        /// <summary>
        /// Opens a project file. On unsaved changes it asks to save: Yes saves and stops if the
        /// save fails, Cancel stops, and No goes on without saving.
        /// </summary>
        private void MmOpen_Click(object sender, System.EventArgs e)
        {
            DialogResult   res;

            if (MainData.DataChangeFg)
            {
                if ((res = MessageBox.Show(MainData.rmLang.GetString("want to save") + " " + OpenDlg.FileName+"?" , MainData.rmLang.GetString("Confirm"), MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question)) == DialogResult.Yes)
                {
                    if(SaveFile() == false)
                        return;
                }
                else if (res == DialogResult.Cancel)
                    return;
            }

            // On success the path taken from OpenDlg.FileName becomes the project's file name, and
            // the tree is rebuilt from the loaded data.
            if (this.ReadFile())
            {
                this.SetFileName(OpenDlg.FileName);
                this.ResettingPorject();
                this.ProjTreeInit(OpenDlg.FileName);
                this.ProjTreeUpdate();
                this.tabControl1.Visible = true;
            }
        }

        /// <summary>
        /// Rebuilds the fixed project tree: one root node with six children. ProjTreeUpdate and
        /// other code look these children up by Name ("Subroutine", "Interrupt" and so on), so
        /// those names must stay as they are. Any exception is caught and ignored, leaving whatever
        /// nodes were already added.
        /// </summary>
        public void ProjTreeInit(string strProjPath)
        {
            try
            {
                // Clearing first means calling this again replaces the tree instead of adding a
                // second root.
                this.treeView1.Nodes.Clear();

                TreeNode projectTree = new TreeNode();//level  1

                projectTree.ImageIndex = 3;
                projectTree.SelectedImageIndex = 3;
                projectTree.Name = "Project";
                // The root text is the localized "Project" word followed by the path in square
                // brackets.
                projectTree.Text = MainData.rmLang.GetString("Project") + "[" + strProjPath + "]";
                this.treeView1.Nodes.Add(projectTree);


                projectTree = new TreeNode();
                projectTree.ImageIndex = 7;
                projectTree.SelectedImageIndex = 7;
                projectTree.Name = "Title";
                projectTree.Text = MainData.rmLang.GetString("Program Title");
                // Children are added under Nodes[0], the root just added, so the root must be
                // added first.
                this.treeView1.Nodes[0].Nodes.Add(projectTree);

                projectTree = new TreeNode();
                projectTree.ImageIndex = 2;
                projectTree.SelectedImageIndex = 2;
                projectTree.Name = "Ladder";
                projectTree.Text = MainData.rmLang.GetString("Ladder");
                this.treeView1.Nodes[0].Nodes.Add(projectTree);

                projectTree = new TreeNode();
                projectTree.ImageIndex = 2;
                projectTree.SelectedImageIndex = 2;
                projectTree.Name = "Subroutine";
                // Import, Export, Delete and Info of subroutines and interrupts.
                projectTree.ContextMenuStrip = cmsSubLad;
                projectTree.Text = MainData.rmLang.GetString("Subroutine");
                this.treeView1.Nodes[0].Nodes.Add(projectTree);

                projectTree = new TreeNode();
                projectTree.ImageIndex = 5;
                projectTree.SelectedImageIndex = 5;
                projectTree.Name = "Interrupt";
                // The Interrupt node shares the subroutine context menu.
                projectTree.ContextMenuStrip = cmsSubLad;
                projectTree.Text = MainData.rmLang.GetString("Interrupt");
                this.treeView1.Nodes[0].Nodes.Add(projectTree);

                projectTree = new TreeNode();
                projectTree.ImageIndex = 4;
                projectTree.SelectedImageIndex = 4;
                projectTree.Name = "Comment";
                projectTree.Text = MainData.rmLang.GetString("Device Comment");
                this.treeView1.Nodes[0].Nodes.Add(projectTree);



                projectTree = new TreeNode();
                projectTree.ImageIndex = 6;
                projectTree.SelectedImageIndex = 6;
                projectTree.Name = "RowComment";
                projectTree.Text = MainData.rmLang.GetString("Row Comment");
                this.treeView1.Nodes[0].Nodes.Add(projectTree);


                // Only the root is expanded. Its children stay collapsed.
                this.treeView1.Nodes[0].Expand();

            }
            catch
            {

            }



        }

        /// <summary>
        /// Scans the ladder memory twice: once for subroutines and once for interrupt routines.
        /// From each scan it rebuilds the two managers' lists and the tree branches under
        /// "Subroutine" and "Interrupt". ProjTreeInit must have run first. Any exception is caught
        /// and ignored, which can leave the lists or the tree partly filled.
        /// </summary>
        public void ProjTreeUpdate()
        {
            try
            {
                // Both managers are reset so that repeated calls do not duplicate entries.
                SubLadManger.Clear();
                InterruptLadManger.Clear();
                // Each row of LdMem is 50 bytes, read as ten 5-byte slots. A slot whose byte 1 has
                // 0x40 in its upper four bits is resolved to a command name. The command code
                // comes from bytes 3 and 4 of that slot and the following slot.
                byte[] buf = new byte[5];
                int typePos = 1;
                byte instType = 0x40;

                int DBIndex;
                string DBname;

                byte[] offset = new byte[2];
                byte[] Code = new byte[2];
                int codePos = 3;
                int i;
                int j;

                // The loop bound is inclusive, so the row numbered "rows" is also scanned.
                int rows = (int)LDB.GetLineEnd(true);//获取梯形图的行数

                //初始化变量
                Boolean bFEND = false; //标记主程序结束行
                Boolean bInSub = false;//标记正在解析子程序
                for (i = 0; i <= rows; i++)//遍历每一行
                {
                    // Subroutines are only searched for after the row holding FEND. Between
                    // routines, each row is checked for a label.
                    if (bFEND && !bInSub)
                    {
                        String labelName1 = LDB.CallLabeLineMatch(i);
                        // A label whose first character is "P" starts a subroutine. Label, comment
                        // and start row are added to the lists together, so they share an index.
                        if ((labelName1 != "") && (labelName1.Substring(0, 1).CompareTo("P") == 0))//是child ladder
                        {
                            SubLadManger.listSubLadLabelName.Add(labelName1);
                            SubLadManger.listSubLadLabelComment.Add(LDB.Comment.GetDeviceComment(labelName1));

                            //判断上一行的首个指令是不是NOP
                            if ((LDB.LdData.LdMem[((i - 1) * 50) + 0] & 0xF0) == 0x10)
                            {
                                //是nop指令，检查是否是版本信息行
                                byte[] tempBuf;
                                tempBuf = new byte[50];
                                // The 49 bytes after the first byte of the previous row are
                                // decoded with MainData.MLCEncoding. The two markers are searched
                                // for anywhere in that text.
                                Array.Copy(LDB.LdData.LdMem, ((i - 1) * 50) + 1, tempBuf, 0, (50 - 1));
                                String temp = MainData.MLCEncoding.GetString(tempBuf);
                                if (((temp.IndexOf("#Version:") != -1)) && ((temp.IndexOf("#Author:") != -1)))
                                {
                                    SubLadManger.listSubLadStartLine.Add(i - 1);
                                }
                                else
                                {
                                    SubLadManger.listSubLadStartLine.Add(i);
                                }
                            }
                            else
                            {
                                SubLadManger.listSubLadStartLine.Add(i);
                            }
                            bInSub = true;
                        }
                    }

                    // While inside a subroutine, the rows are scanned only for SRET, which closes
                    // the routine.
                    if (bFEND && bInSub)
                    {
                        for (j = 0; j < 50; j += 5)//遍历一行
                        {
                            Array.Copy(LDB.LdData.LdMem, (i * 50) + j, buf, 0, 5);//复制5字节
                            // The check uses only the upper four bits of byte 1, so any low-bit
                            // value with 0x40 on top counts.
                            if (((byte)(buf[typePos] & 0xF0)) == instType)
                            {
                                Array.Copy(LDB.LdData.LdMem, (i * 50) + j + codePos, offset, 0, 2);
                                // The code is read from the next 5-byte slot. For the last slot in
                                // a row (j = 45), this read reaches into the following row.
                                Array.Copy(LDB.LdData.LdMem, (i * 50) + j + 5 + codePos, Code, 0, 2);

                                DBIndex = LDB.CmdInfo.IndexCatchFromCode(BitConverter.ToUInt16(offset, 0), BitConverter.ToUInt16(Code, 0));

                                DBname = LDB.CmdInfo.CommandName[DBIndex];
                                if (DBname.CompareTo("SRET") == 0)
                                {
                                    bInSub = false;
                                    SubLadManger.listSubLadEndLine.Add(i);
                                    // Copies the routine's rows as a byte block. For example,
                                    // start row 119 and SRET on row 130 give nCount = (130 - 119 +
                                    // 1) * 50 = 600 bytes, starting at offset 5950.
                                    int nStart = SubLadManger.listSubLadStartLine[SubLadManger.listSubLadStartLine.Count - 1] * 50;
                                    int nCount = (SubLadManger.listSubLadEndLine[SubLadManger.listSubLadEndLine.Count - 1] - SubLadManger.listSubLadStartLine[SubLadManger.listSubLadStartLine.Count - 1] + 1) * 50;
                                    byte[] b = new byte[nCount];
                                    Array.Copy(LDB.LdData.LdMem, nStart, b, 0, nCount);
                                    SubLadManger.listSubroutineLdmem.Add(b);
                                    SubLadManger.iSubroutineNum++;
                                    // Only the first SRET in a row is used. Scanning continues on
                                    // the next row, looking for another label.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Outside a routine, the scan looks for FEND (end of the main program) and
                        // END (end of the whole project). Only the first match in a row counts.
                        for (j = 0; j < 50; j += 5)//遍历一行
                        {
                            Array.Copy(LDB.LdData.LdMem, (i * 50) + j, buf, 0, 5);//复制5字节
                            if (((byte)(buf[typePos] & 0xF0)) == instType)
                            {
                                Array.Copy(LDB.LdData.LdMem, (i * 50) + j + codePos, offset, 0, 2);
                                Array.Copy(LDB.LdData.LdMem, (i * 50) + j + 5 + codePos, Code, 0, 2);

                                DBIndex = LDB.CmdInfo.IndexCatchFromCode(BitConverter.ToUInt16(offset, 0), BitConverter.ToUInt16(Code, 0));

                                DBname = LDB.CmdInfo.CommandName[DBIndex];
                                if (DBname.CompareTo("FEND") == 0)
                                {
                                    //找到主程序的结束行 FEND
                                    bFEND = true;
                                    //保存这时候的行数
                                    SubLadManger.iMainLadEndLine = i;
                                    // The break stops the slot scan, so the label check for
                                    // routines starts on the row after FEND.
                                    break;
                                }
                                else if (DBname.CompareTo("END") == 0)
                                {
                                    SubLadManger.iProjLadEndLine = i;
                                    break;
                                }
                            }
                        }
                    }
                }


                // One tree node is added for each routine that found its SRET. A label with no
                // SRET before the scan ends gets no node. Such a label can only be the last one,
                // so the name, comment and end lists still line up by index.
                this.treeView1.Nodes[0].Nodes["Subroutine"].Nodes.Clear();//清空“子程序”下面的节点（也就是子程序名称等信息）
                for (DBIndex = 0; DBIndex < SubLadManger.listSubLadEndLine.Count; DBIndex++)
                {
                    TreeNode projectTree = new TreeNode();
                    projectTree.ImageIndex = 2;
                    projectTree.SelectedImageIndex = 2;
                    projectTree.Name = SubLadManger.listSubLadLabelName[DBIndex];
                    // Name and Text are both the label. The label's comment appears as a tooltip.
                    projectTree.Text = SubLadManger.listSubLadLabelName[DBIndex];//把标签名称本身设为子程序序号，方便以后文本搜索。
                    projectTree.ToolTipText = SubLadManger.listSubLadLabelComment[DBIndex];
                    projectTree.ContextMenuStrip = cmsSubLad;
                    this.treeView1.Nodes[0].Nodes["Subroutine"].Nodes.Add(projectTree);
                }



                // The second scan works like the first, but for interrupt routines. These are
                // labels starting with "I" and ending at IRET, stored in InterruptLadManger.
                rows = (int)LDB.GetLineEnd(true);//获取梯形图的行数


                //初始化变量
                bFEND = false; //标记主程序结束行
                bInSub = false;//标记正在解析中断程序
                for (i = 0; i <= rows; i++)//遍历每一行
                {
                    if (bFEND && !bInSub)
                    {
                        String labelName1 = LDB.CallLabeLineMatch(i);
                        // After FEND, rows whose label is not an "I" label are skipped completely.
                        // This scan therefore never looks for END.
                        if ((labelName1 == "") || (labelName1.Substring(0, 1).CompareTo("I") != 0))//不是interrupt ladder
                            continue;

                        InterruptLadManger.listSubLadLabelName.Add(labelName1);
                        InterruptLadManger.listSubLadLabelComment.Add(LDB.Comment.GetDeviceComment(labelName1));

                        //判断上一行的首个指令是不是NOP
                        if ((LDB.LdData.LdMem[((i - 1) * 50) + 0] & 0xF0) == 0x10)
                        {
                            //是nop指令，检查是否是版本信息行
                            byte[] tempBuf;
                            tempBuf = new byte[50];
                            Array.Copy(LDB.LdData.LdMem, ((i - 1) * 50) + 1, tempBuf, 0, (50 - 1));
                            String temp = MainData.MLCEncoding.GetString(tempBuf);
                            if (((temp.IndexOf("#Version:") != -1)) && ((temp.IndexOf("#Author:") != -1)))
                            {
                                InterruptLadManger.listSubLadStartLine.Add(i - 1);
                            }
                            else
                            {
                                InterruptLadManger.listSubLadStartLine.Add(i);
                            }
                        }
                        else
                        {
                            InterruptLadManger.listSubLadStartLine.Add(i);
                        }
                        bInSub = true;
                    }

                    if (bFEND && bInSub)
                    {
                        for (j = 0; j < 50; j += 5)//遍历一行
                        {
                            Array.Copy(LDB.LdData.LdMem, (i * 50) + j, buf, 0, 5);//复制5字节
                            if (((byte)(buf[typePos] & 0xF0)) == instType)
                            {
                                Array.Copy(LDB.LdData.LdMem, (i * 50) + j + codePos, offset, 0, 2);
                                Array.Copy(LDB.LdData.LdMem, (i * 50) + j + 5 + codePos, Code, 0, 2);

                                DBIndex = LDB.CmdInfo.IndexCatchFromCode(BitConverter.ToUInt16(offset, 0), BitConverter.ToUInt16(Code, 0));

                                DBname = LDB.CmdInfo.CommandName[DBIndex];
                                // IRET closes the current interrupt routine. Its rows, from the
                                // start row to the IRET row inclusive, are copied as in the
                                // subroutine scan.
                                if (DBname.CompareTo("IRET") == 0)
                                {
                                    bInSub = false;
                                    InterruptLadManger.listSubLadEndLine.Add(i);
                                    int nStart = InterruptLadManger.listSubLadStartLine[InterruptLadManger.listSubLadStartLine.Count - 1] * 50;
                                    int nCount = (InterruptLadManger.listSubLadEndLine[InterruptLadManger.listSubLadEndLine.Count - 1] - InterruptLadManger.listSubLadStartLine[InterruptLadManger.listSubLadStartLine.Count - 1] + 1) * 50;
                                    byte[] b = new byte[nCount];
                                    Array.Copy(LDB.LdData.LdMem, nStart, b, 0, nCount);
                                    InterruptLadManger.listSubroutineLdmem.Add(b);
                                    InterruptLadManger.iSubroutineNum++;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        for (j = 0; j < 50; j += 5)//遍历一行
                        {
                            Array.Copy(LDB.LdData.LdMem, (i * 50) + j, buf, 0, 5);//复制5字节
                            if (((byte)(buf[typePos] & 0xF0)) == instType)
                            {
                                Array.Copy(LDB.LdData.LdMem, (i * 50) + j + codePos, offset, 0, 2);
                                Array.Copy(LDB.LdData.LdMem, (i * 50) + j + 5 + codePos, Code, 0, 2);

                                DBIndex = LDB.CmdInfo.IndexCatchFromCode(BitConverter.ToUInt16(offset, 0), BitConverter.ToUInt16(Code, 0));

                                DBname = LDB.CmdInfo.CommandName[DBIndex];
                                // This scan records only the FEND row, stored as
                                // InterruptLadManger.iMainLadEndLine.
                                if (DBname.CompareTo("FEND") == 0)
                                {
                                    //找到主程序的结束行 FEND
                                    bFEND = true;
                                    InterruptLadManger.iMainLadEndLine = i;
                                    break;
                                }
                            }
                        }
                    }
                }


                // The interrupt branch is rebuilt the same way as the subroutine branch, but with
                // image index 5.
                this.treeView1.Nodes[0].Nodes["Interrupt"].Nodes.Clear();
                for (DBIndex = 0; DBIndex < InterruptLadManger.listSubLadEndLine.Count; DBIndex++)
                {
                    TreeNode projectTree = new TreeNode();
                    projectTree.ImageIndex = 5;
                    projectTree.SelectedImageIndex = 5;
                    projectTree.Name = InterruptLadManger.listSubLadLabelName[DBIndex];
                    projectTree.Text = InterruptLadManger.listSubLadLabelName[DBIndex];
                    projectTree.ToolTipText = InterruptLadManger.listSubLadLabelComment[DBIndex];
                    projectTree.ContextMenuStrip = cmsSubLad;
                    this.treeView1.Nodes[0].Nodes["Interrupt"].Nodes.Add(projectTree);
                }

            }
            catch
            {

            }


        }

        public void SetProjVisible(bool bVisible)
        {
            this.tabControl1.Visible = bVisible;
        }

        private void MmSave_Click(object sender, System.EventArgs e)
        {
            SaveFile();
        }

        /// <summary>
        /// Runs when the user confirms the save dialog. If the write fails, the dialog stays open.
        /// </summary>
        private void SaveDlg_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (MLCFileWrite(SaveDlg.FileName) == false)
                e.Cancel = true;
        }

        /// <summary>
        /// The splash window is shown modally, so this call blocks until the splash closes.
        /// </summary>
        private void ShowSplash()
        {
            SplashForm  m_splashForm = new SplashForm();
            m_splashForm.ShowDialog();
        }

        private void MainForm_Load(object sender, System.EventArgs e)
        {          

            // The tab control's width is saved before the control is hidden.
            this.ProjectContainerWidth = this.tabControl1.Size.Width;

            this.pin.Image = this.imgList.Images[0];
            this.tabControl1.Visible = false;

            this.AllowDrop = true;


            // This must run before any file is read. It sets MainData.rmLang and
            // MainData.MLCEncoding, which ProjTreeInit and ProjTreeUpdate use.
            LoadSystemEnvironmentInfo();

            // MLCEditor.exe "filePath"
            if (!string.IsNullOrEmpty(MainData.OpenFilePath) && File.Exists(MainData.OpenFilePath))
            {
      
                // A path passed on the command line is opened directly when it is set and the file
                // exists. After loading, the change flag is cleared and the project is marked as
                // saved.
                if (this.MLCFileRead(MainData.OpenFilePath) == true)
                {
                    this.OpenDlg.FileName = MainData.OpenFilePath;
                    this.SetFileName(MainData.OpenFilePath);
                    this.ResettingPorject();
                    MainData.DataChangeFg = false;
                    MainData.isSaveProject = true;
                    this.ProjTreeInit(this.OpenDlg.FileName);
                    this.ProjTreeUpdate();
                    this.tabControl1.Visible = true;
                }
            }
            // Without a project the project's commands start off.
            UpdateState();
        }

        /// <summary>
        /// Keeps a single device-comment window. If a child named "DeviceCommentForm" is already
        /// open, it gets focus instead of a new window being created. The new form is built from
        /// LDB.Comment.dsDevCmt, so a project must be loaded.
        /// </summary>
        private void MmCmtWin_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Form mdichild;

            if ((mdichild = isMdiChildrenContains("DeviceCommentForm")) == null)
            {
                DeviceCommentForm CmtForm = new DeviceCommentForm(LDB.Comment.dsDevCmt);
                CmtForm.MdiParent = this;
                CmtForm.Show();
                CmtForm.Focus();
            }
            else
            {
                mdichild.Focus();
            }
        }

        private void tsbLD_Click(object sender, System.EventArgs e)
        {
            // The button's Tag holds the command keyword passed to the input dialog. Each button
            // using this handler needs a non-null Tag.
            System.Windows.Forms.ToolStripButton bn = (sender as System.Windows.Forms.ToolStripButton);

            LDB.BasicCmdInputDialogCreate(bn.Tag.ToString());		// LD / LDI / LDP / LDF / AND / ANI / ANP / ANF / OR / ORI / ORP / ORF
            // The ladder window is repainted only when it is open and not disposed.
            if ((LdForm != null) && (!LdForm.IsDisposed))
                LdForm.Invalidate();

            UpdateState();
        }

        private void tsbAPP_Click(object sender, System.EventArgs e)
        {
            LDB.ApplicationCmdInputDialogCreate();
            if ((LdForm != null) && (!LdForm.IsDisposed))
                LdForm.Invalidate();

            UpdateState();
        }

        /// <summary>
        /// Reuses the ladder window while it is alive. A new one is created only when none exists
        /// or the old one has been disposed.
        /// </summary>
        private void BnLadWin_Click(object sender, System.EventArgs e)
        {
            if ((LdForm == null) || (LdForm.IsDisposed))
            {
                LdForm = new LadderForm(LDB);
                LdForm.MdiParent = this;
            }
            LdForm.Show();
            LdForm.Focus();
        }

        /// <summary>
        /// Toggles the comment display button. The new state reaches LDB only when the ladder
        /// window is open. Otherwise only the button's checked state changes.
        /// </summary>
        private void BnCmtType_Click(object sender, System.EventArgs e)
        {
            ToolStripButton bn = BnCmtType;

            bn.Checked = (bn.Checked ? false : true);
            if ((LdForm != null) && (!LdForm.IsDisposed))
            {
                LDB.LadderIsShowComment(BnCmtType.Checked);
                LdForm.Invalidate();
            }

            UpdateState();
        }

        private void BnLadToCode_Click(object sender, System.EventArgs e)
        {
            // A compiler is built from the current LDB and INST. The output list is cleared first,
            // so it shows only messages from this compile run.
            MLCCompile compile = new MLCCompile(LDB, INST);

            lb_OutputMsg.Items.Clear();
            compile.LadderCompile();
            if ((LdForm != null) && (!LdForm.IsDisposed))
                LdForm.Invalidate();

            UpdateState();
        }

        private void MmSaveAs_Click(object sender, System.EventArgs e)
        {
            SaveAsFile();
        }

        /// <summary>
        /// Passed on only when the ladder window exists, is not disposed and is the active MDI
        /// child, compared by form Name. All the edit commands below use the same guard.
        /// </summary>
        private void MmInsLine_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0))
                LdForm.PopInsLine_Click(sender, e);
        }

        private void MmPrgTitle_Click(object sender, System.EventArgs e)
        {
            // The title dialog is modal and its result is not used.
            ProjectTitleDialog dlg=new ProjectTitleDialog();
            dlg.ShowDialog();
        }

        private void MmRep_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0))
                LdForm.LadderFrom_SearchDialog();

            UpdateState();
        }

        private void MmCascade_Click(object sender, System.EventArgs e)
        {
            this.LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
        }

        private void MmHorzTile_Click(object sender, System.EventArgs e)
        {
            this.LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
        }

        private void MmVertTile_Click(object sender, System.EventArgs e)
        {
            this.LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical);
        }
       
        /// <summary>
        /// Toggles whether user-defined device symbols are shown. The choice is stored in
        /// MainData.bShowUserDefDevFlag, which the ladder window reads when it repaints.
        /// </summary>
        private void BnSymDisp_Click(object sender, System.EventArgs e)
        {
            ToolStripButton bn = BnSymDisp;

            bn.Checked = bn.Checked ? false : true;
            MainData.bShowUserDefDevFlag = BnSymDisp.Checked;
            if ((LdForm != null) && (!LdForm.IsDisposed))
                LdForm.Invalidate();
        }
        private void BnMonitorDev_Click(object sender, System.EventArgs e)
        {
            // Each click opens a new table window. It is non-modal and has no MDI parent.
            DebugVRTTableForm VRTForm = new DebugVRTTableForm();
            VRTForm.Show();
        }

        private void MmUndo_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)) 
            {
                LdForm.PopUndo_Click(sender, e);
                // Undo and redo can change the routine layout, so the project tree is rebuilt
                // afterwards.
                ProjTreeUpdate();
            }
        }

        private void MmRedo_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0))
            {
                LdForm.PopRedo_Click(sender, e);
                ProjTreeUpdate();
            }
        }

        private void MmCut_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0))
            {
                LdForm.PopCut_Click(sender, e);
            }
        }

        private void MmCopy_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)) 
            {
                LdForm.PopCopy_Click(sender, e);
            }
        }

        private void MmPaste_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)) 
            {
                LdForm.PopPaste_Click(sender, e);
            }
        }

        private void MmInsBk_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)) 
            {
                LdForm.PopInsBk_Click(sender, e);
            }
        }

        private void MmDel_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0))
            {
                LdForm.PopDel_Click(sender, e);
            }
        }

        private void MmDelLine_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)) 
            {
                LdForm.PopDelLine_Click(sender, e);
            }
        }

        private void MainForm_Activated(object sender, System.EventArgs e)
        {
            UpdateState();
        }

        private void MmGoTop_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0))
            {
                LDB.LadderEdit.LadderGoToTopAction();
                // AutoScrollPosition returns negative offsets but takes positive ones. Negating X
                // keeps the horizontal position, and Y moves to the top.
                LdForm.AutoScrollPosition = new Point(0-LdForm.AutoScrollPosition.X , LdForm.VerticalScroll.Minimum);
                if (MainData.MonitorFlag)
                    LDB.MLCMonitor.LadderMonitorUpdate();
                LdForm.Invalidate();
            }
            	
        }

        private void MmLineCmt_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)) 
            {
                LdForm.PopLineCmt_Click(sender, e);
            }
        }

        private void MmGoEnd_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0))
            {
                LDB.LadderEdit.LadderGoToEndAction();
                // The vertical scroll target is LDB.mem_x multiplied by LDB.wvertlen. The
                // horizontal position is kept as in MmGoTop_Click.
                LdForm.AutoScrollPosition = new Point(0 - LdForm.AutoScrollPosition.X, (LDB.mem_x * LDB.wvertlen));
                if (MainData.MonitorFlag)
                    LDB.MLCMonitor.LadderMonitorUpdate();
                LdForm.Invalidate();
            }
        }

        private void MmBkCmt_Click(object sender, System.EventArgs e)
        {
            if ((LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)) 
            {
                LdForm.PopBkCmt_Click(sender, e);
            }
        }

        /// <summary>
        /// Closes the project after the same save prompt used by New and Open. Cancel, or a failed
        /// save, keeps the project open.
        /// </summary>
        private void MmClose_Click(object sender, System.EventArgs e)
        {
            StringBuilder str = new StringBuilder();

            if ((MainData.DataChangeFg == true))
            {
                str.Append(MainData.rmLang.GetString("want to save") + " " + MainData.GmcName + " ?");
                DialogResult result = MessageBox.Show(str.ToString(), MainData.rmLang.GetString("Confirm"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    if (this.SaveFile() == false)
                        return;
                }
                else if (result == DialogResult.Cancel)
                    return;
            }

            this.CloseProject();
            this.tabControl1.Hide();
            // The window title goes back to the plain localized application name.
            this.Text = MainData.rmLang.GetString("MLC Editor");

            UpdateState();
        }

        private void MmExit_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens a file given by path without asking to save. The current project is closed even if
        /// the read then fails.
        /// </summary>
        public void StartOpenNewFile(string filepath)
        {
            this.CloseProject();

            if (MLCFileRead(filepath) == true)
            {
                this.SetFileName(filepath);
                this.ResettingPorject();
                // The tree root label comes from OpenDlg.FileName.
                this.ProjTreeInit(OpenDlg.FileName);
                this.ProjTreeUpdate();
                this.tabControl1.Visible = true;
            }
        }
        /// <summary>
        /// Handles a recent-file menu item, whose Text is the file path. After the save prompt, the
        /// current project is closed before the read, so a failed read leaves no project loaded.
        /// </summary>
        private void menuitem_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem menuItem = (System.Windows.Forms.ToolStripMenuItem)sender;

            DialogResult res;
            if (MainData.DataChangeFg)
            {
                if ((res = MessageBox.Show(MainData.rmLang.GetString("want to save") + " " + OpenDlg.FileName + "?", MainData.rmLang.GetString("Confirm"), MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question)) == DialogResult.Yes)
                {
                    if (SaveFile() == false)
                        return;
                }
                else if (res == DialogResult.Cancel)
                    return;
            }

            this.CloseProject();
            if (this.MLCFileRead(menuItem.Text))
            {
                this.SetFileName(menuItem.Text);
                this.ResettingPorject();
                this.ProjTreeInit(menuItem.Text);
                this.ProjTreeUpdate();
                this.tabControl1.Visible = true;
            }
        }

        /// <summary>
        /// Copies the saved user settings into MainData and the window, and adds the recent-file
        /// items to the File menu. Every call appends new items, so it should run only once.
        /// </summary>
        private void LoadSystemEnvironmentInfo()
        {
            //对应于系统设定表
            MainData.SysLang = (string)MLCEditor.Properties.Settings.Default.SystemLanguage;
            MainData.MLCVersion = MLCEditor.Properties.Settings.Default.SystemVersion;
            //Set System parameter
            MainData.OnlineModeFg = false;


            // Each non-empty entry in LastFileName becomes a File menu item handled by
            // menuitem_Click. Empty entries are skipped.
            if (MLCEditor.Properties.Settings.Default.LastFileName != null)
            {
                foreach (string filename in MLCEditor.Properties.Settings.Default.LastFileName)
                {
                    if (!string.IsNullOrEmpty(filename))
                    {
                        ToolStripMenuItem i = new ToolStripMenuItem(filename);
                        FileMenu.DropDownItems.Add(i);
                        i.Click += new System.EventHandler(this.menuitem_Click);
                    }
                }
            }

            // All localized texts used by this form are loaded through this resource manager, from
            // the "Message" resources in this assembly.
            MainData.rmLang = new ResourceManager("MLCEditor.MessageResources.Message" ,
                                          Assembly.GetExecutingAssembly()); 

            // Encoding.Default depends on the runtime and the system. The ladder text checks in
            // ProjTreeUpdate decode bytes with it.
            MainData.MLCEncoding = Encoding.Default;

            MainData.bShowDevComFlag = MLCEditor.Properties.Settings.Default.ShowCommentCheck;                
            MainData.bShowUserDefDevFlag = MLCEditor.Properties.Settings.Default.ShowSymbolCheck;
            // The window size is restored from the saved settings.
            this.Width = (int)MLCEditor.Properties.Settings.Default.Width;
            this.Height = (int)MLCEditor.Properties.Settings.Default.Height;

            //对应于管理选项--MLCEdit选项卡
            MainData.SizeStyle = (ushort)MLCEditor.Properties.Settings.Default.ZoomSize;
            MainData.isPromptCommentEdit = MLCEditor.Properties.Settings.Default.PromptCommentEdit;
            MainData.CheckMultiOutputInst = MLCEditor.Properties.Settings.Default.CheckMultipleOutput;
            //"编译完成提示"选项
            MainData.isCompileCompletedMessage = MLCEditor.Properties.Settings.Default.CompileCompletedMessage;

            //对应于管理选项--BackColor选项卡

            MainData.ColorList[0] = MLCEditor.Properties.Settings.Default.LadderBackgroundColor;     //Ladder背景色

            
            // ColorList slots are filled by fixed index, and not in numeric order: slot 6 is set
            // after slot 8. Code that reads a colour must use the same index.
            MainData.ColorList[1] = MLCEditor.Properties.Settings.Default.LadderColor;     //Ladder颜色

            //Ladder文本颜色
            MainData.ColorList[2] = MLCEditor.Properties.Settings.Default.LadderTextColor;

            //Ladder显示符号颜色
            MainData.ColorList[3] = MLCEditor.Properties.Settings.Default.LadderSymbolColor;

            //Ladder光标颜色
            MainData.ColorList[4] = MLCEditor.Properties.Settings.Default.LadderCursorColor;

            //Ladder监控颜色
            MainData.ColorList[5] = MLCEditor.Properties.Settings.Default.LadderMonitorColor;

            //Ladder段落颜色
            MainData.ColorList[7] = MLCEditor.Properties.Settings.Default.LadderSegmentColor;

            //Ladder行注释颜色
            MainData.ColorList[8] = MLCEditor.Properties.Settings.Default.LadderLineCommentColor;

            //Ladder设备注释颜色
            MainData.ColorList[6] = MLCEditor.Properties.Settings.Default.LadderDeviceCommentColor;

            //Ladder值颜色
            MainData.ColorList[9] = MLCEditor.Properties.Settings.Default.LadderValueColor;

            //Ladder NC专用设备颜色
            MainData.ColorList[10] = MLCEditor.Properties.Settings.Default.LadderNCSpecialDeviceColor;

            //Ladder MLC专用设备颜色	
            MainData.ColorList[11] = MLCEditor.Properties.Settings.Default.LadderMLCSpecialDeviceColor;

            //对应于管理选项--Others选项卡
            MainData.SystemUICulture = MLCEditor.Properties.Settings.Default.UserUICulture;
            // The last settings copied are the comment-transfer flag and the default local and CNC
            // IP addresses.
            MainData.bMLCTransferComment = MLCEditor.Properties.Settings.Default.TransferComment;
            MainData.DefaultLocalIP = MLCEditor.Properties.Settings.Default.LocalIPAddr;
            MainData.DefaultCNCIP = MLCEditor.Properties.Settings.Default.CNCIPAddr;
        }

        #endregion

    }
}
