using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CNCNetLib;
using MLCEditor.Properties;

namespace MLCEditor
{
    /// <summary>
    /// Main UI form
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region Save Data when closed mainform

        /// <summary>
        /// Save system envirenment information in current computer.
        /// </summary>
        private void SaveSystemEnvironmentInfo()
        {
            Settings.Default.SystemLanguage = MainData.SysLang;
            Settings.Default.SystemVersion = MainData.MLCVersion;
            // The setting is null until a recent-files list has been saved once, so it is created
            // before use.
            if (Settings.Default.LastFileName == null)
            {
                Settings.Default.LastFileName = new StringCollection();
            }
            // The file is added only if it is not already in the list, so the list holds no
            // duplicates. Re-opening a listed file does not move it to the end.
            if (!String.IsNullOrEmpty(MainData.OpenFilePath) &&
                !Settings.Default.LastFileName.Contains(MainData.OpenFilePath))
            {
                // Keeps at most five recent files by dropping the oldest entry first. For example,
                // with five stored, adding a sixth removes entry 0, then appends.
                if (Settings.Default.LastFileName.Count >= 5)
                { // if project information that open more than 5 times, delete first one
                    Settings.Default.LastFileName.RemoveAt(0);
                }
                Settings.Default.LastFileName.Add(MainData.OpenFilePath);
            }

            Settings.Default.ShowCommentCheck = MainData.bShowDevComFlag;
            Settings.Default.ShowSymbolCheck = MainData.bShowUserDefDevFlag;
            // A minimized window's size is not kept.
            if (this.WindowState != FormWindowState.Minimized)
            {
                Settings.Default.Width = this.Width;
                Settings.Default.Height = this.Height;
            }
            Settings.Default.ZoomSize = MainData.SizeStyle;
            Settings.Default.PromptCommentEdit = MainData.isPromptCommentEdit;
            Settings.Default.CheckMultipleOutput = MainData.CheckMultiOutputInst;
            Settings.Default.CompileCompletedMessage = MainData.isCompileCompletedMessage;
            // ColorList indexes map to settings in a fixed order: 6 is device comment, 7 is
            // segment, 8 is line comment. They are not in sequence, so reordering ColorList needs
            // matching changes here and where the colors are loaded.
            Settings.Default.LadderBackgroundColor = MainData.ColorList[0];
            Settings.Default.LadderColor = MainData.ColorList[1];
            Settings.Default.LadderTextColor = MainData.ColorList[2];
            Settings.Default.LadderSymbolColor = MainData.ColorList[3];
            Settings.Default.LadderCursorColor = MainData.ColorList[4];
            Settings.Default.LadderMonitorColor = MainData.ColorList[5];
            Settings.Default.LadderSegmentColor = MainData.ColorList[7];
            Settings.Default.LadderLineCommentColor = MainData.ColorList[8];
            Settings.Default.LadderDeviceCommentColor = MainData.ColorList[6];
            Settings.Default.LadderValueColor = MainData.ColorList[9];
            Settings.Default.LadderNCSpecialDeviceColor = MainData.ColorList[10];
            Settings.Default.LadderMLCSpecialDeviceColor = MainData.ColorList[11];
            // Stores the active UI culture, so InitUICulture restores the chosen language on the
            // next start.
            Settings.Default.UserUICulture = Thread.CurrentThread.CurrentUICulture.Name;
            Settings.Default.TransferComment = MainData.bMLCTransferComment;
            Settings.Default.LocalIPAddr = MainData.DefaultLocalIP;
            Settings.Default.CNCIPAddr = MainData.DefaultCNCIP;
            Settings.Default.Save();
        }
        #endregion

        #region Edit's Events
        /// <summary>
        /// Closing Mainform Event
        /// </summary>
        /// <param name="sender">Closing object</param>
        /// <param name="e">Mean closing mess</param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing goes ahead unless the user cancels the save prompt or the chosen save fails.
            e.Cancel = false;
            StringBuilder OutMess = new StringBuilder();
            if (MainData.DataChangeFg)
            {
                OutMess.Append(MainData.rmLang.GetString("want to save")+" "+MainData.GmcName+" ?");
                DialogResult ret = MessageBox.Show(OutMess.ToString(), MainData.rmLang.GetString("Confirm"),
                                                  MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (ret == DialogResult.Yes)
                {
                    // If saving fails, the form stays open so unsaved changes are not lost.
                    if (!SaveFile())
                        e.Cancel = true;
                }
                else if (ret == DialogResult.Cancel)
                    e.Cancel = true;
            }
            
            // The pin timer is stopped and disposed before the online session is closed and
            // settings are saved, so no further auto-collapse work is queued during shutdown. This
            // is skipped when e.Cancel was set above, so a cancelled close keeps the timer.
            if (!e.Cancel)
            {
                timer1.Enabled = false;
                timer1.Stop();
                timer1.Dispose();
                // If the editor is still online, the session is stopped before closing, so the
                // controller connection is not left open.
                if(MainData.OnlineModeFg)
                {   // On closing if is online, force to close.
                    LDB.MLCMonitor.OnlineStop();
                }
            }

            // Preferences are saved on every close attempt, including a cancelled one.
            SaveSystemEnvironmentInfo();
        }

