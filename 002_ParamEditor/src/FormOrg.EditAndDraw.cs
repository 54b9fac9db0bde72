/*
 * Writes values typed into a floating text box back into the data behind the list view cell under
 * it, and owner-draws the list view's rows, cells and headers. While the user types,
 * textBoxEdit_KeyPress filters characters and textBoxEdit_KeyUp colours the text by IsInRange;
 * Enter or Esc moves focus to listView1, which raises textBoxEdit_Leave to commit or restore the
 * value. The selected tab decides which store the text goes into and how it is converted, and the
 * matching DoCompare… callback, when set, then gets that row's ID. m_strTempOrg holds the cell's
 * text from before the edit and is put back on Esc or when the value is out of range. GotoID
 * selects the row for a parameter ID, and SaveToXLS walks every tab to write the lists out as an
 * XML spreadsheet.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using CNCNetCmd;
using CNCConstValue;
using CNCNetLibrary;

namespace ParamEditor
{
    public partial class FormOrg : Form
    {
        /// <summary>
        /// Commits the edit box text into the store for the selected tab, updates the cell text,
        /// and then restores the selection and scroll position. The target cell is found by
        /// hit-testing the centre of the edit box, which sits over the cell being edited. The
        /// method reads listView1.SelectedItems[0] and the last item, so it expects at least one
        /// selected row in a list that is not empty.
        /// </summary>
        private void textBoxEdit_Leave(object sender, EventArgs e)
        {
           
            // Saves the selected row and the top visible row now, because RedrawItems further down
            // can change both; they are put back at the end.
            int nTopItem = listView1.SelectedItems[0].Index;
            int dTopItem = listView1.TopItem.Index;

            // An out-of-range value is swapped for the text from before the edit, so every branch
            // below stores the old value instead.
            if (!IsInRange())
            {
                textBoxEdit.Text = m_strTempOrg;
            }

            textBoxEdit.Visible = false;
            // Hides the edit box first, then hit-tests the point under its centre to find the row
            // that was being edited.
            ListViewItem item = listView1.GetItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);

            if (item != null)
            {
                if (tabControl1.SelectedIndex == m_nServoTabIndex)
                {
                    // The sub-item's Tag holds an int: the low 16 bits go to SetServoData, and the
                    // high 16 bits hold the station number plus one.
                    ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                    if (subItem != null && subItem.Tag != null)
                    {
                        string strValueStringOut = "";
                        int nStationID = 0;
                        // A Tag with zero in its upper half means station 0. For example, Tag
                        // 0x00030005 gives station (3 - 1) = 2 and low part 5.
                        if (((int)(subItem.Tag) & 0xffff0000) > 0)
                            nStationID = ((((int)(subItem.Tag))) >> 16) - 1;

                        // Column 1 holds text with a 'P' in it; the number after the 'P' is parsed
                        // ("P12" gives 12). Column 2 must be a plain number. SetServoData returns
                        // the display text through strValueStringOut.
                        SetServoData(nStationID, ((int)(subItem.Tag) & 0xffff), Convert.ToUInt32(item.SubItems[1].Text.Substring(item.SubItems[1].Text.IndexOf('P') + 1)), Convert.ToUInt32(item.SubItems[2].Text), textBoxEdit.Text, ref strValueStringOut);
                        subItem.Text = strValueStringOut;
                        // Packs the compare ID with the column-1 number in the low 16 bits and the
                        // column-2 number in the high 16 bits. For "P12" and "3" this is 12 | (3
                        // << 16) = 196620.
                        if (DoCompareAServoID != null)
                            DoCompareAServoID(Convert.ToUInt32(item.SubItems[1].Text.Substring(item.SubItems[1].Text.IndexOf('P') + 1)) | Convert.ToUInt32(item.SubItems[2].Text) << 16);
                    }
                }
                else if (tabControl1.SelectedIndex == m_nUserVarIndex)
                {
                    ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                    if (subItem != null && subItem.Tag != null)
                    {
                        string strValueStringOut = "";
                        // Finds the column index i of the edited cell. Data slot i - 2 belongs to
                        // column i, so column 2 maps to slot 0.
                        for (ushort i = 1; i < item.SubItems.Count; i++)
                        {
                            if (item.SubItems[i] == subItem)
                            {
                                // Empty text clears the column pair that holds the cell: even i
                                // clears columns i and i+1, odd i clears i-1 and i. For example, i
                                // = 3 clears slots 0 and 1, which are shown in columns 2 and 3.
                                if (textBoxEdit.Text == "")
                                {
                                    if (i % 2 == 0)
                                    {
                                        SetUserVarData(item.Index, (ushort)(i - 2), textBoxEdit.Text, ref strValueStringOut);
                                        item.SubItems[i].Text = strValueStringOut;
                                        SetUserVarData(item.Index, (ushort)(i - 1), textBoxEdit.Text, ref strValueStringOut);
                                        item.SubItems[i + 1].Text = strValueStringOut;
                                    }
                                    else
                                    {

                                        SetUserVarData(item.Index, (ushort)(i - 3), textBoxEdit.Text, ref strValueStringOut);
                                        item.SubItems[i - 1].Text = strValueStringOut;
                                        SetUserVarData(item.Index, (ushort)(i - 2), textBoxEdit.Text, ref strValueStringOut);
                                        item.SubItems[i].Text = strValueStringOut;
                                    }
                                }

                                else
                                {
                                    // Non-empty text writes only slot i - 2. The extra steps below
                                    // run only for slots 1 and 0.
                                    SetUserVarData(item.Index, (ushort)(i - 2), textBoxEdit.Text, ref strValueStringOut);

                                    // Slot 1 (column 3) is also sent to the D variable area, using
                                    // the ID stored in bytes 4–5 of this row's entry in
                                    // m_listUserVar[0]. An area ID of 65535 skips the write, and
                                    // the text must parse as 0–65535.
                                    if (i - 2 == 1)
                                    {
                                        ushort nAreaID = BitConverter.ToUInt16(m_listUserVar[0][item.Index], 4);
                                        ushort nData = Convert.ToUInt16(textBoxEdit.Text);
                                        if (nAreaID != 65535)
                                            SyncWriteMLC_Var_D(0, nAreaID, nData);
                                    }
                                    else if (i - 2 == 0)
                                    {
                                        // Slot 0 (column 2): after SetUserVarData has run, the
                                        // area ID from bytes 4–5 is read again and its current D
                                        // value is copied into bytes 4–5 of m_listUserVar[1]. The
                                        // copy only happens when ReadMLCVar_D returns 0.
                                        ushort nAreaID = BitConverter.ToUInt16(m_listUserVar[0][item.Index], 4);
                                        ushort nData = 0;
                                        if (ReadMLCVar_D(0, nAreaID, out nData) == 0)
                                            Array.Copy(BitConverter.GetBytes(nData), 0, m_listUserVar[1][item.Index], 4, 2);
                                    }

                                    subItem.Text = strValueStringOut;
                                }
                                // The compare callback is keyed by the number shown in column 1,
                                // which must parse as UInt16.
                                if (DoCompareAnUserVarID != null)
                                    DoCompareAnUserVarID(Convert.ToUInt16(item.SubItems[1].Text));
                                break;
                            }
                        }
                    }
                }
                else if (tabControl1.SelectedIndex == m_nEquipInfoTabIndex)
                {
                    ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                    if (subItem != null && subItem.Tag != null)
                    {

                        // Stores the raw text, not converted, under the integer from the row's
                        // first column. Every pass of the loop makes the same assignment.
                        // m_bChanged marks the data as changed.
                        for (ushort i = 1; i < item.SubItems.Count; i++)
                        {
                            m_bChanged = true;
                            m_EquipInfoList[Convert.ToInt32(item.Text)] = textBoxEdit.Text;
                            subItem.Text = textBoxEdit.Text;
                        }
                    }

                }
                else if (tabControl1.SelectedIndex == m_nEquipVarTabIndex)
                {
                    ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                    if (subItem != null && subItem.Tag != null)
                    {
                        string strValueStringOut = "";
                        // Uses the same column-pair and slot rules as the user-variable branch,
                        // but writes to m_listEquipVar and uses area type 1 instead of 0.
                        for (ushort i = 1; i < item.SubItems.Count; i++)
                        {
                            if (item.SubItems[i] == subItem)
                            {
                                if (textBoxEdit.Text == "")
                                {
                                    if (i % 2 == 0)
                                    {
                                        SetEquipVarData(item.Index, (ushort)(i - 2), textBoxEdit.Text, ref strValueStringOut);
                                        item.SubItems[i].Text = strValueStringOut;
                                        SetEquipVarData(item.Index, (ushort)(i - 1), textBoxEdit.Text, ref strValueStringOut);
                                        item.SubItems[i + 1].Text = strValueStringOut;
                                    }
                                    else
                                    {

                                        SetEquipVarData(item.Index, (ushort)(i - 3), textBoxEdit.Text, ref strValueStringOut);
                                        item.SubItems[i - 1].Text = strValueStringOut;
                                        SetEquipVarData(item.Index, (ushort)(i - 2), textBoxEdit.Text, ref strValueStringOut);
                                        item.SubItems[i].Text = strValueStringOut;
                                    }
                                }

                                else
                                {
                                    ushort nIndex = (ushort)(i - 2);
                                    SetEquipVarData(item.Index, nIndex, textBoxEdit.Text, ref strValueStringOut);

                                    if (nIndex == 1)
                                    {
                                        ushort nAreaID = BitConverter.ToUInt16(m_listEquipVar[0][item.Index], 4);
                                        ushort nData = Convert.ToUInt16(textBoxEdit.Text);
                                        if (nAreaID != 65535)
                                            SyncWriteMLC_Var_D(1, nAreaID, nData);
                                    }
                                    else if (nIndex == 0)
                                    {
                                        ushort nAreaID = BitConverter.ToUInt16(m_listEquipVar[0][item.Index], 4);
                                        ushort nData = 0;
                                        if (ReadMLCVar_D(1, nAreaID, out nData) == 0)
                                            Array.Copy(BitConverter.GetBytes(nData), 0, m_listEquipVar[1][item.Index], 4, 2);
                                    }

                                    subItem.Text = strValueStringOut;
                                }
                                if (DoCompareEquipVarID != null)
                                    DoCompareEquipVarID(Convert.ToUInt16(item.SubItems[1].Text));
                                break;
                            }
                        }
                    }
                }
                else if (tabControl1.SelectedIndex == m_nLatheCutterOffsetTabIndex || tabControl1.SelectedIndex == m_nLatheCutterWearTabIndex)
                {
                    ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                    if (subItem != null && subItem.Tag != null)
                    {

                        // Columns start at 2; column i selects list i - 2, and the row index
                        // selects the entry in that list. Bytes 4–7 of the entry take the float
                        // from FloatTransferUnit(value, 1), so the text must parse as a Single.
                        for (ushort i = 2; i < item.SubItems.Count; i++)
                        {
                            if (item.SubItems[i] == subItem)
                            {
                                m_bChanged = true;
                                if (tabControl1.SelectedIndex == m_nLatheCutterOffsetTabIndex)
                                {
                                    Array.Copy(BitConverter.GetBytes(FloatTransferUnit(Convert.ToSingle(textBoxEdit.Text), 1)), 0, m_listLatheCutterOffset[i - 2][item.Index], 4, 4);
                                    subItem.Text = textBoxEdit.Text;
                                }
                                else
                                {
                                    Array.Copy(BitConverter.GetBytes(FloatTransferUnit(Convert.ToSingle(textBoxEdit.Text), 1)), 0, m_listLatheCutterWear[i - 2][item.Index], 4, 4);
                                    subItem.Text = textBoxEdit.Text;
                                }
                                // The callback argument is the row index, not a column's text.
                                if (tabControl1.SelectedIndex == m_nLatheCutterOffsetTabIndex)
                                {
                                    if (DoCompareLatheCutterOffsetID != null)
                                        DoCompareLatheCutterOffsetID(Convert.ToUInt16(item.Index));
                                }
                                else if (tabControl1.SelectedIndex == m_nLatheCutterWearTabIndex)
                                {
                                    if (DoCompareLatheCutterWearID != null)
                                        DoCompareLatheCutterWearID(Convert.ToUInt16(item.Index));
                                }
                                break;

                            }
                        }
                    }

                }
                else if (tabControl1.SelectedIndex == m_nLatheCutterPointTabIndex)
                {
                    ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                    if (subItem != null && subItem.Tag != null)
                    {
                        // Uses the same [column - 2][row] layout as the offset and wear tabs.
                        for (ushort i = 2; i < item.SubItems.Count; i++)
                        {
                            if (item.SubItems[i] == subItem)
                            {
                                m_bChanged = true;
                                // Column 4 (list 2) is stored as a raw UInt32 without unit
                                // conversion. All other columns go through FloatTransferUnit.
                                if (i == 4) //view type
                                    Array.Copy(BitConverter.GetBytes(Convert.ToUInt32(textBoxEdit.Text)), 0, m_listLatheCutterPoint[i - 2][item.Index], 4, 4);
                                else
                                    Array.Copy(BitConverter.GetBytes(FloatTransferUnit(Convert.ToSingle(textBoxEdit.Text), 1)), 0, m_listLatheCutterPoint[i - 2][item.Index], 4, 4);
                                subItem.Text = textBoxEdit.Text;
                                if (CompareLatheCutterPointID != null)
                                    CompareLatheCutterPointID(Convert.ToUInt16(item.Index));
                                break;
                            }
                        }
                    }
                }
                else if (tabControl1.SelectedIndex == m_nGCoordTabIndex)
                {
                    ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                    if (subItem != null && subItem.Tag != null)
                    {

                        for (ushort i = 2; i < item.SubItems.Count; i++)
                        {
                            if (item.SubItems[i] == subItem)
                            {
                                m_bChanged = true;
                                // The indexing here is [row][column - 2], the reverse of the
                                // cutter lists. Eight bytes at offset 4 take the converted double.
                                Array.Copy(BitConverter.GetBytes(DoubleTransferUnit(Convert.ToDouble(textBoxEdit.Text),1)), 0, m_listGCoord[item.Index][i - 2], 4, 8);
                                subItem.Text = textBoxEdit.Text;
                                if (DoCompareGCoordID != null)
                                    DoCompareGCoordID(Convert.ToUInt16(item.Index));
                                break;
                            }
                        }
                    }
                }
                else if (tabControl1.SelectedIndex == m_nCutterInfoTabIndex)
                {
                    ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                    if (subItem != null && subItem.Tag != null)
                    {

                        for (ushort i = 2; i < item.SubItems.Count; i++)
                        {
                            if (item.SubItems[i] == subItem)
                            {
                                m_bChanged = true;
                                // Column 6 (list 4) is stored as a UInt32; the other columns are
                                // stored as converted floats.
                                if (i == 2 + 4)
                                    Array.Copy(BitConverter.GetBytes(Convert.ToUInt32(textBoxEdit.Text)), 0, m_listCutterInfo[i - 2][item.Index], 4, 4);
                                else
                                    Array.Copy(BitConverter.GetBytes(FloatTransferUnit(Convert.ToSingle(textBoxEdit.Text), 1)), 0, m_listCutterInfo[i - 2][item.Index], 4, 4);
                                subItem.Text = textBoxEdit.Text;
                                if (DoCompareCutterInfoID != null)
                                    DoCompareCutterInfoID((ushort)(Convert.ToUInt16(item.SubItems[1].Text) - 1));
                                break;
                            }
                        }
                    }

                }
                else if (tabControl1.SelectedIndex == m_nHoldVarTabIndex)
                {
                    ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                    if (subItem != null && subItem.Tag != null)
                    {

                        for (ushort i = 2; i < item.SubItems.Count; i++)
                        {
                            if (item.SubItems[i] == subItem)
                            {
                                m_bChanged = true;
                                // Keyed by the integer in column 1; the text must parse as a
                                // Double.
                                m_HoldVarList[Convert.ToInt32(item.SubItems[1].Text)] = Convert.ToDouble(textBoxEdit.Text);
                                subItem.Text = textBoxEdit.Text;
                                if (DoCompareHoldVarID != null)
                                    DoCompareHoldVarID(Convert.ToUInt16(item.SubItems[1].Text));
                                break;
                            }
                        }
                    }

                }
                else if (tabControl1.SelectedIndex == m_MLCHoldVar_D_TabIndex)
                {
                    ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                    if (subItem != null && subItem.Tag != null)
                    {

                        for (ushort i = 2; i < item.SubItems.Count; i++)
                        {
                            if (item.SubItems[i] == subItem)
                            {
                                m_bChanged = true;
                                // Column 1 text has one leading character before the number, which
                                // Substring(1) removes. The value is stored locally and also
                                // written at once to area type 2 at that address. The text must
                                // fit a UInt16.
                                m_MLCHoldVar_D[Convert.ToInt32(item.SubItems[1].Text.Substring(1))] = Convert.ToUInt16(textBoxEdit.Text);
                                subItem.Text = textBoxEdit.Text;
                                SyncWriteMLC_Var_D(2, (ushort)Convert.ToInt32(item.SubItems[1].Text.Substring(1)), Convert.ToUInt16(textBoxEdit.Text));
                                if (DoCompareMLCHoldVar_D_ID != null)
                                    DoCompareMLCHoldVar_D_ID(Convert.ToUInt16(item.SubItems[1].Text.Substring(1)));
                                break;
                            }
                        }
                    }
                }
                else if (tabControl1.SelectedIndex == m_MLCHoldVar_M_TabIndex)
                {
                    ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                    if (subItem != null && subItem.Tag != null)
                    {

                        for (ushort i = 2; i < item.SubItems.Count; i++)
                        {
                            if (item.SubItems[i] == subItem)
                            {
                                // Each row covers a run of bit addresses: the row's start number
                                // plus the column offset. For example, a start of 512 in column 5
                                // gives 515. Only addresses 512–1023 are handled.
                                int nID = Convert.ToUInt16(item.SubItems[1].Text.Substring(1)) + (i - 2);
                                if (nID >= 512 && nID <= 1023)
                                {
                                    // Finds the 16-bit word whose key is at most nID and within 16
                                    // below it, then replaces bit nDiff. For key 512, nID 515 and
                                    // word 0x0001, entering 1 gives (0x0001 & ~0x8) | (1 << 3) =
                                    // 0x0009. The break right after the write stops enumerating
                                    // the collection it just changed.
                                    foreach (KeyValuePair<int, ushort> pair in m_MLCHoldVar_M)
                                    {
                                        int nDiff = nID - pair.Key;
                                        if (nID >= pair.Key && nDiff < 16)
                                        {
                                            ushort nData = Convert.ToUInt16(textBoxEdit.Text);
                                            m_MLCHoldVar_M[pair.Key] = (ushort)((pair.Value & ~(1 << nDiff)) | (nData << nDiff));
                                            if (DoCompareMLCHoldVar_M_ID != null)
                                                DoCompareMLCHoldVar_M_ID((uint)nID);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                else if (tabControl1.SelectedIndex == m_nExtendedVarTabIndex)
                {
                    ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                    if (subItem != null && subItem.Tag != null)
                    {

                        for (ushort i = 2; i < item.SubItems.Count; i++)
                        {
                            if (item.SubItems[i] == subItem)
                            {
                                m_bChanged = true;
                                // Keyed by the integer in column 1 and stored as a Double, like
                                // the hold-variable tab.
                                m_ExtendedVarList[Convert.ToInt32(item.SubItems[1].Text)] = Convert.ToDouble(textBoxEdit.Text);
                                subItem.Text = textBoxEdit.Text;
                                if (DoCompareExtendedVarID != null)
                                    DoCompareExtendedVarID(Convert.ToUInt16(item.SubItems[1].Text));
                                break;
                            }
                        }
                    }

                }
                else
                {
                    // All other tabs hold general parameters. GetSelectedID gets the row's
                    // parameter ID string, and an empty result skips the commit.
                    int nStationID = 0;
                    string strID = "";
                    GetSelectedID(item, ref strID, ref nStationID);
                    if (strID != "")
                    {
                        // Commits only when an entry in m_Params has a uID that equals strID.
                        for (int i = 0; i < m_Params.m_Params.Count; i++)
                        {
                            if (m_Params.m_Params[i].uID == strID)
                            {
                                ListViewItem.ListViewSubItem subItem = item.GetSubItemAt((textBoxEdit.Left + textBoxEdit.Right) / 2, (textBoxEdit.Top + textBoxEdit.Bottom) / 2);
                                if (subItem != null && subItem.Tag != null)
                                {
                                    listView1.Invalidate(item.Bounds);


                                    string strValueStringOut = "";
                                    // Passes the whole Tag plus its low byte separately. A
                                    // non-zero low byte also causes a full redraw when no compare
                                    // callback is set.
                                    SetData((int)(subItem.Tag), strID, textBoxEdit.Text, ((int)(subItem.Tag) & 0xff), ref strValueStringOut);
                                    subItem.Text = strValueStringOut;

                                    if (DoCompareAnID != null)
                                    {
                                        // strID must parse as UInt16 for the callback.
                                        DoCompareAnID(Convert.ToUInt16(strID));
                                    }
                                    else
                                    {
                                        if (((int)(subItem.Tag) & 0xff) > 0)
                                        {
                                            RedrawItems(true);
                                            if (listView1.SelectedItems.Count > 0)
                                                listView1.EnsureVisible(listView1.SelectedItems[0].Index);
                                        }
                                    }
                                }
                                break;

                            }
                        }
                    }
                }
                // Redraws the rows and paints at once, so the new cell text shows before the
                // selection is restored.
                RedrawItems(true);
                listView1.Update();
            }
            // This runs even when no row was hit, so the saved selection always comes back.
            listView1.Items[nTopItem].Selected = true;
            // Setting TopItem to the last row and then to the saved row scrolls down and back up,
            // which leaves the saved row at the top as it was before the edit.
            listView1.TopItem = listView1.Items[listView1.Items.Count - 1];
            listView1.TopItem = listView1.Items[dTopItem];
        } 


            


        /// <summary>
        /// Owner-draws each cell: a background only for unselected rows (listView1_DrawItem already
        /// filled selected ones), a grid border, then text aligned by column and tab. Column 0 and
        /// columns above 3 fall into the last branch.
        /// </summary>
        private void listView1_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (!e.Item.Selected)
                e.DrawBackground();
            e.Graphics.DrawRectangle(SystemPens.ControlDark, e.SubItem.Bounds);

            // User and equipment variables right-align column 1, the version tab uses default
            // alignment, and every other tab centres it.
            if (e.ColumnIndex == 1)
            {
                if (tabControl1.SelectedIndex == m_nUserVarIndex || tabControl1.SelectedIndex == m_nEquipVarTabIndex)
                {
                    e.DrawText(TextFormatFlags.Right);
                }
                else if (tabControl1.SelectedIndex == m_nVersionTabIndex)
                    e.DrawText(TextFormatFlags.Default);
                else
                    e.DrawText(TextFormatFlags.HorizontalCenter);
            }
            else if (e.ColumnIndex == 2)
            {
                if (tabControl1.SelectedIndex == m_nChannelInfoTabIndex)
                    e.DrawText(TextFormatFlags.HorizontalCenter);
                else if (tabControl1.SelectedIndex == m_nUserVarIndex || tabControl1.SelectedIndex == m_nEquipVarTabIndex)
                    e.DrawText(TextFormatFlags.Right);
                else if (tabControl1.SelectedIndex == m_nRIOTabIndex)
                    e.DrawText(TextFormatFlags.HorizontalCenter);
                else if (tabControl1.SelectedIndex == m_nCutterInfoTabIndex)
                    e.DrawText(TextFormatFlags.HorizontalCenter);
                else if (tabControl1.SelectedIndex == m_nLatheCutterOffsetTabIndex || tabControl1.SelectedIndex == m_nLatheCutterWearTabIndex || tabControl1.SelectedIndex == m_nLatheCutterPointTabIndex)
                    e.DrawText(TextFormatFlags.HorizontalCenter);
                else if (tabControl1.SelectedIndex == m_nGCoordTabIndex || tabControl1.SelectedIndex == m_nHoldVarTabIndex || tabControl1.SelectedIndex == m_nExtendedVarTabIndex)
                    e.DrawText(TextFormatFlags.HorizontalCenter);
                else if (tabControl1.SelectedIndex == m_MLCHoldVar_D_TabIndex || tabControl1.SelectedIndex == m_MLCHoldVar_M_TabIndex)
                    e.DrawText(TextFormatFlags.HorizontalCenter);
                else if (tabControl1.SelectedIndex == m_nCNCLogTabIndex)
                    e.DrawText(TextFormatFlags.HorizontalCenter);
                else
                    e.DrawText(TextFormatFlags.Default);

            }
            else if (e.ColumnIndex == 3)
            {
                if (tabControl1.SelectedIndex == m_nServoTabIndex)
                    e.DrawText(TextFormatFlags.Default);
                else
                    e.DrawText(TextFormatFlags.HorizontalCenter);
            }
            else
            {
                // Centred unless the tab is the CNC log and the column is 5, which uses default
                // alignment.
                if (tabControl1.SelectedIndex == m_nChannelInfoTabIndex)
                    e.DrawText(TextFormatFlags.HorizontalCenter);
                else if (tabControl1.SelectedIndex == m_nRIOTabIndex)
                    e.DrawText(TextFormatFlags.HorizontalCenter);
                else if (tabControl1.SelectedIndex == m_nVersionTabIndex)
                    e.DrawText(TextFormatFlags.HorizontalCenter);
                else if (tabControl1.SelectedIndex == m_nCutterInfoTabIndex)
                    e.DrawText(TextFormatFlags.HorizontalCenter);
                else if (tabControl1.SelectedIndex == m_nGCoordTabIndex)
                    e.DrawText(TextFormatFlags.HorizontalCenter);
                else if (tabControl1.SelectedIndex == m_nCNCLogTabIndex && e.ColumnIndex == 5)
                    e.DrawText(TextFormatFlags.Default);
                else
                    e.DrawText(TextFormatFlags.HorizontalCenter);
            }

        }
        /// <summary>
        /// Headers are drawn with the standard background and text.
        /// </summary>
        private void listView1_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawBackground();
            e.DrawText();
        }

        /// <summary>
        /// For selected rows, fills each cell whose BackColor is Red with dark red. Otherwise it
        /// fills the cell light blue if it lies inside the item-only bounds. Unselected rows only
        /// get an outline here.
        /// </summary>
        private void listView1_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.Item.Selected)
            {
                for (int i = 0; i < e.Item.SubItems.Count; i++)
                {
                    if (e.Item.SubItems[i].BackColor == Color.Red)
                    {//数值超限
                        e.Graphics.FillRectangle(Brushes.DarkRed, e.Item.SubItems[i].Bounds);
                    }
                    else if (e.Item.GetBounds(ItemBoundsPortion.ItemOnly).Contains(e.Item.SubItems[i].Bounds))
                    {
                        e.Graphics.FillRectangle(Brushes.LightBlue, e.Item.SubItems[i].Bounds);
                    }
                }
            }
            else
            {
                e.Graphics.DrawRectangle(SystemPens.ControlDark, e.Item.GetBounds(ItemBoundsPortion.ItemOnly));
            }

        }
        /// <summary>
        /// Enter with a valid value moves focus to listView1, which raises textBoxEdit_Leave to
        /// commit. An invalid value turns the text red and keeps the edit box open.
        /// </summary>
        private void textBoxEdit_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13/*Enter*/)
            {
                if (IsInRange())
                {
                    listView1.Focus();
                    textBoxEdit.ForeColor = m_colorText;
                }
                else
                {
                    textBoxEdit.ForeColor = Color.FromArgb(255, 0, 0);
                    e.SuppressKeyPress = true;

                }
            }
            else if (e.KeyValue == 27/*Esc*/)
            {
                // Puts back the text from before the edit before moving focus, so the commit in
                // textBoxEdit_Leave writes the old value.
                e.SuppressKeyPress = true;
                textBoxEdit.Text = m_strTempOrg;
                listView1.Focus();
            }
            else
            {
                // Re-checks the range after each other key. Invalidate and Update repaint the red
                // colour at once instead of waiting for the next paint.
                if (!IsInRange()) {
                    textBoxEdit.ForeColor = Color.FromArgb(255, 0, 0);
                    textBoxEdit.Invalidate();
                    textBoxEdit.Update();
                }
                else
                    textBoxEdit.ForeColor = m_colorText;
            }
        }
        private void textBoxEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character filtering is skipped on the equipment-info tab and on tab index 6, so
            // those tabs accept any text.
            if (tabControl1.SelectedIndex != m_nEquipInfoTabIndex && tabControl1.SelectedIndex != 6)
                ValidateFloat(sender, e);
        }
        /// <summary>
        /// Allows backspace (8), digits, '.', '%', apostrophe and '-'. Setting Handled to true
        /// drops the key. A '.' is accepted only when the text has none yet, so typing '.' into
        /// "1.5" is refused.
        /// </summary>
        void ValidateFloat(object sender, KeyPressEventArgs e)
        {
            int result;

            if (e.KeyChar == 8
                || e.KeyChar == '.'
                || e.KeyChar == '%'
                || e.KeyChar == '\''
                || e.KeyChar == '-'
                || int.TryParse(e.KeyChar.ToString(), out result))
            {
                TextBox tb = sender as TextBox;
                if (e.KeyChar != '.')
                {
                    e.Handled = false;
                    return;
                }
                else if (e.KeyChar == '.' && tb.Text.IndexOf('.') == -1)
                {
                    e.Handled = false;
                    return;
                }
                e.Handled = true;

                return;
            }
            else
            {
                e.Handled = true;
                return;

            }
        }
        /// <summary>
        /// Keeps the delegate's Invoke so that later DoSyncView calls go to the caller's handler.
        /// The two methods below do the same for the ID and scroll callbacks.
        /// </summary>
        public void SyncViewCallback(SyncViewCallback sv)
        {
            DoSyncView = sv.Invoke;
        }
        public void SyncViewIDCallback(SyncViewIDCallback sv)
        {
            DoSyncViewID = sv.Invoke;
        }
        public void SyncViewScrollCallback(SyncViewScrollCallback sv)
        {
            DoSyncViewScroll = sv.Invoke;
        }
        /// <summary>
        /// Finds the first group in m_Groups that contains nID and switches to the tab with the
        /// same index, so group order must match tab order.
        /// </summary>
        public bool GotoID(UInt16 nID, int nbitOrder)
        {
            int nGroupIndex = -1;
            for (nGroupIndex = 0; nGroupIndex < m_Groups.Groups.Count; nGroupIndex++)
            {
                if (m_Groups.Groups[nGroupIndex].IndexOf(nID) != -1)
                {
                    if (tabControl1.SelectedIndex != nGroupIndex)
                    {
                        tabControl1.SelectedIndex = nGroupIndex;
                    }
                    // Scans listView1 after the tab switch. In each row whose column 1 equals nID,
                    // it selects the row nbitOrder + 1 below and scrolls it into view; the loop
                    // bound keeps that index inside the list. For example, a match at row 10 with
                    // nbitOrder 0 selects row 11.
                    for (int i = 0; (i + nbitOrder + 1) < listView1.Items.Count; i++)
                    {
                        if (listView1.Items[i].SubItems.Count > 1)
                        {
                            if (listView1.Items[i].SubItems[1].Text == nID.ToString())
                            {
                                if (!listView1.Items[i + nbitOrder + 1].Selected)
                                    listView1.Items[i + nbitOrder + 1].Selected = true;
                                listView1.EnsureVisible(i + nbitOrder + 1);
                            }
                        }

                    }

                    break;
                }
            }
            // Returns whether the selected tab equals the group index where the search loop
            // stopped.
            if (tabControl1.SelectedIndex == nGroupIndex)
                return true;
            return false;
        }
        /// <summary>
        /// Writes an Excel XML spreadsheet in UTF-8 and overwrites strName. The workbook start
        /// comes from the ExcelHeader setting, and the closing Workbook tag is written at the end.
        /// Each error is shown in a message box, and the finally block closes the writer.
        /// </summary>
        public void SaveToXLS(string strName)
        {
            int nItems = 0;
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(strName, false, Encoding.UTF8);


                sw.Write(ParamEditor.Properties.Settings.Default.ExcelHeader);
                // Disables the tabs while SwitchTab refills listView1 for each page in turn. One
                // worksheet named after each tab's text is written from the list's contents at
                // that moment.
                this.GetTabControl().Enabled = false;
                for (int i = 0; i < this.GetTabControl().TabPages.Count; i++)
                {
                    SwitchTab(i);
                    nItems = this.GetListView().Items.Count;
                    sw.Write("<Worksheet ss:Name=\"" + this.GetTabControl().TabPages[i].Text + "\">");

                    sw.Write("<Table ss:ExpandedColumnCount=\"" + this.GetListView().Columns.Count + "\" ss:ExpandedRowCount=\"" + (nItems + 3) + "\" x:FullColumns=\"1\" x:FullRows=\"1\" ss:DefaultColumnWidth=\"40\" ss:DefaultRowHeight=\"12\">");
                    sw.Write("<Row>");
                    // The first row is the form's title, merged across every column. The second
                    // row holds the column headers.
                    if (this.GetListView().Columns.Count > 0)
                        sw.Write("<Cell ss:MergeAcross=\"" + (this.GetListView().Columns.Count - 1) + "\" ss:StyleID=\"sStr\"><Data ss:Type=\"String\">" + this.Text + "</Data></Cell>\n");
                    sw.Write("</Row>");
                    sw.Write("<Row>");
                    for (int j = 0; j < this.GetListView().Columns.Count; j++)
                        sw.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"String\">" + this.GetListView().Columns[j].Text + "</Data></Cell>\n");
                    sw.Write("</Row>");




                    double dData = 0;
                    for (int i1 = 0; i1 < nItems; i1++)
                    {
                        sw.Write("<Row>");
                        // Also checks the row count and the sub-item count each time, so a row
                        // with fewer sub-items than columns just gets fewer cells.
                        for (int j = 0; this.GetListView().Items.Count > i1 && j < this.GetListView().Columns.Count && j < this.GetListView().Items[i1].SubItems.Count; j++)
                        {
                            // Text that parses as a double is typed as a Number and anything else
                            // as a String. For example, "12.5" becomes a Number cell and "P12" a
                            // String cell.
                            bool bResult = double.TryParse(this.GetListView().Items[i1].SubItems[j].Text, out dData);
                            if (bResult)
                                sw.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"Number\">" + this.GetListView().Items[i1].SubItems[j].Text + "</Data></Cell>\n");
                            else
                                sw.Write("<Cell  ss:StyleID=\"sStr\"><Data ss:Type=\"String\">" + this.GetListView().Items[i1].SubItems[j].Text + "</Data></Cell>\n");
                        }

                        sw.Write("</Row>");
                    }
                    sw.Write("</Table>");
                    sw.Write(" </Worksheet>");
                }
                this.GetTabControl().Enabled = true;
                sw.Write("</Workbook>");
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }
    }


}
