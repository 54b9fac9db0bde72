/*
 * Opens, reads, writes and closes MLC projects on the main window, and keeps its menus and toolbar
 * buttons in step with the open project. OpenProject and MLCFileRead replace LDB and INST with new
 * objects. MLCFileRead fills them from a .gmc file whose last two bytes carry a CRC, then from a
 * .LAD file (or rebuilds the ladder from the code when there is none), then merges the .LCM
 * comments. MLCFileWrite does the reverse and compiles first when MainData.CompileFg is false.
 * Project state lives in LDB, INST and the static MainData fields, and a null LDB means no project
 * is open. Most methods end by calling UpdateState, which derives every Enabled and Checked flag
 * from that state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Construction, project state and the enabling of menus and buttons.
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The one main window; the other classes reach the project through it.
        /// </summary>
        public static MainForm Control;

        /// <summary>
        /// The open ladder. Every open-project test in this file is LDB != null, and CloseProject
        /// and a failed read set it back to null.
        /// </summary>
        public Ladder LDB;
        /// <summary>
        /// Instruction memory: the label offset tables and the MLCCode bytes stored in the .gmc. It
        /// is created and dropped together with LDB.
        /// </summary>
        public Instruction INST;
        public LadderForm LdForm;
        /// <summary>
        /// Created once for the form's lifetime. CloseProject clears it instead of replacing it.
        /// </summary>
        public SubLadManager SubLadManger = new SubLadManager();
        public SubLadManager InterruptLadManger = new SubLadManager();
        private BitDeviceMonitorForm BitDeviceForm;
        private RegisterDeviceMonitorForm RegDeviceForm;
        private DeviceMonitorForm DeviceForm;
        private DeviceSwapForm DevSwapForm;
        /// <summary>
        /// The monitor of the open project's ladder.
        /// </summary>
        private Monitor MainMonitor;
        private Dictionary<string, Relay> dicExtendInfo = new Dictionary<string, Relay>();
        /// <summary>
        /// Width of the project panel when it is expanded.
        /// </summary>
        private int ProjectContainerWidth;
        private int iMousePosX;

        public MainForm()
        {
            // The culture must be set before the resources are applied.
            InitUICulture();
            InitializeComponent();
            // Other classes reach the form through this static field; each construction overwrites
            // it.
            Control = this;
            // The Enabled state of this menu item is set by UpdatePLCMainMenuState.
            this.MmInsBk.Click += new System.EventHandler(this.MmInsBk_Click);
            // These commands have no action in this program.
            foreach (ToolStripItem item in new ToolStripItem[] {
                MmPrnSet, Dig2, MmInstWin, BnInstWin, MmCodeToLad, BnCodeToLad, MmDeviceWin, BnDeviceWin, MmDevUsedWin,
                MmCodeVerify, MmPassWd, MmMonitorDev, MmForceDev, MmSetVal, MmBaudRateTest, MmPlcInfo, MmPlcType,
                BnForceX, tsbCMP, tsbNCApp, MmAuxilary, MmAppLookUp, MmIndex, 說明LToolStripButton })
            {
                // UpdatePLCMainMenuState and UpdateState never assign Enabled for any of the Mm
                // items listed here, so those stay disabled for the life of the form.
                item.Enabled = false;
            }
        }

        #region Project
        /// <summary>
        /// A new, empty program: instruction memory, ladder and its monitor.
        /// </summary>
        private void OpenProject()
        {
            // Replaces any previous objects outright. MainMonitor is taken from the new ladder so
            // that it belongs to the current LDB.
            INST = new Instruction();
            LDB = new Ladder();
            MainMonitor = LDB.MLCMonitor;
            // The tables are written into the .LAD, so old entries would otherwise be saved with
            // the new ladder.
            MainData.TblDataList.Clear();
            MainData.MLCCodeSize = 0;
            // A false CompileFg makes MLCFileWrite compile the ladder before writing the .gmc.
            MainData.CompileFg = false;
            MainData.DataChangeFg = false;
            MainData.isSaveProject = false;
        }

        /// <summary>
        /// Closes the project's windows and forgets the project.
        /// </summary>
        public void CloseProject()
        {
            // The monitor belongs to LDB, so an online session or monitoring is stopped before the
            // ladder is dropped.
            if (LDB != null && (MainData.OnlineModeFg || MainData.MonitorFlag))
                LDB.MLCMonitor.OnlineStop();
            // MdiChildren returns an array, so closing children inside the loop does not disturb
            // the iteration.
            foreach (Form child in this.MdiChildren)
            {
                child.Close();
                child.Dispose();
            }
            // With LdForm null, isLadderFormActive returns false, and UpdateState then turns off
            // every ladder-only command.
            LdForm = null;
            LDB = null;
            INST = null;
            MainMonitor = null;
            SubLadManger.Clear();
            InterruptLadManger.Clear();
            MainData.TblDataList.Clear();
            MainData.DataChangeFg = false;
            MainData.CompileFg = false;
            MainData.isSaveProject = false;
            MainData.MLCCodeSize = 0;
            MainData.OpenFilePath = "";
            MainData.FileName = "";
            MainData.GmcName = "";
            MainData.LadName = "";
            MainData.LcmName = "";
            this.treeView1.Nodes.Clear();
            MainStatusStrip_SizeItem_SetAction("");
            MainStatusStrip_MachineItem_Update(-1);
            MainStatusStrip_MonitorItem_SetAction("");
            tslCursorItem.Text = "";
            lb_OutputMsg.Items.Clear();
            // With LDB now null, UpdateState disables saving, closing and the other project
            // commands.
            UpdateState();
        }

        /// <summary>
        /// Shows the opened or new project: its ladder window, project tree and status items.
        /// </summary>
        public void ResettingPorject()
        {
            // Requires a non-null LDB, set by OpenProject or MLCFileRead, because later lines call
            // into LDB directly.
            BnLadWin_Click(this, EventArgs.Empty);
            ProjTreeInit(MainData.OpenFilePath);
            ProjTreeUpdate();
            SetProjVisible(true);
            MainStatusStrip_SizeItem_Update(MainData.MLCCodeSize);
            MainStatusStrip_MachineItem_Update(MainData.MachineType);
            LDB.MainStatusStrip_ModeItem_Update(MainData.InsertMode);
            LDB.MainStatusStrip_CursorItem_Update(LDB.mem_x, LDB.mem_y);
            LDB.MainStatusStrip_MonitorItem_Update(MainData.OnlineModeFg, false);
            // Runs last so the menus see the newly opened ladder window and the loaded project.
            UpdateState();
        }

        /// <summary>
        /// Reads a project into a new ladder: the program (.gmc), then the ladder (.LAD) and the
        /// comments (.LCM) beside it. Without a .LAD the ladder is rebuilt from the code.
        /// </summary>
        public bool MLCFileRead(string FilePath)
        {
            try
            {
                byte[] gmc = File.ReadAllBytes(FilePath);
                // The CRC is taken over the whole file with its own two bytes set to 0.
                ushort crc = BitConverter.ToUInt16(gmc, gmc.Length - 2);
                // Clearing the two CRC bytes reproduces the buffer MLCFileWrite checksummed. For a
                // 100-byte file, bytes 98 and 99 are zeroed and all 100 bytes are checked.
                gmc[gmc.Length - 2] = 0;
                gmc[gmc.Length - 1] = 0;
                // A mismatch throws, so the catch block shows the file error and returns false.
                if (CRC_Check(gmc, (uint)gmc.Length) != crc)
                    throw new InvalidDataException("CRC");
                // Uses the same UTF-8 encoding as the writer, so the length-prefixed strings read
                // back in the order MLCFileWrite wrote them.
                using (BinaryReader br = new BinaryReader(new MemoryStream(gmc), Encoding.UTF8))
                {
                    // The machine type is stored by name; its index in SysDef.MachineTypeString
                    // becomes MachineType. An unknown name gives -1.
                    int machine = Array.IndexOf(SysDef.MachineTypeString, br.ReadString());
                    if (machine < 0)
                    {
                        MessageBox.Show(MainData.rmLang.GetString("MTypeError") + ": " + FilePath, MainData.rmLang.GetString("Error"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Returns before OpenProject, so LDB and INST stay as they were.
                        return false;
                    }
                    // The value is discarded, but it still has to be read to keep the reader
                    // aligned with the following fields.
                    br.ReadInt16();		// version of the editor that wrote it
                    MainData.MachineType = machine;
                    // Runs after MachineType is set and before any field is stored, because it
                    // replaces INST and LDB and clears TblDataList.
                    OpenProject();
                    MainData.ProgramTitle = br.ReadString();
                    MainData.DesignerName = br.ReadString();
                    MainData.CompanyName = br.ReadString();
                    MainData.MLCCodeSize = br.ReadUInt32();
                    // The counts of label offsets come from the array lengths in Instruction, not
                    // from the file. Reader and writer must agree on them, or every later field is
                    // misread.
                    for (int i = 0; i < INST.InsData.Label_P_Offset.Length; i++)
                        INST.InsData.Label_P_Offset[i] = br.ReadInt32();
                    for (int i = 0; i < INST.InsData.Label_I_Offset.Length; i++)
                        INST.InsData.Label_I_Offset[i] = br.ReadInt32();
                    // If the file holds fewer than MLCCodeSize bytes, or MLCCode is shorter than
                    // that size, Array.Copy throws and the catch reports a file error. The two
                    // trailing CRC bytes are never read.
                    Array.Copy(br.ReadBytes((int)MainData.MLCCodeSize), INST.InsData.MLCCode, (int)MainData.MLCCodeSize);
                }

                // The side files share the .gmc path with only the extension changed, so proj.gmc
                // pairs with proj.LAD and proj.LCM.
                string lad = Path.ChangeExtension(FilePath, ".LAD");
                string lcm = Path.ChangeExtension(FilePath, ".LCM");
                if (File.Exists(lad))
                {
                    using (BinaryReader br = new BinaryReader(File.OpenRead(lad)))
                    {
                        // LdMemLen is a byte count, and that many bytes of ladder memory follow
                        // it.
                        LDB.LdData.LdMemLen = br.ReadUInt32();
                        br.Read(LDB.LdData.LdMem, 0, (int)LDB.LdData.LdMemLen);
                        for (int i = 0; i < LDB.LdData.Ladder_LABEL_P.Length; i++)
                            LDB.LdData.Ladder_LABEL_P[i] = br.ReadInt32();
                        for (int i = 0; i < LDB.LdData.Ladder_LABEL_I.Length; i++)
                            LDB.LdData.Ladder_LABEL_I[i] = br.ReadInt32();
                        LDB.LadLineEnd = br.ReadUInt32();
                        // Each record holds the ladder number, instruction number, float flag,
                        // count and values, in the same layout as the writer loop in MLCFileWrite.
                        // A ushort table of 3 entries takes 4+4+1+4+3*2 = 19 bytes.
                        for (int n = br.ReadInt32(); n > 0; n--)
                        {
                            int ladNum = br.ReadInt32();
                            int instNum = br.ReadInt32();
                            bool isFloat = br.ReadBoolean();
                            int count = br.ReadInt32();
                            if (isFloat)
                            {
                                float[] table = new float[count];
                                for (int i = 0; i < count; i++)
                                    table[i] = br.ReadSingle();
                                MainData.TblDataList.Add<float>(ladNum, instNum, table);
                            }
                            else
                            {
                                ushort[] table = new ushort[count];
                                for (int i = 0; i < count; i++)
                                    table[i] = br.ReadUInt16();
                                MainData.TblDataList.Add<ushort>(ladNum, instNum, table);
                            }
                        }
                    }
                }
                else
                {
                    // Without a .LAD file the ladder is rebuilt from the instruction code just
                    // loaded.
                    new MLCCompile(LDB, INST).Code_to_Ladder();
                    LDB.GetLineEnd(true);
                }
                if (File.Exists(lcm))
                {
                    // Reading into a data set with the same schema as the in-memory comment tables
                    // lets ReadXml fill the matching tables.
                    DataSet ds = CommentFileDataSet();
                    ds.ReadXml(lcm);
                    // With MissingSchemaAction.Ignore, tables and columns in the file that the
                    // target lacks are dropped instead of being added.
                    LDB.Comment.dsDevCmt.Merge(ds, false, MissingSchemaAction.Ignore);
                    // Marks the loaded comments as unchanged, so they do not count as edits.
                    LDB.Comment.dsDevCmt.AcceptChanges();
                    DataTable rowCmt = LDB.Comment.dsRowCmt.Tables["RowComment"];
                    // Row comments are placed by their Row index rather than merged. If Row is 120
                    // and the table has 100 rows, the table is first revised for 121 lines.
                    foreach (DataRow row in ds.Tables["RowComment"].Rows)
                    {
                        int line = (int)row["Row"];
                        if (line >= rowCmt.Rows.Count)
                            LDB.Comment.ReviseRowCmtDataSet(line + 1);
                        rowCmt.Rows[line]["Comment"] = row["Comment"];
                    }
                    rowCmt.AcceptChanges();
                }
                // The code and the ladder read belong together.
                MainData.CompileFg = true;
                // Loading alone leaves no unsaved changes.
                MainData.DataChangeFg = false;
                return true;
            }
            catch
            {
                // A failure after OpenProject leaves partly filled objects. Dropping them restores
                // the no-project state that the null checks rely on.
                LDB = null;
                INST = null;
                MainMonitor = null;
                MainData.TblDataList.Clear();
                MessageBox.Show(MainData.rmLang.GetString("FileError") + ": " + FilePath, MainData.rmLang.GetString("Error"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Writes the project: the compiled program (.gmc; the ladder is compiled first when it
        /// changed since), the ladder (.LAD) and the device and row comments (.LCM).
        /// </summary>
        public bool MLCFileWrite(string FilePath)
        {
            // With no project there is nothing to write.
            if (LDB == null)
                return false;
            // LadderCompile answers true when the ladder has an error; the output window lists it,
            // and a message tells it unless LadderCompile has already shown one.
            if (!MainData.CompileFg && new MLCCompile(LDB, INST).LadderCompile())
            {
                if (!MainData.isCompileCompletedMessage)
                    MessageBox.Show(MainData.rmLang.GetString("Failed to compile"), MainData.rmLang.GetString("Ladder Diagram Error"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Compiling redraws the ladder from the code.
            if (LdForm != null && !LdForm.IsDisposed)
                LdForm.Invalidate();
            try
            {
                // The header layout mirrors what MLCFileRead expects, field by field.
                MemoryStream ms = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(ms, Encoding.UTF8);
                // MainData.MachineType must be a valid index into SysDef.MachineTypeString here.
                bw.Write(SysDef.MachineTypeString[MainData.MachineType]);
                bw.Write(MainData.MLCVersion);
                // BinaryWriter.Write(string) rejects null, so missing texts are written as empty
                // strings.
                bw.Write(MainData.ProgramTitle ?? "");
                bw.Write(MainData.DesignerName ?? "");
                bw.Write(MainData.CompanyName ?? "");
                bw.Write(MainData.MLCCodeSize);
                foreach (int offset in INST.InsData.Label_P_Offset)
                    bw.Write(offset);
                foreach (int offset in INST.InsData.Label_I_Offset)
                    bw.Write(offset);
                // Only the used part of MLCCode is written, and the reader copies back exactly
                // MLCCodeSize bytes.
                bw.Write(INST.InsData.MLCCode, 0, (int)MainData.MLCCodeSize);
                // Two zero bytes reserve room for the CRC. The CRC is computed with them still
                // zero and then copied over them, which is the state MLCFileRead restores before
                // checking.
                bw.Write((ushort)0);
                byte[] gmc = ms.ToArray();
                Array.Copy(BitConverter.GetBytes(CRC_Check(gmc, (uint)gmc.Length)), 0, gmc, gmc.Length - 2, 2);
                // The .gmc is on disk before the .LAD and .LCM are written, so a failure in a
                // later step is reported while this file is already saved.
                File.WriteAllBytes(FilePath, gmc);

                using (BinaryWriter lad = new BinaryWriter(File.Create(Path.ChangeExtension(FilePath, ".LAD"))))
                {
                    // The stored length is recomputed from the last used line. If GetLineEnd
                    // returns 9, ten lines of SysDef.linesize bytes are written.
                    LDB.LdData.LdMemLen = (LDB.GetLineEnd(true) + 1) * SysDef.linesize;
                    lad.Write(LDB.LdData.LdMemLen);
                    lad.Write(LDB.LdData.LdMem, 0, (int)LDB.LdData.LdMemLen);
                    foreach (int line in LDB.LdData.Ladder_LABEL_P)
                        lad.Write(line);
                    foreach (int line in LDB.LdData.Ladder_LABEL_I)
                        lad.Write(line);
                    lad.Write(LDB.LadLineEnd);
                    // The record layout below must stay in step with the reader loop in
                    // MLCFileRead.
                    lad.Write(MainData.TblDataList.Count);
                    foreach (TblDataStruct tbl in MainData.TblDataList)
                    {
                        lad.Write(tbl.LadNum);
                        lad.Write(tbl.InstNum);
                        lad.Write(tbl.DVrtFg);
                        // DVrtFg chooses between the float table and the ushort table, and it is
                        // written as the bool that the reader reads back with ReadBoolean.
                        if (tbl.DVrtFg)
                        {
                            lad.Write(tbl.ftable.Length);
                            foreach (float value in tbl.ftable)
                                lad.Write(value);
                        }
                        else
                        {
                            lad.Write(tbl.table.Length);
                            foreach (ushort value in tbl.table)
                                lad.Write(value);
                        }
                    }
                }

                // Only the devices and rows that have a symbol or a comment are written.
                DataSet lcm = CommentFileDataSet();
                // ImportRow copies each row into the same-named table of the clone.
                // CommentFileDataSet gives that table the same schema.
                foreach (DataTable dt in LDB.Comment.dsDevCmt.Tables)
                {
                    foreach (DataRow row in dt.Select("Symbol <> '' OR Comment <> ''"))
                        lcm.Tables[dt.TableName].ImportRow(row);
                }
                foreach (DataRow row in LDB.Comment.dsRowCmt.Tables["RowComment"].Select("Comment <> ''"))
                    lcm.Tables["RowComment"].ImportRow(row);
                // Written as XML, which MLCFileRead loads back with ReadXml into the same schema.
                lcm.WriteXml(Path.ChangeExtension(FilePath, ".LCM"));
                return true;
            }
            catch
            {
                MessageBox.Show(MainData.rmLang.GetString("FileError") + ": " + FilePath, MainData.rmLang.GetString("Error"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// The tables of the comment file (.LCM): the device comment tables and the row comments.
        /// </summary>
        private DataSet CommentFileDataSet()
        {
            // Clone copies the schema without rows. LDB must be non-null.
            DataSet ds = LDB.Comment.dsDevCmt.Clone();
            // dsDevCmt must not contain a table named RowComment, or Tables.Add throws a
            // duplicate-name error.
            ds.Tables.Add(LDB.Comment.dsRowCmt.Tables["RowComment"].Clone());
            return ds;
        }

        /// <summary>
        /// Saves to the project's file, or asks for one when it has none.
        /// </summary>
        public bool SaveFile()
        {
            if (LDB == null)
                return false;
            // A project that has never been saved goes through the Save As dialog instead.
            if (string.IsNullOrEmpty(MainData.OpenFilePath))
                return SaveAsFile();
            if (!MLCFileWrite(MainData.OpenFilePath))
                return false;
            // The flags are cleared only after a successful write, so a failed save keeps the
            // project marked as changed.
            MainData.DataChangeFg = false;
            MainData.isSaveProject = true;
            UpdateState();
            return true;
        }

        /// <summary>
        /// Asks for a file name; SaveDlg_FileOk writes the project before the dialog closes.
        /// </summary>
        private bool SaveAsFile()
        {
            if (LDB == null)
                return false;
            SetFileExtension();
            // Offers the current path, or a new unused NewProjectN.gmc name in the folder of the
            // last opened file.
            SaveDlg.FileName = string.IsNullOrEmpty(MainData.OpenFilePath) ? DefineNewFileName(OpenDlg.FileName) : MainData.OpenFilePath;
            // The project is written inside SaveDlg_FileOk, so on OK the file already exists and
            // only the names, flags and tree are updated here.
            if (SaveDlg.ShowDialog() != DialogResult.OK)
                return false;
            SetFileName(SaveDlg.FileName);
            MainData.DataChangeFg = false;
            MainData.isSaveProject = true;
            // The project tree is rebuilt under the new file name.
            ProjTreeInit(SaveDlg.FileName);
            ProjTreeUpdate();
            UpdateState();
            return true;
        }

        /// <summary>
        /// Asks for a project to open; OpenDlg_FileOk reads it before the dialog closes.
        /// </summary>
        private bool ReadFile()
        {
            SetFileExtension();
            // True only when the dialog was accepted. The reading itself happens in
            // OpenDlg_FileOk.
            return OpenDlg.ShowDialog() == DialogResult.OK;
        }

        private void SetFileExtension()
        {
            OpenDlg.DefaultExt = "gmc";
            SaveDlg.DefaultExt = "gmc";
            OpenDlg.Filter = "MLC Files(*.gmc)|*.gmc";
            SaveDlg.Filter = "MLC Files(*.gmc)|*.gmc";
        }

        /// <summary>
        /// The project file and its ladder (.LAD) and comment (.LCM) files beside it.
        /// </summary>
        public void SetFileName(string FilePath)
        {
            MainData.OpenFilePath = FilePath;
            MainData.FileName = Path.GetFileName(FilePath);
            // GmcName is the same full path as OpenFilePath, and the .LAD and .LCM names are
            // derived from it.
            MainData.GmcName = FilePath;
            MainData.LadName = Path.ChangeExtension(FilePath, ".LAD");
            MainData.LcmName = Path.ChangeExtension(FilePath, ".LCM");
            FormCaptionSet();
        }

        /// <summary>
        /// A project file name that does not exist yet, in the folder of the last one (or the
        /// documents folder): NewProject1.gmc, NewProject2.gmc, ...
        /// </summary>
        private string DefineNewFileName(string lastPath)
        {
            // Falls back to the documents folder when there is no last path or its folder no
            // longer exists.
            string folder = string.IsNullOrEmpty(lastPath) ? null : Path.GetDirectoryName(lastPath);
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string name;
            int i = 1;
            // Counts up until a free name is found. If NewProject1.gmc and NewProject2.gmc exist,
            // NewProject3.gmc is returned. The file itself is not created.
            do
            {
                name = Path.Combine(folder, "NewProject" + i.ToString() + ".gmc");
                i++;
            } while (File.Exists(name));
            return name;
        }

        /// <summary>
        /// CRC-16 (polynomial 0x8005) of the first len bytes.
        /// </summary>
        private ushort CRC_Check(byte[] data, uint len)
        {
            // Reading and writing both go through this method, so a file written by MLCFileWrite
            // passes the check in MLCFileRead.
            return BitConverter.ToUInt16(new ParamEditor.Crc16Ccitt().CRC_Check(data, len), 0);
        }
        #endregion

        #region State
        private void FormCaptionSet()
        {
            string caption = MainData.rmLang.GetString("MLC Editor");
            // The file name is shown only while a project is open and has a name.
            if (LDB != null && !string.IsNullOrEmpty(MainData.FileName))
                caption += " - " + MainData.FileName;
            this.Text = caption;
        }

        private bool isLadderFormActive()
        {
            // Compares by Name, so any active MDI child whose Name equals the ladder form's counts
            // as the ladder window.
            return (LdForm != null) && (!LdForm.IsDisposed) && (ActiveMdiChild != null) && (String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0);
        }

        /// <summary>
        /// Enables and checks the menu commands for the project, the active window, the edit
        /// state and the online state.
        /// </summary>
        private void UpdatePLCMainMenuState()
        {
            // isEdit needs an active ladder window and offline mode. isOnline alone disables New,
            // Open, Compare and transfers.
            bool isOpen = (LDB != null);
            bool isLadder = isOpen && isLadderFormActive();
            bool isOnline = MainData.OnlineModeFg;
            bool isEdit = isLadder && !isOnline;

            MmNew.Enabled = !isOnline;
            MmOpen.Enabled = !isOnline;
            MmCompare.Enabled = !isOnline;
            MmSave.Enabled = isOpen;
            MmSaveAs.Enabled = isOpen;
            MmClose.Enabled = isOpen;
            MmPrn.Enabled = isOpen;

            // isEdit is false whenever LDB is null, and && stops before LDB.LadderEdit is reached.
            MmUndo.Enabled = isEdit && LDB.LadderEdit.AbleToUndo();
            MmRedo.Enabled = isEdit && LDB.LadderEdit.AbleToRedo();
            MmCut.Enabled = isEdit && LDB.LadderEdit.AbleToCut();
            MmCopy.Enabled = isEdit && LDB.LadderEdit.AbleToCopy();
            MmPaste.Enabled = isEdit && LDB.LadderEdit.AbleToPaste();
            MmDel.Enabled = isEdit && LDB.LadderEdit.AbleToDelete();
            MmSelAll.Enabled = isEdit;
            MmInsBk.Enabled = isEdit && LDB.LadderEdit.AbleToInsertBlock();
            MmInsLine.Enabled = isEdit && LDB.LadderEdit.AbleToInsertLine();
            MmDelLine.Enabled = isEdit && LDB.LadderEdit.AbleToDeleteLine();
            MmDelVline.Enabled = isEdit;
            MmPrgTitle.Enabled = isOpen && !isOnline;
            MmLineCmt.Enabled = isEdit;
            MmCmtWin.Enabled = isOpen;
            MmDevConvert.Enabled = isOpen && !isOnline;

            MmWinSize.Enabled = isLadder;
            MmLadWin.Enabled = isOpen;
            MmCmtType.Enabled = isOpen;
            MmCmtType.Checked = MainData.bShowDevComFlag;
            MmSymMode.Enabled = isOpen;
            MmSymMode.Checked = MainData.bShowUserDefDevFlag;
            // While Match Size is off, exactly the item at index SizeStyle is checked. A SizeStyle
            // of 2 checks Size100, and a value outside 0 to 6 checks none.
            if (!MmMatchSize.Checked)
            {
                ToolStripMenuItem[] sizes = { Size50, Size75, Size100, Size125, Size150, Size175, Size200 };
                for (int i = 0; i < sizes.Length; i++)
                    sizes[i].Checked = (i == MainData.SizeStyle);
            }

            MmFindPrv.Enabled = isLadder;
            MmFindNext.Enabled = isLadder;
            MmJump.Enabled = isLadder;
            MmRep.Enabled = isLadder;
            MmGoTop.Enabled = isLadder;
            MmGoEnd.Enabled = isLadder;

            MmLadToCode.Enabled = isOpen && !isOnline;

            MmDevCmt.Enabled = isEdit;
            MmBkCmt.Enabled = isEdit;
            chineseLanguageTranslateToolStripMenuItem.Enabled = isOpen && !isOnline;

            MmTrans.Enabled = isOpen && !isOnline;
            MmRun.Enabled = isOnline;
            MmStop.Enabled = isOnline;
            MmMonitorLad.Enabled = isOpen;
            MmMonitorLad.Checked = MainData.MonitorFlag;
            MmViewBit.Enabled = isOpen;
            MmViewReg.Enabled = isOpen;
            MmViewDevice.Enabled = isOpen;
            networkToolStripMenuItem.Enabled = !isOnline;
            // The language items carry their culture name in Tag.
            foreach (ToolStripMenuItem item in new ToolStripMenuItem[] { traditionalLanguageToolStripMenuItem, simplifiedChineseToolStripMenuItem, englishToolStripMenuItem })
                item.Checked = (item.Tag.ToString() == System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// Brings menus, toolbars and the title up to date with the project.
        /// </summary>
        public void UpdateState()
        {
            // Runs first because the toolbar buttons below copy the Enabled flags of their menu
            // items.
            UpdatePLCMainMenuState();

            bool isOpen = (LDB != null);
            bool isLadder = isOpen && isLadderFormActive();
            bool isOnline = MainData.OnlineModeFg;

            BnNew.Enabled = MmNew.Enabled;
            BnOpen.Enabled = MmOpen.Enabled;
            BnSave.Enabled = MmSave.Enabled;
            BnPrinter.Enabled = MmPrn.Enabled;
            BnUndo.Enabled = MmUndo.Enabled;
            BnRedo.Enabled = MmRedo.Enabled;
            BnCut.Enabled = MmCut.Enabled;
            BnCopy.Enabled = MmCopy.Enabled;
            BnPaste.Enabled = MmPaste.Enabled;
            BnJump.Enabled = MmJump.Enabled;
            BnRep.Enabled = MmRep.Enabled;
            BnZoomIn.Enabled = isLadder;
            BnZoomOut.Enabled = isLadder;

            BnLadToCode.Enabled = MmLadToCode.Enabled;
            BnLadWin.Enabled = isOpen;
            BnSymDisp.Enabled = isOpen;
            BnSymDisp.Checked = MainData.bShowUserDefDevFlag;
            BnCmtType.Enabled = isOpen;
            BnCmtType.Checked = MainData.bShowDevComFlag;
            BnOnline.Enabled = isOpen;
            BnOnline.Checked = isOnline;
            BnMonitorLad.Enabled = isOpen;
            BnMonitorLad.Checked = MainData.MonitorFlag;
            BnMonitorDev.Enabled = isOpen;
            BnRun.Enabled = isOnline;
            BnStop.Enabled = isOnline;
            BnReadPLC.Enabled = isOpen && !isOnline;
            BnWritePLC.Enabled = isOpen && !isOnline;
            BnFindPrv.Enabled = isLadder;
            BnFindNext.Enabled = isLadder;
            tbSearchText.Enabled = isLadder;

            foreach (ToolStripItem item in LadToolBar.Items)
            {
                // tsbCMP and tsbNCApp are skipped, so they keep the disabled state set in the
                // constructor.
                if (item != tsbCMP && item != tsbNCApp)
                    item.Enabled = isLadder && !isOnline;
            }

            // The caption follows the project state, so the file name disappears once LDB is null.
            FormCaptionSet();
        }
        #endregion
    }
}