        /// <summary>
        /// Ladder editor form invoked.
        /// </summary>
        /// <param name="sender">Invoking object</param>
        /// <param name="e">Mean invoking mess</param>
        private void MmLadWin_Click(object sender, EventArgs e)
        {
            BnLadWin_Click(sender, e);
        }

        /// <summary>
        /// Convert device comment between traditional chinese and simple chinese 
        /// </summary>
        /// <param name="sender">comment type object</param>
        /// <param name="e">Mean comment changed mess</param>
        private void MmCmtType_Click(object sender, EventArgs e)
        {
            BnCmtType_Click(sender, e);
        }

        /// <summary>
        /// Select ladder's all item.
        /// </summary>
        /// <param name="sender">Select all item object</param>
        /// <param name="e">Mean selecting all item mess</param>
        private void MmSelAll_Click(object sender, EventArgs e)
        {
            // Only acts when the ladder editor is the active MDI child, so the command does not
            // apply to another window.
            if (LdForm != null && !LdForm.IsDisposed &&
                ActiveMdiChild != null &&
                String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                LdForm.PopSelectAll_Click(sender, e);
            }

        }

        /// <summary>
        /// Delete ladder's vline.
        /// </summary>
        /// <param name="sender">delete vline object</param>
        /// <param name="e">Mean deleting vline mess</param>
        private void MmDelVline_Click(object sender, EventArgs e)
        {
            if (LdForm != null && !LdForm.IsDisposed &&
                ActiveMdiChild != null &&
                String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                LdForm.PopDelVline_Click(sender, e);
            }
        }

        /// <summary>
        /// Assign ladder's start point
        /// </summary>
        /// <param name="sender">Assign ladder's start point object</param>
        /// <param name="e">Mean assigning ladder's start point mess</param>
        private void MmJump_Click(object sender, EventArgs e)
        {
            if (LdForm != null && !LdForm.IsDisposed &&
                ActiveMdiChild != null &&
                String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                CommandEditDialog m_Dlg_Edit =
                    new CommandEditDialog(LDB, InputCmdType.LadderGoToLine);
                m_Dlg_Edit.tb_InputCmd.Clear();
                m_Dlg_Edit.ShowDialog();
            }
        }

        /// <summary>
        /// Edit ladder's device comment
        /// </summary>
        /// <param name="sender">Edit device comment object</param>
        /// <param name="e">Mean editing device comment mess</param>
        private void MmDevCmt_Click(object sender, EventArgs e)
        {
            if (LdForm != null && !LdForm.IsDisposed &&
                ActiveMdiChild != null &&
                String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                LdForm.PopDevCmt_Click(sender, e);
            }
        }

        /// <summary>
        /// Ladder's ZoomIn event
        /// </summary>
        /// <param name="sender">ZoomIn object</param>
        /// <param name="e">Mean ZoomIn mess</param>
        private void MmZoomIn_Click(object sender, EventArgs e)
        {
            if (LdForm != null && !LdForm.IsDisposed &&
                ActiveMdiChild != null &&
                String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                LdForm.LDB.LadderZoomInAction();   // Cursor's ZoomIn
                LdForm.Invalidate();          // Refresh cursor's picture.
            }

            // Runs even without an active ladder form, so the status bar always reflects the
            // current zoom.
            UpdateState();                    // Refresh state about ladder's size percentage.
        }

        /// <summary>
        /// Ladder's ZoomOut event
        /// </summary>
        /// <param name="sender">ZoomOut object</param>
        /// <param name="e">Mean ZoomOut mess</param>
        private void MmZoomOut_Click(object sender, EventArgs e)
        {
            if (LdForm != null && !LdForm.IsDisposed &&
                ActiveMdiChild != null &&
                String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                LdForm.LDB.LadderZoomOutAction();
                LdForm.Invalidate();
            }

            UpdateState();
        }

        /// <summary>
        /// Show the about dialog
        /// </summary>
        /// <param name="sender">About object</param>
        /// <param name="e">Mean about mess</param>
        private void MmAbout_Click(object sender, EventArgs e)
        {
            AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog();
            aboutBox.Dispose();
        }
        #endregion

        #region Setting Event

