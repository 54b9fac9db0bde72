/*
 * Builds and drives the parameter display of the form: one tab per group, one list view moved onto
 * whichever tab page is selected, a text box laid over a cell for in-place editing, and a color
 * dialog for values stored as 16-bit colors. Load wires the scroll and wheel callbacks, parses the
 * alarm descriptions and shows the first tab. InitializeFont builds the tabs and fixes the indices
 * of the special tabs by counting back from the last tab. Double-clicking a cell fills
 * lvSubItemEdit and m_strTempOrg for the edit; scrolling hides the edit box and raises
 * DoSyncViewScroll; closing with unsaved changes asks whether to save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ScreenLibrary;
using System.Timers;
using ClassLBSelfIOChecker;
using ICSharpCode.SharpZipLib.Zip;

namespace ParamEditor
{
    public partial class FormOrg : Form
    {
        /// <summary>
        /// Rebuilds the tabs from m_Groups.GroupName and applies the global font, then redraws the
        /// selected tab; m_listColumnWidth gets one empty dictionary per tab, so its positions line
        /// up with the tab indices.
        /// </summary>
        public void InitializeFont()
        {
            int nCount = 1;

            this.Font = GlobalParam.font;
            foreach (Control ct in this.Controls)
            {
                ct.Font = GlobalParam.font;
            }

            textBoxMsg.Font = GlobalParam.font;
            tabControl1.Font = GlobalParam.font;

            listView1.Font = GlobalParam.font;
            listView1.FullRowSelect = true;
            m_colorDefault = SystemColors.Control;

            textBoxEdit.Parent = listView1;

            // Clearing first makes repeated calls replace the tabs and column-width entries
            // instead of appending to them.
            tabControl1.TabPages.Clear();
            m_listColumnWidth.Clear();
            for (int i = 0; i < m_Groups.GroupName.Count; ++i)
            {
                tabControl1.TabPages.Add(m_Groups.GroupName[i]);
                m_listColumnWidth.Add(new Dictionary<int, int>());
            }
			// The special tabs are the last ones, taken from the end backwards: postfix nCount++
			// uses 1 for Version, 2 for EquipInfo, and so on. With 20 tabs and SeriesType 1:
			// Version 19, EquipInfo 18, RIO 17, Alarm 16, ChannelInfo 15, MLC M 14, MLC D 13,
			// Cutter 12, GCoord 11, Extended 10, HoldVar 9, EquipVar 8, UserVar 7, Servo 6.
			nCount = 1;
            m_nVersionTabIndex = tabControl1.TabPages.Count - nCount++;
            m_nEquipInfoTabIndex = tabControl1.TabPages.Count - nCount++;
            m_nRIOTabIndex = tabControl1.TabPages.Count - nCount++;
            m_nAlarmTabIndex = tabControl1.TabPages.Count - nCount++;
            m_nChannelInfoTabIndex = tabControl1.TabPages.Count - nCount++;
            m_MLCHoldVar_M_TabIndex = tabControl1.TabPages.Count - nCount++;
			m_MLCHoldVar_D_TabIndex = tabControl1.TabPages.Count - nCount++;


            // The series adds no cutter tab, one cutter tab (1) or three lathe cutter tabs (2),
            // which moves every tab index after it. Cutter indices for a series that does not use
            // them are not set here.
            if (GlobalParam.SeriesType == 1)
            {
                m_nCutterInfoTabIndex = tabControl1.TabPages.Count - nCount++;
            }
            else if (GlobalParam.SeriesType == 2)
            {
                m_nLatheCutterPointTabIndex = tabControl1.TabPages.Count - nCount++;
                m_nLatheCutterWearTabIndex = tabControl1.TabPages.Count - nCount++;
                m_nLatheCutterOffsetTabIndex = tabControl1.TabPages.Count - nCount++;
            }
            m_nGCoordTabIndex = tabControl1.TabPages.Count - nCount++;
            m_nExtendedVarTabIndex = tabControl1.TabPages.Count - nCount++;
            m_nHoldVarTabIndex = tabControl1.TabPages.Count - nCount++;             // holding variable data index
            m_nEquipVarTabIndex = tabControl1.TabPages.Count - nCount++;            // equip variable data index
            m_nUserVarIndex = tabControl1.TabPages.Count - nCount++;
            m_nServoTabIndex = tabControl1.TabPages.Count - nCount++;
 
            // Only the height is set: tab headers become three font lines tall, and the width
            // stays 0.
            Size size = new Size();
            size.Height += this.Font.Height * 3;
            tabControl1.ItemSize = size;
            // The edit box's starting text color is kept here, and each double-click restores it
            // before editing begins.
            m_colorText = textBoxEdit.ForeColor;
            RedrawItems(true);
        }

        /// <summary>
        /// Packs a color into 5-6-5 bits, keeping the high 5 bits of red, the high 6 of green and
        /// the high 5 of blue. For (255,128,64): 0xF800 | 0x0400 | 0x0008 = 0xFC08.
        /// </summary>
        private uint ColorToRGB16Bits(Color color)
        {
            return ((((uint)color.R & 0xF8) << 8) | (((uint)color.G & 0xFC) << 3) | (((uint)color.B & 0xF8) >> 3));
        }

        /// <summary>
        /// Reverses the 5-6-5 packing. The dropped low bits come back as zero, so 0xFC08 gives
        /// (248,128,64), not (255,128,64).
        /// </summary>
        private Color RGB16BitsToColor(uint uColor)
        {
            return Color.FromArgb(((int)uColor & 0xF800) >> 8, ((int)uColor & 0x07E0) >> 3, ((int)uColor & 0x001F) << 3);
        }

        /// <summary>
        /// textBoxEdit sits on top of listView1 at fixed cell coordinates, so it is hidden on any
        /// scroll before it can drift away from its cell.
        /// </summary>
        public void OnListViewHScroll(int nPos)
        {
            if(textBoxEdit.Visible)
                textBoxEdit.Visible = false;
        }

        public void OnListViewVScroll(int nPos)
        {
            if(textBoxEdit.Visible)
                textBoxEdit.Visible = false;
            // A delta of 0 tells the DoSyncViewScroll handler that the list scrolled by its own
            // scroll bar rather than by a wheel step.
            if (DoSyncViewScroll != null)
                DoSyncViewScroll(this, 0);
        }

        void FormOrg_MouseWheel(object sender, MouseEventArgs e)
        {
            // Turns wheel movement into lines, with down as positive. One notch up (Delta 120)
            // with 3 lines per notch gives -3, one notch down gives 3, and a partial delta of 40
            // gives -1 after integer division.
            int nDelta = (e.Delta * SystemInformation.MouseWheelScrollLines * -1 / 120);

            if(textBoxEdit.Visible)
                textBoxEdit.Visible = false;
            if (DoSyncViewScroll != null)
                DoSyncViewScroll(this, nDelta);
        }

        /// <summary>
        /// Applies only the global font. Tab building and index setup are left to InitializeFont.
        /// </summary>
        private void InitFont()
        {
            this.Font = GlobalParam.font;
            foreach (Control ct in this.Controls)
            {
                ct.Font = GlobalParam.font;
            }

            textBoxMsg.Font = GlobalParam.font;
            tabControl1.Font = GlobalParam.font;

            listView1.Font = GlobalParam.font;
        }

        private void FormOrg_Load(object sender, EventArgs e)
        {
            InitFont();
            // listView1 calls these delegates on horizontal and vertical scroll, so an open edit
            // box is hidden either way.
            listView1.OnHScroll = OnListViewHScroll;
            listView1.OnVScroll = OnListViewVScroll;
            splitContainer1.Dock = DockStyle.Fill;
            // Messages fill the lower panel of the split container and the tabs fill the upper
            // one.
            textBoxMsg.Parent = splitContainer1.Panel2;
            textBoxMsg.Dock = DockStyle.Fill;
            tabControl1.Parent = splitContainer1.Panel1;
            tabControl1.Dock = DockStyle.Fill;
            listView1.MouseWheel += new MouseEventHandler(FormOrg_MouseWheel);
            // Each alarm description has the form "hexcode=text", split at the first '='.
            // "1A=Overheat" gives key 26 with text "Overheat". Entries without '=' are skipped,
            // and a key that is not valid hex makes Convert.ToUInt32 throw.
            m_AlarmDescription.Clear();
            for (int n = 0; n < m_Groups.AlarmDescription.Count; ++n)
            {
                if (m_Groups.AlarmDescription[n].IndexOf("=") != -1)
                {
                    m_AlarmDescription.Add(Convert.ToUInt32(m_Groups.AlarmDescription[n].Substring(0, m_Groups.AlarmDescription[n].IndexOf("=")), 16),
                        m_Groups.AlarmDescription[n].Substring(m_Groups.AlarmDescription[n].IndexOf("=") + 1));
                }
            }

            // Shows the first tab as soon as the form loads.
            SwitchView(0, true);
        }
        private void FormOrg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unsaved changes bring up a Yes/No/Cancel prompt. The message text comes from entry
            // "80" of the language dictionary.
            if (m_bChanged)
            {
                DialogResult ret = MessageBox.Show(this, CLangGlobal.m_dictLanguage["80"], "Notify", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (ret == DialogResult.Cancel)
                {
                    // Cancel keeps the form open and leaves the changes in memory.
                    e.Cancel = true;
                    return;
                }
                else if (ret == DialogResult.Yes)
                {
                    // Yes saves to the file named by the form title and returns, so the close goes
                    // ahead without the Hide and detach below.
                    SaveToNCP(this.Text);
                    return;
                }
            }

            // Reached when nothing changed or the user chose No. The form is hidden and detached
            // from its parent, and the close is not cancelled.
            this.Hide();
            this.Parent = null;
        }

        /// <summary>
        /// Finds the ID for a row by walking up to the nearest row whose second column is not
        /// empty, since rows under an ID row leave that column blank. bitOrder ends at -1 when the
        /// clicked row holds the ID itself, 0 for the row just below, 1 for two rows below. If no
        /// row above has an ID, strTemp keeps the value passed in.
        /// </summary>
        private void GetSelectedID(ListViewItem lvItem, ref string strTemp, ref int bitOrder)
        {
            bitOrder = -1;
            for (int n = lvItem.Index; n >= 0; n--)
            {
                if (listView1.Items[n].SubItems[1].Text != "")
                {
                    strTemp = listView1.Items[n].SubItems[1].Text;
                    break;
                }
                bitOrder++;
            }
        }

        /// <summary>
        /// Redraws the selected tab. SwitchView does the actual drawing, and bSync is passed
        /// straight to it.
        /// </summary>
        public void RedrawItems(bool bSync)
        {
            SwitchView(tabControl1.SelectedIndex, bSync);
        }

        /// <summary>
        /// Begins an in-place edit of the cell under the mouse. On the special tabs a cell can be
        /// edited only when its Tag is set; on parameter tabs the value is found by the row's ID
        /// instead.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem lvItem = listView1.GetItemAt(e.X, e.Y);
            ListViewItem.ListViewSubItem lvSubItem = null;

            // Sets the default input limit of 16 characters. Only the EquipInfo branch raises it,
            // to 25, so the limit has to be reset on each call.
            textBoxEdit.MaxLength = 16;

            if (tabControl1.SelectedIndex == m_nServoTabIndex)
            {
                lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                if (lvSubItem != null && lvSubItem.Tag!= null)
                {
                    lvSubItemEdit = lvSubItem;
                    textBoxEdit.ForeColor = m_colorText;
                    // The edit box is a child of listView1 (set in InitializeFont), so the cell
                    // bounds can be used directly, inset by 1 pixel on each side so the grid lines
                    // stay visible.
                    textBoxEdit.Left = lvSubItem.Bounds.Left + 1;
                    textBoxEdit.Top = lvSubItem.Bounds.Top + 1;
                    textBoxEdit.Width = lvSubItem.Bounds.Width - 2;
                    textBoxEdit.Text = lvSubItem.Text;
                    // Records the cell text as it was when editing started.
                    m_strTempOrg = textBoxEdit.Text;

                    textBoxEdit.Visible = true;
                    textBoxEdit.Focus();
                    return;
                }
            }
            else if (tabControl1.SelectedIndex == m_nUserVarIndex)
            {
                lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                if (lvSubItem != null && lvSubItem.Tag != null)
                {
                    lvSubItemEdit = lvSubItem;
                    textBoxEdit.ForeColor = m_colorText;
                    textBoxEdit.Left = lvSubItem.Bounds.Left + 1;
                    textBoxEdit.Top = lvSubItem.Bounds.Top + 1;
                    textBoxEdit.Width = lvSubItem.Bounds.Width - 2;
                    textBoxEdit.Text = lvSubItem.Text;
                    m_strTempOrg = textBoxEdit.Text;

                    textBoxEdit.Visible = true;
                    textBoxEdit.Focus();
                    return;
                }
            }
            else if (tabControl1.SelectedIndex == m_nEquipInfoTabIndex)
            {
                lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                if (lvSubItem != null && lvSubItem.Tag != null)
                {
                    lvSubItemEdit = lvSubItem;
                    textBoxEdit.ForeColor = m_colorText;
                    textBoxEdit.Left = lvSubItem.Bounds.Left + 1;
                    textBoxEdit.Top = lvSubItem.Bounds.Top + 1;
                    textBoxEdit.Width = lvSubItem.Bounds.Width - 2;
                    textBoxEdit.MaxLength = 25;
                    textBoxEdit.Text = lvSubItem.Text;
                    m_strTempOrg = textBoxEdit.Text;
                    textBoxEdit.Visible = true;
                    textBoxEdit.Focus();
                    return;
                }
            }
            else if (tabControl1.SelectedIndex == m_nEquipVarTabIndex)
            {
                lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                if (lvSubItem != null && lvSubItem.Tag != null)
                {
                    lvSubItemEdit = lvSubItem;
                    textBoxEdit.ForeColor = m_colorText;
                    textBoxEdit.Left = lvSubItem.Bounds.Left + 1;
                    textBoxEdit.Top = lvSubItem.Bounds.Top + 1;
                    textBoxEdit.Width = lvSubItem.Bounds.Width - 2;
                    textBoxEdit.Text = lvSubItem.Text;
                    m_strTempOrg = textBoxEdit.Text;
                    textBoxEdit.Visible = true;
                    textBoxEdit.Focus();
                    return;
                }
            }
            else if (tabControl1.SelectedIndex == m_nLatheCutterOffsetTabIndex || tabControl1.SelectedIndex == m_nLatheCutterWearTabIndex
                || tabControl1.SelectedIndex == m_nLatheCutterPointTabIndex)
            {
                lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                if (lvSubItem != null && lvSubItem.Tag != null)
                {
                    lvSubItemEdit = lvSubItem;
                    textBoxEdit.ForeColor = m_colorText;
                    textBoxEdit.Left = lvSubItem.Bounds.Left + 1;
                    textBoxEdit.Top = lvSubItem.Bounds.Top + 1;
                    textBoxEdit.Width = lvSubItem.Bounds.Width - 2;
                    textBoxEdit.Text = lvSubItem.Text;
                    m_strTempOrg = textBoxEdit.Text;
                    textBoxEdit.Visible = true;
                    textBoxEdit.Focus();
                    return;
                }
            }
            else if (tabControl1.SelectedIndex == m_nGCoordTabIndex)
            {
                lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                if (lvSubItem != null && lvSubItem.Tag != null)
                {
                    lvSubItemEdit = lvSubItem;
                    textBoxEdit.ForeColor = m_colorText;
                    textBoxEdit.Left = lvSubItem.Bounds.Left + 1;
                    textBoxEdit.Top = lvSubItem.Bounds.Top + 1;
                    textBoxEdit.Width = lvSubItem.Bounds.Width - 2;
                    textBoxEdit.Text = lvSubItem.Text;
                    m_strTempOrg = textBoxEdit.Text;
                    textBoxEdit.Visible = true;
                    textBoxEdit.Focus();
                    return;
                }
            }
            else if (tabControl1.SelectedIndex == m_nCutterInfoTabIndex)
            {
                lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                if (lvSubItem != null && lvSubItem.Tag != null)
                {
                    lvSubItemEdit = lvSubItem;
                    textBoxEdit.ForeColor = m_colorText;
                    textBoxEdit.Left = lvSubItem.Bounds.Left + 1;
                    textBoxEdit.Top = lvSubItem.Bounds.Top + 1;
                    textBoxEdit.Width = lvSubItem.Bounds.Width - 2;
                    textBoxEdit.Text = lvSubItem.Text;
                    m_strTempOrg = textBoxEdit.Text;
                    textBoxEdit.Visible = true;
                    textBoxEdit.Focus();
                    return;
                }
            }
            else if (tabControl1.SelectedIndex == m_nHoldVarTabIndex)
            {
                lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                if (lvSubItem != null && lvSubItem.Tag != null)
                {
                    lvSubItemEdit = lvSubItem;
                    textBoxEdit.ForeColor = m_colorText;
                    textBoxEdit.Left = lvSubItem.Bounds.Left + 1;
                    textBoxEdit.Top = lvSubItem.Bounds.Top + 1;
                    textBoxEdit.Width = lvSubItem.Bounds.Width - 2;
                    textBoxEdit.Text = lvSubItem.Text;
                    m_strTempOrg = textBoxEdit.Text;
                    textBoxEdit.Visible = true;
                    textBoxEdit.Focus();
                    return;
                }
            }
            else if (tabControl1.SelectedIndex == m_MLCHoldVar_D_TabIndex)
            {
                lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                if (lvSubItem != null && lvSubItem.Tag != null)
                {
                    lvSubItemEdit = lvSubItem;
                    textBoxEdit.ForeColor = m_colorText;
                    textBoxEdit.Left = lvSubItem.Bounds.Left + 1;
                    textBoxEdit.Top = lvSubItem.Bounds.Top + 1;
                    textBoxEdit.Width = lvSubItem.Bounds.Width - 2;
                    textBoxEdit.Text = lvSubItem.Text;
                    m_strTempOrg = textBoxEdit.Text;
                    textBoxEdit.Visible = true;
                    textBoxEdit.Focus();
                    return;
                }
            }
            else if (tabControl1.SelectedIndex == m_MLCHoldVar_M_TabIndex)
            {
                lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                if (lvSubItem != null && lvSubItem.Tag != null)
                {
                    lvSubItemEdit = lvSubItem;
                    textBoxEdit.ForeColor = m_colorText;
                    textBoxEdit.Left = lvSubItem.Bounds.Left + 1;
                    textBoxEdit.Top = lvSubItem.Bounds.Top + 1;
                    textBoxEdit.Width = lvSubItem.Bounds.Width - 2;
                    textBoxEdit.Text = lvSubItem.Text;
                    m_strTempOrg = textBoxEdit.Text;
                    textBoxEdit.Visible = true;
                    textBoxEdit.Focus();
                    return;
                }
            }
            else if (tabControl1.SelectedIndex == m_nExtendedVarTabIndex)
            {
                lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                if (lvSubItem != null && lvSubItem.Tag != null)
                {
                    lvSubItemEdit = lvSubItem;
                    textBoxEdit.ForeColor = m_colorText;
                    textBoxEdit.Left = lvSubItem.Bounds.Left + 1;
                    textBoxEdit.Top = lvSubItem.Bounds.Top + 1;
                    textBoxEdit.Width = lvSubItem.Bounds.Width - 2;
                    textBoxEdit.Text = lvSubItem.Text;
                    m_strTempOrg = textBoxEdit.Text;
                    textBoxEdit.Visible = true;
                    textBoxEdit.Focus();
                    return;
                }
            }
            else
            {
                // Parameter tabs: the ID comes from the row itself or the nearest ID row above it,
                // and the matching entry in m_Params gives the display type.
                int bitOrder = 0;
                string strTemp = "";
                GetSelectedID(lvItem, ref strTemp, ref bitOrder);

                if (strTemp != "")
                {
                    for (int n = 0; n < m_Params.m_Params.Count; ++n)
                    {
                        if (m_Params.m_Params[n].uID == strTemp)
                        {
                            lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                            int nMotorType = 0;
                            if (lvSubItem != null && lvSubItem.Tag != null)
                            {
                                // Bits 8 to 15 of the cell Tag pick the motor type, which indexes
                                // m_listAllDataValues and m_listAllDataIDs. A Tag of 0x0203 gives
                                // motor type 2; a Tag below 0x100 gives 0.
                                if (((int)lvSubItem.Tag & 0xFF00) > 0)
                                {
                                    nMotorType = ((int)lvSubItem.Tag >> 8);
                                }

                                string tempDataType = m_Params.m_Params[n].bDisplayType;
                                switch (tempDataType)
                                {
                                    // Display type "5" holds the value as a 16-bit color. It is
                                    // edited in the color dialog instead of the text box, and
                                    // written back in the same 5-6-5 form.
                                    case "5":
                                        colorDialog1.Color = RGB16BitsToColor(m_listAllDataValues[nMotorType][m_listAllDataIDs[nMotorType].IndexOf(Convert.ToUInt16(strTemp))]);
                                        colorDialog1.CustomColors[0] = 0;
                                        if (colorDialog1.ShowDialog() == DialogResult.OK)
                                        {
                                            // The value is found by the position of its ID in the
                                            // ID list for that motor type, so the two lists must
                                            // stay parallel. After writing, DoCompareAnID is
                                            // raised for that ID.
                                            m_listAllDataValues[nMotorType][m_listAllDataIDs[nMotorType].IndexOf(Convert.ToUInt16(strTemp))] = ColorToRGB16Bits(colorDialog1.Color);
                                            if (DoCompareAnID != null)
                                                DoCompareAnID(Convert.ToUInt16(strTemp));
                                        }
                                        // Redraws whether the dialog was accepted or cancelled.
                                        RedrawItems(true);
                                        return;
                                }

                                lvSubItem = lvItem.GetSubItemAt(e.X, e.Y);
                                lvSubItemEdit = lvSubItem;
                                textBoxEdit.ForeColor = m_colorText;
                                textBoxEdit.Left = lvSubItem.Bounds.Left + 1;
                                textBoxEdit.Top = lvSubItem.Bounds.Top + 1;
                                textBoxEdit.Width = lvSubItem.Bounds.Width - 2;
                                textBoxEdit.Text = lvSubItem.Text;
                                m_strTempOrg = textBoxEdit.Text;
                                textBoxEdit.Visible = true;
                                textBoxEdit.Focus();
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SelectedIndex is -1 when no tab is selected, for example right after the tabs are
        /// cleared.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex != -1)
            {
                textBoxMsg.Text = "";
                SwitchView(tabControl1.SelectedIndex, true);
                // One list view serves every tab. It is filled for the new tab and then moved onto
                // that tab's page.
                if (listView1.Parent != tabControl1.TabPages[tabControl1.SelectedIndex])
                    listView1.Parent = tabControl1.TabPages[tabControl1.SelectedIndex];
            }
        }

        /// <summary>
        /// Keeps the shared list view filling the selected page whenever the tab control is
        /// resized.
        /// </summary>
        private void tabControl1_SizeChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex != -1)
            {
                listView1.Parent = tabControl1.TabPages[tabControl1.SelectedIndex];
                listView1.Left = 0;
                listView1.Top = 0;
                listView1.Width = tabControl1.TabPages[tabControl1.SelectedIndex].Width;
                listView1.Height = tabControl1.TabPages[tabControl1.SelectedIndex].Height;
            }
        }

        private void FormOrg_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