        /// <summary>
        /// Fix ladder's size with window's size
        /// </summary>
        /// <param name="sender">MatchSize object</param>
        /// <param name="e">Mean MatchSize mess</param>
        private void MmMatchSize_Click(object sender, EventArgs e)
        {
            // Items from index 3 onward are the zoom choices; the first three entries are skipped
            // when clearing checks.
            for (int i = 3; i < MmWinSize.DropDownItems.Count; ++i)
            {
                (MmWinSize.DropDownItems[i] as ToolStripMenuItem).Checked = false;
            }

            (sender as ToolStripMenuItem).Checked = true;

            // Fit cursor's window's size with ladder editor window
            if (LdForm != null && !LdForm.IsDisposed &&
                ActiveMdiChild != null &&
                String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                LdForm.LDB.LadderAutoZoomAction();  // Cursor auto Zoom with window's size
                LdForm.Invalidate();           // Refresh cursor's picture
            }

        }

        /// <summary>
        /// Fix ladder's zoomPercentage with 50%
        /// </summary>
        /// <param name="sender">Size50 object</param>
        /// <param name="e">Mean Size50 mess</param>
        private void Size50_Click(object sender, EventArgs e)
        {
            for (int i = 3; i < MmWinSize.DropDownItems.Count; ++i)
            {
                (MmWinSize.DropDownItems[i] as ToolStripMenuItem).Checked = false;
            }

            (sender as ToolStripMenuItem).Checked = true;

            // Zoom cursor's size with sender's tag value
            if (LdForm != null && !LdForm.IsDisposed &&
                ActiveMdiChild != null &&
                String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                // The Tag holds the zoom value, which is converted to UInt16; a non-numeric Tag
                // throws here.
                LdForm.LDB.LadderZoomToAction(Convert.ToUInt16((sender as ToolStripMenuItem).Tag));
                LdForm.Invalidate();
            }
        }
        #endregion

        #region View Event

        private void MmToolBar_DropDownOpening(object sender, EventArgs e)
        {
            MmLadTool.Checked = LadToolBar.Visible;
            MmPLCTool.Checked = PLCToolBar.Visible;
            MmEditTool.Checked = CommonBar.Visible;
            MmStatusBar.Checked = MainStatusStrip.Visible;
        }

        private void MmEditTool_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = this.MmEditTool;
            menu.Checked = !menu.Checked;

            CommonBar.Visible = MmEditTool.Checked;
        }

        private void MmPLCTool_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = this.MmPLCTool;
            menu.Checked = !menu.Checked;

            PLCToolBar.Visible = MmPLCTool.Checked;
        }

        private void MmLadTool_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = this.MmLadTool;
            menu.Checked = !menu.Checked;

            LadToolBar.Visible = MmLadTool.Checked;
        }

        private void MmStatusBar_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = this.MmStatusBar;
            menu.Checked = !menu.Checked;

            MainStatusStrip.Visible = MmStatusBar.Checked;
        }

        private void ViewMenu_DropDownOpening(object sender, EventArgs e)
        {
            MmOutputWin.Checked = pal_OutputMsg.Visible;
        }

        private void MmOutputWin_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = this.MmOutputWin;
            menu.Checked = !menu.Checked;

            splitter_OutputWin.Visible = MmOutputWin.Checked;
            pal_OutputMsg.Visible = MmOutputWin.Checked;
        }
        #endregion


        #region Language Function

        /// <summary>
        /// Init environment language.
        /// </summary>
        private void InitUICulture()
        {
            string uiCulture;
            if (String.IsNullOrEmpty(Settings.Default.UserUICulture))
                uiCulture = Thread.CurrentThread.CurrentUICulture.Name; // system setting
            else
                uiCulture = Settings.Default.UserUICulture;  // user's history setting

            // Only these three cultures have interface resources; any other system or stored
            // culture falls back to en-US.
            if (!uiCulture.Equals("zh-CHT") && !uiCulture.Equals("en-US") &&
                !uiCulture.Equals("zh-CHS"))  // If not pointed language environment, default with en-US
                uiCulture = "en-US";

            CultureInfo newCulture = new CultureInfo(uiCulture);
            // Must run before forms load their localized resources, since it sets the culture that
            // the resource lookup uses.
            Thread.CurrentThread.CurrentUICulture = newCulture;
        }


        /// <summary>
        /// Change system environment which contaminated MainForm and subform's environment.
        /// </summary>
        /// <param name="LangStr"> language parameter</param>
        private void ChangEenvironmentLanguage(string LangStr)
        {
            ChangeLanguage Lnguage = new ChangeLanguage();
            // The main form is relocalized first, then each open MDI child, so every open window
            // shows the new language.
            Lnguage.Apply(this, LangStr);
            foreach (Form childForm in this.MdiChildren)
            {
                Lnguage.Apply(childForm, LangStr);
                childForm.Update();
            }

            UpdatePLCMainMenuState();   // Update MainMenu's state
            MainStatusStrip_SizeItem_Update(MainData.MLCCodeSize);

            if (LDB != null)
                LDB.MainStatusStrip_ModeItem_Update(MainData.InsertMode);

            // The message ResourceManager is rebuilt after the culture change, so later dialogs
            // use the new language.
            MainData.rmLang = new ResourceManager("MLCEditor.MessageResources.Message",
                                            Assembly.GetExecutingAssembly());
            FormCaptionSet();
        }

        /// <summary>
        /// Traditional Chinese
        /// </summary>
        /// <param name="sender"> Set Traditional Chinese Command</param>
        /// <param name="e">Mean set Traditional Chinese mess.</param>
        private void traditionalLanguageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem current = sender as ToolStripMenuItem;
            // The menu item's Tag holds the culture name passed on to ChangeLanguage.
            ChangEenvironmentLanguage(current.Tag.ToString());
            // The project tree is rebuilt so its node captions are relocalized too.
            ProjTreeInit(MainData.OpenFilePath);
            ProjTreeUpdate();
        }

        /// <summary>
        /// English
        /// </summary>
        /// <param name="sender">Set English Command</param>
        /// <param name="e">Mean set English mess.</param>
        private void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem current = sender as ToolStripMenuItem;
            ChangEenvironmentLanguage(current.Tag.ToString());
            ProjTreeInit(MainData.OpenFilePath);
            ProjTreeUpdate();
        }

        /// <summary>
        /// Simple Chinese
        /// </summary>
        /// <param name="sender">Set Simple Chinese Command</param>
        /// <param name="e">Mean set Simple Chinese mess.</param>
        private void simplifiedChineseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem current = sender as ToolStripMenuItem;
            ChangEenvironmentLanguage(current.Tag.ToString());
            ProjTreeInit(MainData.OpenFilePath);
            ProjTreeUpdate();
        }
        #endregion

        #region Device Search Function

        /// <summary>
        /// Search device's previous time
        /// </summary>
        /// <param name="sender">Search device's previous Object</param>
        /// <param name="e">Mean search device's previous mess.</param>
        private void MmFindPrv_Click(object sender, EventArgs e)
        {
            List<string> DevNamelist = new List<string>();
            int xpos, ypos;

            xpos = LDB.mem_x;
            ypos = LDB.mem_y;

            // An empty search box is filled with the device under the cursor, which becomes the
            // search term.
            if (String.IsNullOrEmpty(tbSearchText.Text))
            {
                tbSearchText.Text = LDB.ConvertLadderTokentoDevName(LDB.mem_x, LDB.mem_y); // mem_x : 光標所在的X座標,
                                                                                   // mem_y : 光標所在的Y座標,
            }
            DevNamelist.Add(tbSearchText.Text);

            // Back search and move cursor to target position        
            if (LDB.LadderEdit.LadderSearchforDevice(DevNamelist, (byte)0, ref xpos, ref ypos, false) != -1)
            {
                LDB.MoveCurrsortoPostion(xpos, ypos);
            }
        }

        /// <summary>
        /// Search device's next time
        /// </summary>
        /// <param name="sender">Search device's next Object</param>
        /// <param name="e">Mean search device's next mess.</param>
        private void MmFindNext_Click(object sender, EventArgs e)
        {
            List<string> DevNamelist = new List<string>();
            int xpos, ypos;

            xpos = LDB.mem_x;
            ypos = LDB.mem_y;

            if (String.IsNullOrEmpty(tbSearchText.Text))
            {
                tbSearchText.Text = LDB.ConvertLadderTokentoDevName(LDB.mem_x, LDB.mem_y); // mem_x : 光標所在的X座標,
                                                                               // mem_y : 光標所在的Y座標,
            }
            DevNamelist.Add(tbSearchText.Text);

            // Forward search and move cursor to target position
            if (LDB.LadderEdit.LadderSearchforDevice(DevNamelist, (byte)0, ref xpos, ref ypos, true) != -1)
            {
                LDB.MoveCurrsortoPostion(xpos, ypos);
            }
        }
        #endregion

        #region Display Device Symbol Name Function

        /// <summary>
        /// Display/Hit device's symbol
        /// </summary>
        /// <param name="sender">Whether show symbol object</param>
        /// <param name="e">Mean showing devide's symbol mess or hitting mess.</param>
        private void symbolModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BnSymDisp_Click(sender, e);
        }
        #endregion

        #region OutputWindow's Event
        /// <summary>
        /// User double clicking compiling error message in output window, move cursor to the line where error excureted.
        /// </summary>
        /// <param name="sender">User doubling clicking object</param>
        /// <param name="e">Mean user doubling clicking mess</param>
        private void lb_OutputMsg_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only the second output line (index 1) jumps to the compile error, and only when an
            // error line is recorded (not -1).
            if (lb_OutputMsg.SelectedIndex == 1)
                if (LDB.CompileErrStartLine != -1)
                {
                    LDB.MoveCurrsortoPostion(LDB.CompileErrStartLine, LDB.mem_y);
                }
        }

        /// <summary>
        /// OutputWindow draw output result.
        /// </summary>
        /// <param name="sender">OutputWindows drawing object</param> 
        /// <param name="e">Mean OutputWindow's drawing mess</param>
        private void lb_OutputMsg_DrawItem(object sender, DrawItemEventArgs e)
        {
            ListBox brushListBox = (ListBox)sender;     // 輸出訊息有複數行
            if (brushListBox.Items.Count > 0 && e.Index >= 0)
            {
                string sTemp = brushListBox.Items[e.Index].ToString();
                // Extracts the text between '[' and ']' as the message tag. For example, "[
                // Warning ] x" gives "Warning".
                if (sTemp.IndexOf("]") >= 0)
                {
                    sTemp = sTemp.Remove(sTemp.IndexOf("]"));
                    sTemp = sTemp.Substring(sTemp.IndexOf("[") + 1);
                    sTemp = sTemp.Trim();
                }

                Font DrawFont = new Font(Font.Name, 10);
                Rectangle stateRect = new Rectangle(0, 0, brushListBox.Width, brushListBox.Height);
                // Items tagged with the localized "Warning" are drawn in black; everything else,
                // errors included, is drawn in red. Only red items draw the focus rectangle.
                if (String.Compare(MainData.rmLang.GetString("Warning"), sTemp) == 0)
                {
                    e.Graphics.DrawString(brushListBox.Items[e.Index].ToString(), DrawFont, Brushes.Black,
                                          e.Bounds);
                }
                else
                {
                    e.Graphics.DrawString(brushListBox.Items[e.Index].ToString(), DrawFont, Brushes.Red,
                                          e.Bounds);
                    if (brushListBox.SelectedIndex == e.Index)
                    {
                        e.DrawFocusRectangle();
                    }
                }
            }
        }
        #endregion


        #region Comment Transfer Function

        /// <summary>
        /// Change comment from 'simple chinese' to 'transditional chinese'.
        /// </summary>
        /// <param name="sender">Change comment Object</param>
        /// <param name="e">Mean change comment mess</param>
        private void simplifiedChineseTransdionalChineseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LDB.Comment.changeCommentBetweenTraAndSim(true);   // change simple chinese to transditional chinese.

            if (LdForm != null && !LdForm.IsDisposed)
            {
                LdForm.Invalidate();
            }

            UpdateState();
        }

        /// <summary>
        /// Change comment from 'transditional chinese' to 'simple chinese'.
        /// </summary>
        /// <param name="sender">Change comment Object</param>
        /// <param name="e">Mean change comment mess</param>
        private void transditionalChineseSimplifiedChineseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LDB.Comment.changeCommentBetweenTraAndSim(false);   // change transditional chinese to simple chinese

            if (LdForm != null && !LdForm.IsDisposed)
            {
                LdForm.Invalidate();
            }

            UpdateState();
        }
        #endregion


        #region General Setting Function

        /// <summary>
        /// Setting general option like color, backup-file and default path.
        /// </summary>
        /// <param name="sender">Option setting Object</param>
        /// <param name="e">Mean change option mess</param>
        private void optionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OptionDialog Dlg_Option = new OptionDialog();

            Dlg_Option.ShowDialog();
        }
        #endregion


        // 本函數用於傳送資料到CNC.
        /// <summary>
        /// Transmitting parameters to CNC
        /// </summary>
        /// <param name="sender">Transmitting information Object</param>
        /// <param name="e">Mean transmitting network mess</param>
        private void MmTrans_Click(object sender, EventArgs e)
        {
            TransferForm m_Trans_Form = new TransferForm(TransferType.PCtoCNC);

            m_Trans_Form.ShowDialog();
        }

        /// <summary>
        /// Setting network
        /// </summary>
        /// <param name="sender">Network Object</param>
        /// <param name="e">Mean setting network mess</param>
        private void networkToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            FormNetwork formNetwork = new FormNetwork(this);

            formNetwork.ShowDialog();
        }

        /// <summary>
        /// Communication Setting for target CNC IP.
        /// </summary>
        /// <param name="sender">Target CNC information Object</param>
        /// <param name="e">Mean Communication Setting mess</param>
        private void MmCommSet_Click(object sender, EventArgs e)
        {
            CommunicationSettingForm post = new CommunicationSettingForm();
            post.ShowDialog();
        }

        /// <summary>
        /// Read'PLC`'s bytecode from CNC,
        /// </summary>
        /// <param name="sender">Reading PLC's bytecode Object</param>
        /// <param name="e">Mean reading PLC's bytecode network mess</param>
        private void BnReadPLC_Click(object sender, EventArgs e)
        {
            TransferForm Trans_Form = new TransferForm(TransferType.CNCtoPC);

            Trans_Form.ShowDialog();

            UpdateState();
        }

        /// <summary>
        /// Tranfer ladder bytecode to CNC
        /// </summary>
        /// <param name="sender">Transmitting ladder bytecode Object</param>
        /// <param name="e">Mean transmitting ladder bytecode network event</param>      
        private void BnWritePLC_Click(object sender, EventArgs e)
        {
            TransferForm Trans_Form = new TransferForm(TransferType.PCtoCNC);

            Trans_Form.ShowDialog();

            UpdateState();
        }

        /// <summary>
        /// Printing ladder code 
        /// </summary>
        /// <param name="sender">Printing ladder code Object</param>
        /// <param name="e">Mean printing ladder code event</param>
        private void MmPrn_Click(object sender, EventArgs e)
        {
            PrintSetupDialog post = new PrintSetupDialog(LDB);

            post.ShowDialog();
        }

        #region Online Function


        /// <summary>
        /// Starting/closing online function
        /// </summary>
        /// <param name="sender">Open/close online Object</param>
        /// <param name="e">Mean opening/closing online event</param>        
        private void BnOnline_Click(object sender, EventArgs e)
        {
            // The flag flips first and is reset to false if starting the online session fails, so
            // it only stays true for a live connection.
            MainData.OnlineModeFg = !MainData.OnlineModeFg;

            if (MainData.OnlineModeFg)
            {
                if (!LDB.MLCMonitor.OnlineStart())
                    MainData.OnlineModeFg = false;
            }
            else
                MainMonitor.OnlineStop();

            if (LdForm != null && !LdForm.IsDisposed &&
                ActiveMdiChild != null &&
                String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                LdForm.Invalidate();
            }

            UpdateState();
        }


        /// <summary>
        /// Start monitoring ladder bytecode in CNC
        /// </summary>
        /// <param name="sender">Start monitoring CNC Object</param>
        /// <param name="e">Mean start monitoring CNC event</param>
        private void BnMonitorLad_Click(object sender, EventArgs e)
        {
            // The flag flips before the attempt. Monitoring also opens an online session, and both
            // flags are cleared if either step fails.
            MainData.MonitorFlag = !MainData.MonitorFlag;

            if (MainData.MonitorFlag)
            {
                if (LDB.MLCMonitor.OnlineStart())
                {           // Start online communication
                    if (LDB.MLCMonitor.LadderMonitorStart())
                    {    // Start monitoring
                        MainData.OnlineModeFg = true;            // Change state
                    }
                    else
                    {
                        MainData.MonitorFlag = false;
                        MainData.OnlineModeFg = false;
                    }
                }
                else
                {
                    MainData.MonitorFlag = false;
                    // The error box appears only when the online session itself cannot start; a
                    // failure to start monitoring clears the flags without a message.
                    MessageBox.Show(MainData.rmLang.GetString("Operating forbidden"),
                                        MainData.rmLang.GetString("Error"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                }
            }
            else
            {
                LDB.MLCMonitor.LadderMonitorStop();          // Stop monitoring
            }

            if (LdForm != null && !LdForm.IsDisposed &&
                ActiveMdiChild != null &&
                String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                LdForm.Invalidate();
            }

            UpdateState();
        }

        /// <summary>
        /// Display Device Data in decimal system
        /// </summary>
        /// <param name="sender">Display in decimal format Object</param>
        /// <param name="e">Mean displaying Data in decimal format event</param>      
        private void Dig10_Click(object sender, EventArgs e)
        {
            // Every item under MmDigType is cast to ToolStripMenuItem; a separator there would
            // throw.
            foreach (ToolStripMenuItem MenuItem in MmDigType.DropDownItems)
            {
                MenuItem.Checked = false;
            }

            (sender as ToolStripMenuItem).Checked = true;

            // The ladder view is repainted so monitored values are redrawn in the new number
            // format.
            MainData.MonitorDataFormat = eMonitFormat.DEC_FORMAT;

            if (LdForm != null && !LdForm.IsDisposed &&
               ActiveMdiChild != null &&
               String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                LdForm.Invalidate();
            }
        }

        /// <summary>
        /// Display Device Data in unsigned decimal system
        /// </summary>
        /// <param name="sender">Display device data in unsigned decimal format Object</param>
        /// <param name="e">Mean displaying data in unsigned decimal format event</param> 
        private void UnsignedDig10_Click(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem MenuItem in MmDigType.DropDownItems)
            {
                MenuItem.Checked = false;
            }

            (sender as ToolStripMenuItem).Checked = true;

            MainData.MonitorDataFormat = eMonitFormat.DEC_NONSGLFORMAT;

            if (LdForm != null && !LdForm.IsDisposed &&
               ActiveMdiChild != null &&
               String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                LdForm.Invalidate();
            }
        }

        /// <summary>
        /// Display Device Data in hex system
        /// </summary>
        /// <param name="sender">Display Device Data in hex format Object</param>
        /// <param name="e">Mean displaying Device Data in hex format event</param>         
        private void Dig16_Click(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem MenuItem in MmDigType.DropDownItems)
            {
                MenuItem.Checked = false;
            }

            (sender as ToolStripMenuItem).Checked = true;

            MainData.MonitorDataFormat = eMonitFormat.HEX_FORMAT;

            if (LdForm != null && !LdForm.IsDisposed &&
               ActiveMdiChild != null &&
               String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                LdForm.Invalidate();
            }
        }

        /// <summary>
        /// Display Device Data in float type
        /// </summary>
        /// <param name="sender">Display Device Data in float type Object</param>
        /// <param name="e">Mean displaying Device Data in float type event</param> 
        private void folatToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem MenuItem in MmDigType.DropDownItems)
            {
                MenuItem.Checked = false;
            }

            (sender as ToolStripMenuItem).Checked = true;

            MainData.MonitorDataFormat = eMonitFormat.FLOAT_FORMAT;

            if (LdForm != null && !LdForm.IsDisposed &&
               ActiveMdiChild != null &&
               String.Compare(ActiveMdiChild.Name, LdForm.Name) == 0)
            {
                LdForm.Invalidate();
            }
        }

        /// <summary>
        /// Enter to run mode
        /// </summary>
        /// <param name="sender">Enter to run mode Object</param>
        /// <param name="e">Mean Entering to run mode event</param>
        private void MmRun_Click(object sender, EventArgs e)
        {
            // Running the controller program needs explicit confirmation, since it changes the
            // machine's state.
            if (MessageBox.Show(MainData.rmLang.GetString("Run MLC confirmed! Do you wish to continue?"), MainData.rmLang.GetString("Warning"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                LDB.MLCMonitor.MLC_RUN();
        }

        /// <summary>
        /// Enter to Stop mode
        /// </summary>
        /// <param name="sender">Enter to stop mode Object</param>
        /// <param name="e">Mean Entering to stop mode event</param>   
        private void MmStop_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(MainData.rmLang.GetString("Stop MLC confirmed! Do you wish to continue?"), MainData.rmLang.GetString("Warning"),MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                LDB.MLCMonitor.MLC_STOP();
        }

        /// <summary>
        /// View all bit type device state
        /// </summary>
        /// <param name="sender">Display bit type device state Object</param>
        /// <param name="e">Mean displaying bit type device state event</param>  
        private void MmViewBit_Click(object sender, EventArgs e)
        {
            // Only one instance is kept; it is recreated after being closed and disposed.
            if(BitDeviceForm == null || BitDeviceForm.IsDisposed)
            {
                BitDeviceForm = new BitDeviceMonitorForm();
                BitDeviceForm.MdiParent = this;
            }
            BitDeviceForm.Show();
            BitDeviceForm.Focus();
        }

        /// <summary>
        /// View all word type device state
        /// </summary>
        /// <param name="sender">Display word type device state Object</param>
        /// <param name="e">Mean displaying word type device state event</param>          
        private void MmViewReg_Click(object sender, EventArgs e)
        {
            if (RegDeviceForm == null || RegDeviceForm.IsDisposed)
            {
                RegDeviceForm = new RegisterDeviceMonitorForm();
                RegDeviceForm.MdiParent = this;
            }
            RegDeviceForm.Show();
            RegDeviceForm.Focus();
        }

        #endregion

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            string str = "";

            if (e.Data.GetDataPresent("FileNameW"))
            {
                string[] FilePathArray = (e.Data.GetData("FileNameW")) as string[];

                // Only the first dropped file is taken.
                str = FilePathArray[0]; // 只打開第一個檔案

                e.Effect = DragDropEffects.All;
            }

            // Shows the dropped path, or an empty string when no file names were dropped.
            MessageBox.Show(str);
        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }

        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DeviceForm == null || DeviceForm.IsDisposed)
            {
                DeviceForm = new DeviceMonitorForm(LDB);
                DeviceForm.MdiParent = this;
            }
            DeviceForm.Show();
            DeviceForm.Focus();
        }

        private void deviceSwapBySymbolToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DevSwapForm == null || DevSwapForm.IsDisposed)
                DevSwapForm = new DeviceSwapForm(LDB);

            // MdiParent is set on every call, including when the existing form is reused.
            DevSwapForm.MdiParent = this;
            DevSwapForm.Show();
            DevSwapForm.Activate();
        }

        // 設定固定TabControl
        private void pinToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // pin.Checked has already been toggled when this handler runs. While it is checked,
            // the panel auto-collapses: timer1 polls the cursor position.
            if (pin.Checked == true)
            {
                pin.Image = imgList.Images["Pinleft.png"];
                tabControl1.Alignment = TabAlignment.Left;
                timer1.Start();
                timer1.Enabled = true;

            }
            else
            {
                timer1.Stop();
                timer1.Enabled = false;

                pin.Image = imgList.Images["Pin.png"];
                tabControl1.Alignment = TabAlignment.Bottom;
            }

            // Assumes treeView1 always has a root node; with an empty tree this indexing throws.
            treeView1.Nodes[0].Expand();
        }

        // 設定Container自動收合
        private void DoCollapsed(object tabRect)
        {
            if (pin.Checked == true)
            {
                // Target width is the width of tab 0's header, so only the tab strip stays visible
                // after collapsing.
                int fixw = ((Rectangle)tabRect).Width; // 未選取時的map宽度
                int w = tabControl1.ClientSize.Width;
                int h = tabControl1.ClientSize.Height;

                // The shrink runs in about 30 steps of w/30 pixels, with at least 1 pixel per
                // step. For example, a 300-pixel client width gives steps of 10.
                int step = w / 30;
                if (step < 1)
                    step = 1;
                // The last step clamps to fixw, so the width never ends below the tab header
                // width. If the panel is already at or below fixw, nothing happens.
                while (fixw < w)
                {
                    w -= step;
                    if (fixw < w)
                    {
                        TabCtrlUIUpdate(tabControl1, new Size(w, h));
                    }
                    else
                    {
                        TabCtrlUIUpdate(tabControl1, new Size(fixw, h));
                    }
                }
            }
        }

        // 設定Container自動展開
        private void DoExtend(object obj)
        {
            if (pin.Checked == true)
            {
                int fixw = ProjectContainerWidth;
                int w = tabControl1.ClientSize.Width;
                int h = tabControl1.ClientSize.Height;

                // Step is a thirtieth of the remaining gap to ProjectContainerWidth. For example,
                // 60 to 300 gives steps of 8. A negative or zero gap still gives step 1, but then
                // the loop does not run because fixw is not greater than w.
                int step = (ProjectContainerWidth - w) / 30;
                if (step < 1)
                    step = 1;
                // Expands until the width reaches ProjectContainerWidth, with the last step
                // clamped so it never overshoots.
                while (fixw > w)
                {
                    w += step;
                    if (fixw > w)
                    {
                        TabCtrlUIUpdate(tabControl1, new Size(w, h));
                    }
                    else
                    {
                        TabCtrlUIUpdate(tabControl1, new Size(fixw, h));
                    }
                }
            }
        }

        private void tabControl1_MouseEnter(object sender, EventArgs e)
        {

        }

        private void tabControl1_MouseLeave(object sender, EventArgs e)
        {

        }

        private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Remembers the width the user dragged to; DoExtend expands back to this width.
            ProjectContainerWidth = tabControl1.Size.Width;
            iMousePosX = Cursor.Position.X;
        }

        private delegate void TabCtrlUICallBack(Control ctl, Size newSize);
        /// <summary>
        /// Called from thread-pool workers by DoCollapsed and DoExtend, so resizing is marshalled
        /// onto the UI thread through Invoke. Every exception is swallowed, which includes the one
        /// thrown if the form is gone while a worker is still running.
        /// </summary>
        private void TabCtrlUIUpdate(Control ctl, Size newSize)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    TabCtrlUICallBack d = new TabCtrlUICallBack(TabCtrlUIUpdate);
                    // Invoke blocks the worker until the UI thread has applied this size, so each
                    // animation step is drawn in order.
                    this.Invoke(d, new object[] { ctl, newSize });
                }
                else
                {
                    if (ctl != null)
                    {
                        ctl.Size = newSize;
                    }
                }
            }
            catch
            {
            }
        }

        private void splitter1_MouseEnter(object sender, EventArgs e)
        {
            iMousePosX = Cursor.Position.X;
            if (pin.Checked == true)
            {
                // Expanding runs on a pool thread so the loop of sized steps does not block this
                // handler. Each step is still applied on the UI thread.
                ThreadPool.QueueUserWorkItem(new WaitCallback(DoExtend));
            }

        }

        private void splitter1_MouseLeave(object sender, EventArgs e)
        {

        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moves the shared msPin control onto the newly selected page, since a control can
            // have only one parent. If SelectedIndex is -1, indexing TabPages throws.
            tabControl1.TabPages[tabControl1.SelectedIndex].Controls.Add(msPin);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            if (pin.Checked == true)
            {
                Point location = tabControl1.PointToScreen(new Point(0, 0));

                // Collapse starts only when the cursor is right of the panel plus splitter, or
                // above or below the panel. Each tick that sees this queues a fresh collapse
                // worker, so several can run at once while the cursor stays outside.
                if (location.X + tabControl1.Size.Width + splitter1.Size.Width < Cursor.Position.X || // X 軸超過邊界
                    (location.Y > Cursor.Position.Y || (location.Y + tabControl1.ClientSize.Height) < Cursor.Position.Y)) // 與map y軸對齊
                {
                    Rectangle tabRect = tabControl1.GetTabRect(0);
                    // The first tab's rectangle is boxed as the worker state. Its width is the
                    // collapsed width DoCollapsed shrinks to.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(DoCollapsed), tabRect);
                }
            }
        }
    }
}
