/*
 * Rebuilds the shared listView1 grid to show one tab's data, choosing the view by comparing the
 * group index with a chain of tab-index fields and falling back to the parameter-group view when
 * none match. SwitchView first raises DoSyncView when asked to, then wraps all work in
 * BeginUpdate, and each branch calls EndUpdate before it returns. Each branch trims or clears the
 * columns, adds its own headers from CLangGlobal.m_dictLanguage, and fills rows from form fields
 * loaded elsewhere, such as m_listPortInfo, the variable lists, m_listAllDataIDs with
 * m_listAllDataValues, and m_Params. Cells whose index appears in the matching Diff collection get
 * a red background, and value cells get a Tag whose meaning differs from view to view.
 */
using System;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Linq;
using System.Reflection.Emit;
using CNCNetLib;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml.Linq;
using System.Windows.Forms.Design;
using System.Drawing.Drawing2D;

namespace ParamEditor
{
    public partial class FormOrg : Form
    {
        /// <summary>
        /// nUserGroup is tested against the tab-index fields in the order below, so if two of those
        /// fields hold the same value the earlier branch wins; any other value is treated as an
        /// index into m_Groups.Groups. bSync only decides whether DoSyncView is raised.
        /// </summary>
        public void SwitchView(int nUserGroup, Boolean bSync)
        {
            // The null check keeps the raise from throwing when nothing is subscribed. The event
            // fires before the grid is rebuilt, so handlers still see the previous rows; with
            // bSync false subscribers are not told about this switch at all.
            if (DoSyncView != null)
            {
                if (bSync)
                {
                    DoSyncView(this, nUserGroup);
                }
            }

            // Repainting stays suspended until the EndUpdate in whichever branch runs, so any new
            // branch must reach its own EndUpdate before returning.
            listView1.BeginUpdate();

            // Axis letters, indexed by the axis number stored in port-info field 2 and by list
            // position in the per-axis views. Loops that run to Length - 1 stop before "S", so
            // that letter never gets a column there.
            string[] strMLCEditSelect = { "X", "Y", "Z", "A", "B", "C", "U", "V", "W", "S" };
            // The column count is taken before any branch changes the columns. The removal loops
            // below rely on this snapshot: removing index 1 a total of nColCount - 1 times leaves
            // only column 0.
            int nColCount = this.listView1.Columns.Count;

            // Only the items are cleared here; the columns stay until a branch trims or clears
            // them.
            this.listView1.Items.Clear();

            int i;
            int i1;
            int i2;
            int nIndex1;
            int nIndex2;
            int nDataCount;
            string strChannelType;
            string strPortInfo;

            ListViewItem ltvItem;
            ListViewItem ltvItem1;
            Color BackReadOnly;

            // Column 0 is kept but hidden by zero width in the branches that only remove columns
            // from index 1, so those rows leave the item text empty and put their first visible
            // text in subitem 1. Branches that call listView1.Clear or remove column 0 add a fresh
            // visible first column instead.
            listView1.Columns[0].Width = 0;

            // Channel view. Each port-info string is comma separated, and only entries with
            // exactly five fields are filled: field 2 is the axis index, field 3 the channel type
            // and field 0 the zero-based channel. Entries with any other field count still add an
            // empty row.
            if (nUserGroup == m_nChannelInfoTabIndex)
            {
                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                listView1.Columns.Add(CLangGlobal.m_dictLanguage["51"], 120, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["54"], 120, HorizontalAlignment.Center);
                listView1.Columns.Add("NC/MLC", 120, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["55"], 120, HorizontalAlignment.Center);

                for (i = 0; i < m_listPortInfo.Count; i++)
                {
                    strPortInfo = m_listPortInfo[i];
                    string[] strSplitStr = strPortInfo.Split(',');
                    ltvItem = new ListViewItem("");
                    ltvItem.UseItemStyleForSubItems = false;
                    ltvItem.SubItems[0].Tag = null;
                    // Example: "0,7,2,1,9" gives axis strMLCEditSelect[2] = "Z", "Yes", type "1"
                    // shown as "NC", and channel 0 shown as 1. Fields 1 and 4 are not read, and a
                    // type other than "1" or "2" shows blank.
                    if (strSplitStr.Length == 5)
                    {
                        // Convert.ToInt16 throws on non-numeric text, and an axis number outside 0
                        // to 9 indexes past the letter array.
                        ltvItem.SubItems.Add("" + strMLCEditSelect[Convert.ToInt16(strSplitStr[2])]);
                        ltvItem.SubItems.Add("Yes");
                        if (strSplitStr[3] == "1")
                            strChannelType = "NC";
                        else if (strSplitStr[3] == "2")
                            strChannelType = "MLC";
                        else
                            strChannelType = "";
                        ltvItem.SubItems.Add(strChannelType);
                        // The channel is stored zero-based and shown one-based.
                        ltvItem.SubItems.Add((Convert.ToInt16(strSplitStr[0]) + 1).ToString());
                    }
                    listView1.Items.Add(ltvItem);
                }

                // This branch leaves m_nCurTab unchanged.
                listView1.EndUpdate();
                return;
            }

            // User-variable view with an index column and two value columns.
            if (nUserGroup == m_nUserVarIndex)
            {
                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                listView1.Columns.Add(CLangGlobal.m_dictLanguage["66"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["67"], 120, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["68"], 160, HorizontalAlignment.Center);

                // m_listUserVar is read as consecutive pairs of lists: list i1 fills the first
                // value column and list i1 + 1 the second, so the count must be even or the last
                // pair indexes past the end.
                for (i1 = 0; i1 < m_listUserVar.Count; i1 += 2)
                {
                    // Each pair yields 64 rows (16 * 4) whatever the list lengths, so every list
                    // needs at least 64 entries. With more than one pair, row numbers restart at 0
                    // for each pair and the diff check uses that restarted number.
                    for (i = 0; i < 16 * 4; i++)
                    {
                        ltvItem = new ListViewItem("");
                        ltvItem.SubItems[0].Tag = null;
                        // Diff entries are row numbers. A match paints the number cell red through
                        // the overload that takes fore color, back color and font.
                        if (m_listUserVarDiff.Contains((UInt32)i))
                        {
                            BackReadOnly = Color.Red;
                            ltvItem.SubItems.Add(i.ToString(), this.BackColor, BackReadOnly, GlobalParam.font).Tag = null;
                        }
                        else
                        {
                            ltvItem.SubItems.Add(i.ToString()).Tag = null;
                        }
                        // With item style turned off, each subitem keeps its own colors, so the
                        // red background can show.
                        ltvItem.UseItemStyleForSubItems = false;
                        // Each entry is a byte array whose value is read as a UInt16 at byte
                        // offset 4. A value of 65535 in the first list marks an unused row, and
                        // both value cells are left blank even if the second list holds data.
                        if (BitConverter.ToUInt16(m_listUserVar[i1][i], 4) != 65535)
                        {
                            // Value cells get Tag true and label cells Tag null, which is how the
                            // two kinds are told apart by code that reads Tag.
                            ltvItem.SubItems.Add(BitConverter.ToUInt16(m_listUserVar[i1][i], 4).ToString()).Tag = true; ;
                            ltvItem.SubItems.Add(BitConverter.ToUInt16(m_listUserVar[i1 + 1][i], 4).ToString()).Tag = true; ;
                        }
                        else
                        {
                            ltvItem.SubItems.Add("").Tag = true; ;
                            ltvItem.SubItems.Add("").Tag = true; ;
                        }
                        listView1.Items.Add(ltvItem);
                    }
                }

                // Records this view as the current tab.
                m_nCurTab = nUserGroup;

                listView1.EndUpdate();
                return;
            }

            // Equipment-variable view, laid out like the user-variable view, except the row count
            // for each pair is the length of its first list, so the second list must be at least
            // as long.
            if (nUserGroup == m_nEquipVarTabIndex)
            {
                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                listView1.Columns.Add(CLangGlobal.m_dictLanguage["66"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["67"], 120, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["68"], 160, HorizontalAlignment.Center);

                for (i1 = 0; i1 < m_listEquipVar.Count; i1 += 2)
                {
                    for (i = 0; i < m_listEquipVar[i1].Count; i++)
                    {
                        ltvItem = new ListViewItem("");
                        ltvItem.SubItems[0].Tag = null;
                        if (m_listEquipVarDiff.Contains((UInt32)i))
                        {
                            BackReadOnly = Color.Red;
                            ltvItem.SubItems.Add(i.ToString(), this.BackColor, BackReadOnly, GlobalParam.font).Tag = null;
                        }
                        else
                        {
                            ltvItem.SubItems.Add(i.ToString()).Tag = null;
                        }
                        ltvItem.UseItemStyleForSubItems = false;
                        if (BitConverter.ToUInt16(m_listEquipVar[i1][i], 4) != 65535)
                        {
                            ltvItem.SubItems.Add(BitConverter.ToUInt16(m_listEquipVar[i1][i], 4).ToString()).Tag = true; ;
                            ltvItem.SubItems.Add(BitConverter.ToUInt16(m_listEquipVar[i1 + 1][i], 4).ToString()).Tag = true; ;
                        }
                        else
                        {
                            ltvItem.SubItems.Add("").Tag = true; ;
                            ltvItem.SubItems.Add("").Tag = true; ;
                        }
                        listView1.Items.Add(ltvItem);
                    }
                }

                m_nCurTab = nUserGroup;

                listView1.EndUpdate();
                return;
            }

            // Lathe cutter offset view: one row per cutter number and one column per axis list.
            if (nUserGroup == m_nLatheCutterOffsetTabIndex)
            {
                // nDataCount ends as the longest per-axis list length and sets how many rows are
                // built.
                nDataCount = 0;
                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                listView1.Columns.Add(CLangGlobal.m_dictLanguage["66"], 80, HorizontalAlignment.Center);
                // Columns follow list order so a column's position matches its list index. An
                // empty list still gets a zero-width blank column to keep that alignment. Headers
                // use the axis letter for the list index, so more than ten lists would index past
                // strMLCEditSelect.
                for (i1 = 0; i1 < m_listLatheCutterOffset.Count; i1++)
                {
                    nDataCount = m_listLatheCutterOffset[i1].Count > nDataCount ? m_listLatheCutterOffset[i1].Count : nDataCount;
                    if (m_listLatheCutterOffset[i1].Count != 0)
                    {
                        listView1.Columns.Add(string.Format("{0} " + CLangGlobal.m_dictLanguage["157"], strMLCEditSelect[i1]), 150, HorizontalAlignment.Center);
                    }
                    else
                    {
                        listView1.Columns.Add("", 0, HorizontalAlignment.Center);
                    }
                }

                // Rows are numbered from 1, but diff entries hold zero-based indexes, so diff
                // entry 0 highlights the row shown as 1.
                for (i2 = 0; i2 < nDataCount; i2++)
                {
                    ltvItem = new ListViewItem("");
                    ltvItem.SubItems[0].Tag = null;
                    if (m_listLatheCutterOffsetDiff.Contains((UInt32)i2))
                    {
                        BackReadOnly = Color.Red;
                        ltvItem.SubItems.Add((i2 + 1).ToString(), this.BackColor, BackReadOnly, GlobalParam.font).Tag = null;
                    }
                    else
                    {
                        ltvItem.SubItems.Add((i2 + 1).ToString()).Tag = null;
                    }
                    // Values are floats at byte offset 4, passed through FloatTransferUnit with
                    // mode 0 and formatted to GlobalParam.DecPoint decimals. Every non-empty list
                    // needs nDataCount entries, since a shorter one throws once i2 passes its end;
                    // empty lists give a blank cell.
                    for (i = 0; i < m_listLatheCutterOffset.Count; i++) // X,Y,Z
                    {
                        if (m_listLatheCutterOffset[i].Count > 0)
                        {
                            ltvItem.SubItems.Add(DoubleTransferToString(FloatTransferUnit(BitConverter.ToSingle(m_listLatheCutterOffset[i][i2], 4), 0), GlobalParam.DecPoint).ToString()).Tag = true; ;
                        }
                        else
                        {
                            ltvItem.SubItems.Add("").Tag = null;
                        }
                    }
                    listView1.Items.Add(ltvItem);
                }

                m_nCurTab = nUserGroup;

                listView1.EndUpdate();
                return;
            }

            // Lathe cutter wear view, built like the offset view, but row numbers are not checked
            // against a diff collection and the row keeps the item's default style.
            if (nUserGroup == m_nLatheCutterWearTabIndex)
            {
                nDataCount = 0;
                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                listView1.Columns.Add(CLangGlobal.m_dictLanguage["66"], 80, HorizontalAlignment.Center);
                for (i1 = 0; i1 < m_listLatheCutterWear.Count; i1++)
                {
                    nDataCount = m_listLatheCutterWear[i1].Count > nDataCount ? m_listLatheCutterWear[i1].Count : nDataCount;
                    if (m_listLatheCutterWear[i1].Count != 0)
                    {
                        listView1.Columns.Add(string.Format("{0} " + CLangGlobal.m_dictLanguage["158"], strMLCEditSelect[i1]), 150, HorizontalAlignment.Center);
                    }
                    else
                    {
                        listView1.Columns.Add("", 0, HorizontalAlignment.Center);
                    }
                }

                for (i2 = 0; i2 < nDataCount; i2++)
                {
                    ltvItem = new ListViewItem("");
                    ltvItem.SubItems[0].Tag = null;
                    ltvItem.SubItems.Add((i2 + 1).ToString());
                    for (i = 0; i < m_listLatheCutterWear.Count; i++) // X,Y,Z
                    {
                        if (m_listLatheCutterWear[i].Count > 0)
                        {
                            ltvItem.SubItems.Add(DoubleTransferToString(FloatTransferUnit(BitConverter.ToSingle(m_listLatheCutterWear[i][i2], 4), 0), GlobalParam.DecPoint).ToString()).Tag = true; ;
                        }
                        else
                        {
                            ltvItem.SubItems.Add("").Tag = null;
                        }
                    }
                    listView1.Items.Add(ltvItem);
                }

                m_nCurTab = nUserGroup;

                listView1.EndUpdate();
                return;
            }

            // Lathe cutter point view with three fixed value columns.
            if (nUserGroup == m_nLatheCutterPointTabIndex)
            {
                nDataCount = 0;
                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                listView1.Columns.Add(CLangGlobal.m_dictLanguage["66"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["159"], 150, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["160"], 150, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["161"], 150, HorizontalAlignment.Center);

                // The row count comes from the first list only; with no lists nDataCount stays 0
                // and only the headers appear.
                if (m_listLatheCutterPoint.Count > 0)
                {
                    nDataCount = m_listLatheCutterPoint[0].Count > nDataCount ? m_listLatheCutterPoint[0].Count : nDataCount;
                }
                for (i2 = 0; i2 < nDataCount; i2++)
                {
                    ltvItem = new ListViewItem("");
                    ltvItem.SubItems[0].Tag = null;
                    ltvItem.SubItems.Add((i2 + 1).ToString());
                    for (i = 0; i < m_listLatheCutterPoint.Count; i++) // X,Y,Z
                    {
                        if (m_listLatheCutterPoint[i].Count > 0)
                        {
                            // List 2 is read as a UInt32 and shown as a plain integer; the other
                            // lists are converted floats as in the offset view.
                            if (i == 2)
                            {
                                ltvItem.SubItems.Add(BitConverter.ToUInt32(m_listLatheCutterPoint[i][i2], 4).ToString()).Tag = true; ;
                            }
                            else
                            {
                                ltvItem.SubItems.Add(DoubleTransferToString(FloatTransferUnit(BitConverter.ToSingle(m_listLatheCutterPoint[i][i2], 4), 0), GlobalParam.DecPoint).ToString()).Tag = true; ;
                            }
                        }
                        else
                        {
                            ltvItem.SubItems.Add("").Tag = null;
                        }
                    }
                    listView1.Items.Add(ltvItem);
                }

                m_nCurTab = nUserGroup;

                listView1.EndUpdate();
                return;
            }

            // G-coordinate view. The loop builds 71 row labels: nIndex2 starts at 53 and is
            // incremented after every label, so index 0 is "OFFSET", 1 to 6 are G54 to G59, and 7
            // to 70 are G54P01 to G54P64.
            if (nUserGroup == m_nGCoordTabIndex)
            {
                string[] strItem = new string[71];
                nIndex1 = 0;
                nIndex2 = 53;
                for (i = 0; i <= 70; i++)
                {
                    // Resetting to 1 at i = 7 makes the extended labels count from 01; "D2" pads
                    // them to two digits.
                    if (i == 7)
                    {
                        nIndex2 = 1;
                    }
                    if (i == 0)
                    {
                        strItem[nIndex1] = "OFFSET";
                    }
                    else if (i < 7)
                    {
                        strItem[nIndex1] = "G" + nIndex2;
                    }
                    else
                    {
                        strItem[nIndex1] = "G54P" + nIndex2.ToString("D2");
                    }
                    nIndex2++;
                    nIndex1++;
                }


                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                listView1.Columns.Add(CLangGlobal.m_dictLanguage["142"], 80, HorizontalAlignment.Center);


                // Adds one column for each axis 0 to 8 that some port-info entry with at least
                // five fields assigns through field 2. Axes are added in letter order, not port
                // order, and "S" is never reached.
                for (i = 0; i < strMLCEditSelect.Length - 1; ++i)
                {
                    Boolean bIsEdit = false;
                    for (i2 = 0; i2 < m_listPortInfo.Count; i2++)
                    {
                        if (bIsEdit)
                        {
                            break;
                        }
                        strPortInfo = m_listPortInfo[i2];
                        string[] strSplitStr = strPortInfo.Split(',');
                        if (strSplitStr.Length >= 5)
                        {
                            if (Convert.ToInt32(strSplitStr[2]) == i)
                            {
                                bIsEdit = true;
                            }
                        }
                    }
                    if (bIsEdit)
                    {
                        listView1.Columns.Add(String.Format(CLangGlobal.m_dictLanguage["51"] + " {0}", strMLCEditSelect[i]), 150, HorizontalAlignment.Center);
                    }
                }

                // One row per m_listGCoord entry, labelled by its position, so more than 71
                // entries would index past strItem.
                for (i1 = 0; i1 < m_listGCoord.Count; i1++)
                {
                    ltvItem = new ListViewItem("");
                    ltvItem.SubItems[0].Tag = null;
                    if (m_listGCoordDiff.Contains((UInt32)i1))
                    {
                        BackReadOnly = Color.Red;
                        ltvItem.SubItems.Add(strItem[i1], this.BackColor, BackReadOnly, GlobalParam.font).Tag = null;
                    }
                    else
                    {
                        ltvItem.SubItems.Add(strItem[i1]).Tag = null;
                    }
                    ltvItem.UseItemStyleForSubItems = false;
                    // Each entry's values are doubles at byte offset 4, converted by
                    // DoubleTransferUnit with mode 0, and added left to right in list order,
                    // independent of which axis columns were created.
                    for (i = 0; i < m_listGCoord[i1].Count; i++) // X,Y
                    {
                        ltvItem.SubItems.Add(DoubleTransferToString(DoubleTransferUnit(BitConverter.ToDouble(m_listGCoord[i1][i], 4), 0), GlobalParam.DecPoint).ToString()).Tag = true; ;
                    }
                    listView1.Items.Add(ltvItem);
                }


                m_nCurTab = nUserGroup;

                listView1.EndUpdate();
                return;
            }

            // Cutter information view: one number column and five value columns.
            if (nUserGroup == m_nCutterInfoTabIndex)
            {
                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                listView1.Columns.Add(CLangGlobal.m_dictLanguage["66"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["136"], 120, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["137"], 120, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["138"], 120, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["139"], 120, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["140"], 120, HorizontalAlignment.Center);
                // Any exception in the fill, such as a group with fewer than five lists or a list
                // shorter than the first in its group, is swallowed. Rows already added stay, and
                // the method still reaches EndUpdate.
                try
                {
                    // m_listCutterInfo is read in groups of five lists. Lists i to i + 3 hold
                    // floats and list i + 4 a UInt32, and each entry of list i gives one row
                    // across the five lists.
                    for (i = 0; i < m_listCutterInfo.Count; i += 5)
                    {
                        for (i1 = 0; i1 < m_listCutterInfo[i].Count; i1++)
                        {
                            ltvItem = new ListViewItem("");
                            ltvItem.SubItems[0].Tag = null;
                            if (m_listCutterInfoDiff.Contains((UInt32)i1))
                            {
                                BackReadOnly = Color.Red;
                                ltvItem.SubItems.Add((i1 + 1).ToString(), this.BackColor, BackReadOnly, GlobalParam.font).Tag = null;
                            }
                            else
                            {
                                ltvItem.SubItems.Add((i1 + 1).ToString()).Tag = null;
                            }
                            ltvItem.UseItemStyleForSubItems = false;

                            // A UInt16 of 65535 at byte offset 4 of the first list's entry marks
                            // an unused cutter, whose value cells are left blank.
                            if (BitConverter.ToUInt16(m_listCutterInfo[i][i1], 4) != 65535)
                            {
                                // The four float values go through FloatTransferUnit with mode 0
                                // and are formatted to GlobalParam.DecPoint decimals; the fifth is
                                // shown as a plain integer.
                                ltvItem.SubItems.Add(DoubleTransferToString(FloatTransferUnit(BitConverter.ToSingle(m_listCutterInfo[i][i1], 4), 0), GlobalParam.DecPoint).ToString()).Tag = true; ;
                                ltvItem.SubItems.Add(DoubleTransferToString(FloatTransferUnit(BitConverter.ToSingle(m_listCutterInfo[i + 1][i1], 4), 0), GlobalParam.DecPoint).ToString()).Tag = true; ;
                                ltvItem.SubItems.Add(DoubleTransferToString(FloatTransferUnit(BitConverter.ToSingle(m_listCutterInfo[i + 2][i1], 4), 0), GlobalParam.DecPoint).ToString()).Tag = true; ;
                                ltvItem.SubItems.Add(DoubleTransferToString(FloatTransferUnit(BitConverter.ToSingle(m_listCutterInfo[i + 3][i1], 4), 0), GlobalParam.DecPoint).ToString()).Tag = true; ;
                                ltvItem.SubItems.Add(BitConverter.ToUInt32(m_listCutterInfo[i + 4][i1], 4).ToString()).Tag = true; ;
                            }
                            else
                            {
                                ltvItem.SubItems.Add("").Tag = true; ;
                                ltvItem.SubItems.Add("").Tag = true; ;
                                ltvItem.SubItems.Add("").Tag = true; ;
                                ltvItem.SubItems.Add("").Tag = true; ;
                                ltvItem.SubItems.Add("").Tag = true; ;
                                ltvItem.SubItems.Add("").Tag = true; ;
                            }
                            listView1.Items.Add(ltvItem);
                        }
                    }
                }
                catch
                {
                }

                m_nCurTab = nUserGroup;

                listView1.EndUpdate();
                return;
            }

            // Hold-variable view. Rows follow the dictionary's enumeration order, the key is both
            // the shown number and the diff key, and the value is formatted to
            // GlobalParam.DecPoint decimals. This branch leaves m_nCurTab unchanged.
            if (nUserGroup == m_nHoldVarTabIndex)
            {
                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                listView1.Columns.Add(CLangGlobal.m_dictLanguage["66"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["68"], 160, HorizontalAlignment.Center);

                foreach (KeyValuePair<int, double> pair in m_HoldVarList)
                {
                    ltvItem = new ListViewItem("");
                    ltvItem.SubItems[0].Tag = null;
                    if (m_listHoldVarDiff.Contains((UInt32)pair.Key))
                    {
                        BackReadOnly = Color.Red;
                        ltvItem.SubItems.Add(pair.Key.ToString(), this.BackColor, BackReadOnly, GlobalParam.font).Tag = null;
                    }
                    else
                    {
                        ltvItem.SubItems.Add(pair.Key.ToString()).Tag = null;
                    }
                    ltvItem.SubItems.Add(DoubleTransferToString(pair.Value, GlobalParam.DecPoint)).Tag = true; ;
                    listView1.Items.Add(ltvItem);
                }
                listView1.EndUpdate();
                return;
            }

            // D-register view: each key is shown with a "D" prefix and its 16-bit value as a
            // decimal number. m_nCurTab is not updated here.
            if (nUserGroup == m_MLCHoldVar_D_TabIndex)
            {
                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                listView1.Columns.Add(CLangGlobal.m_dictLanguage["147"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["148"], 160, HorizontalAlignment.Center);

                foreach (KeyValuePair<int, UInt16> pair in m_MLCHoldVar_D)
                {
                    ltvItem = new ListViewItem("");
                    ltvItem.SubItems[0].Tag = null;
                    if (m_MLCHoldVar_D_Diff.Contains((UInt32)pair.Key))
                    {
                        BackReadOnly = Color.Red;
                        ltvItem.SubItems.Add("D" + pair.Key.ToString(), this.BackColor, BackReadOnly, GlobalParam.font).Tag = null;
                    }
                    else
                    {
                        ltvItem.SubItems.Add("D" + pair.Key.ToString()).Tag = null;
                    }
                    ltvItem.SubItems.Add(pair.Value.ToString()).Tag = true; ;
                    listView1.Items.Add(ltvItem);
                }
                listView1.EndUpdate();
                return;
            }

            // Expands each 16-bit word into 16 single-bit entries at consecutive addresses: key
            // 512 with value 0x0005 gives 512 → 1, 513 → 0, 514 → 1 and 515 to 527 → 0. Keys
            // closer than 16 apart make Add throw on the repeated address.
            if (nUserGroup == m_MLCHoldVar_M_TabIndex)
            {
                Dictionary<int, UInt16> dicTemp = new Dictionary<int, UInt16>();
                foreach (KeyValuePair<int, UInt16> pair in m_MLCHoldVar_M)
                {
                    for (i = 0; i < 16; ++i)
                    {
                        dicTemp.Add(pair.Key + i, (UInt16)((pair.Value >> i) & 1));
                    }
                }

                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                // Layout: one label column, then ten columns "+0" to "+9", so the cell in column
                // "+k" of row "Mn" shows address n + k.
                listView1.Columns.Add("", 60, HorizontalAlignment.Center);
                for (i = 0; i < 10; i++)
                {
                    listView1.Columns.Add("+" + i.ToString(), 60, HorizontalAlignment.Center);
                }

                if (dicTemp.Count > 0)
                {
                    // Rows run from 510 to 1020 in steps of 10, but only addresses 512 to 1023 get
                    // a value: row M510 starts with two blanks, and row M1020 shows 1020 to 1023
                    // followed by six blanks. Every address from 512 to 1023 must be in dicTemp or
                    // the indexer throws; with dicTemp empty no rows are added.
                    for (i = 510; i <= 1020; i += 10)
                    {
                        ltvItem = new ListViewItem("");
                        ltvItem.SubItems[0].Tag = null;
                        ltvItem.SubItems.Add("M" + i).Tag = null;
                        for (i1 = 0; i1 < 10; i1++)
                        {
                            if (i + i1 >= 512 && i + i1 <= 1023)
                            {
                                // Diff entries are M addresses; a match paints that single bit
                                // cell red.
                                if (m_MLCHoldVar_M_Diff.Contains((UInt32)(i + i1)))
                                {
                                    BackReadOnly = Color.Red;
                                    ltvItem.SubItems.Add(dicTemp[i + i1].ToString(), this.BackColor, BackReadOnly, GlobalParam.font).Tag = true; ;
                                }
                                else
                                {
                                    ltvItem.SubItems.Add(dicTemp[i + i1].ToString()).Tag = true; ;
                                }
                            }
                            else
                            {
                                ltvItem.SubItems.Add("").Tag = null;
                            }
                        }
                        listView1.Items.Add(ltvItem);
                    }
                }
                listView1.EndUpdate();
                return;
            }

            // Extended-variable view, laid out like the hold-variable view and also leaving
            // m_nCurTab unchanged.
            if (nUserGroup == m_nExtendedVarTabIndex)
            {
                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                listView1.Columns.Add(CLangGlobal.m_dictLanguage["66"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["68"], 160, HorizontalAlignment.Center);

                foreach (KeyValuePair<int, double> pair in m_ExtendedVarList)
                {
                    ltvItem = new ListViewItem("");
                    ltvItem.SubItems[0].Tag = null;
                    if (m_listExtendedVarDiff.Contains((UInt32)pair.Key))
                    {
                        BackReadOnly = Color.Red;
                        ltvItem.SubItems.Add(pair.Key.ToString(), this.BackColor, BackReadOnly, GlobalParam.font).Tag = null;
                    }
                    else
                    {
                        ltvItem.SubItems.Add(pair.Key.ToString()).Tag = null;
                    }
                    ltvItem.SubItems.Add(DoubleTransferToString(pair.Value, GlobalParam.DecPoint)).Tag = true; ;
                    listView1.Items.Add(ltvItem);
                }
                listView1.EndUpdate();
                return;
            }

            if (nUserGroup == m_nRIOTabIndex)
            {
                // Clear removes the columns too, including the hidden column 0, so the first
                // header added here is visible and the row label in the item text shows in it.
                listView1.Clear();
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["102"], 140, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["50"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["96"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["97"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["98"], 100, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["99"], 80, HorizontalAlignment.Center);

                // Only the first data set is read. Each value is found by locating its ID's
                // position in m_listAllDataIDs[0] and reading the same position in
                // m_listAllDataValues[0].
                if (m_listAllDataIDs.Count > 0)
                {
                    string strData = "";
                    UInt32 nData = 0;
                    // Eight numbered rows; row i reads bit i, or the two-bit field i, of the
                    // values below.
                    for (i = 0; i < 8; i++)
                    {
                        strData = "";
                        nData = 0;
                        ltvItem = new ListViewItem((i + 1).ToString());
                        ltvItem.UseItemStyleForSubItems = false;
                        ltvItem.SubItems.Add("");
                        if (m_listAllDataIDs[0].IndexOf(2025) >= 0)
                        {
                            // Shift binds tighter than the mask, so this is bit i of ID 2025's
                            // value; a set bit shows "V".
                            nData = m_listAllDataValues[0][m_listAllDataIDs[0].IndexOf(2025)] >> i & 1;
                            strData = nData != 0 ? "V" : "";
                            ltvItem.SubItems.Add(strData);
                        }
                        else
                        {
                            ltvItem.SubItems.Add("");
                        }

                        if (m_listAllDataIDs[0].IndexOf(2024) >= 0)
                        {
                            // Two-bit field at bits 2i and 2i + 1 of ID 2024's value: 0x000C gives
                            // 3 for row i = 1. nData keeps this field for the next two cells and
                            // stays 0 when ID 2024 is absent.
                            nData = m_listAllDataValues[0][m_listAllDataIDs[0].IndexOf(2024)] >> (i * 2) & 3;
                            ltvItem.SubItems.Add(nData.ToString());
                        }
                        else
                        {
                            ltvItem.SubItems.Add("");
                        }

                        if (m_listAllDataIDs[0].IndexOf(2030) >= 0)
                        {
                            // Only the first row with field value 3 shows ID 2030's and ID 2031's
                            // values as four hex digits each; ID 2031 must then be present, since
                            // an index of -1 would throw.
                            if (i == 0 && nData == 3)
                            {
                                ltvItem.SubItems.Add(String.Format("{0:X4}" + "{1:X4}", m_listAllDataValues[0][m_listAllDataIDs[0].IndexOf(2030)], m_listAllDataValues[0][m_listAllDataIDs[0].IndexOf(2031)]));
                            }
                            else
                            {
                                ltvItem.SubItems.Add("");
                            }
                        }
                        else
                        {
                            ltvItem.SubItems.Add("");
                        }

                        if (m_listAllDataIDs[0].IndexOf(2040) >= 0)
                        {
                            // With field value 3 the cell shows bit i of ID 2040's value. nData is
                            // overwritten here, but it is reset at the top of the next row.
                            if (nData == 3)
                            {
                                nData = m_listAllDataValues[0][m_listAllDataIDs[0].IndexOf(2040)] >> i & 1;
                                strData = nData != 0 ? "V" : "";
                                ltvItem.SubItems.Add(strData);
                            }
                            else
                            {
                                ltvItem.SubItems.Add("");
                            }
                        }
                        else
                        {
                            ltvItem.SubItems.Add("");
                        }
                        listView1.Items.Add(ltvItem);
                    }


                    // Extra row showing ID 2040's value shifted right by 13.
                    if (m_listAllDataIDs[0].IndexOf(2040) >= 0)
                    {
                        ltvItem = new ListViewItem(CLangGlobal.m_dictLanguage["100"]);
                        ltvItem.SubItems.Add((m_listAllDataValues[0][m_listAllDataIDs[0].IndexOf(2040)] >> 13).ToString());
                        ltvItem.SubItems.Add("");
                        ltvItem.SubItems.Add("");
                        ltvItem.SubItems.Add("");
                        ltvItem.SubItems.Add("");
                        listView1.Items.Add(ltvItem);
                    }

                    // Nine more rows for axis letters X to U (indexes 0 to 8), each showing "V"
                    // when bit i of ID 2026's value is set.
                    if (m_listAllDataIDs[0].IndexOf(2026) >= 0)
                    {
                        for (i = 0; i < 9; i++)
                        {
                            strData = "";
                            nData = 0;
                            ltvItem = new ListViewItem(CLangGlobal.m_dictLanguage["101"] + " " + strMLCEditSelect[i]);
                            ltvItem.SubItems.Add("");
                            nData = m_listAllDataValues[0][m_listAllDataIDs[0].IndexOf(2026)] >> i & 1;
                            strData = nData != 0 ? "V" : "";
                            ltvItem.SubItems.Add(strData);
                            ltvItem.SubItems.Add("");
                            ltvItem.SubItems.Add("");
                            ltvItem.SubItems.Add("");
                            listView1.Items.Add(ltvItem);
                        }
                    }
                }
                listView1.EndUpdate();
                return;
            }

            // Equipment information view. Clear drops column 0 again, so each key shows as visible
            // item text; the value cell gets Tag true.
            if (nUserGroup == m_nEquipInfoTabIndex)
            {
                listView1.Clear();
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["48"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["134"], 260, HorizontalAlignment.Center);

                foreach (KeyValuePair<int, string> pair in m_EquipInfoList)
                {
                    ltvItem = new ListViewItem(pair.Key.ToString());
                    ltvItem.SubItems.Add(pair.Value.ToString()).Tag = true; ;

                    listView1.Items.Add(ltvItem);
                }
                listView1.EndUpdate();
                return;
            }

            // Version view. Descriptions come from language keys counting up from "104" in
            // enumeration order, so the third entry uses "106"; each such key must exist in
            // m_dictLanguage.
            if (nUserGroup == m_nVersionTabIndex)
            {
                listView1.Clear();
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["48"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["49"], 260, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["50"], 200, HorizontalAlignment.Center);

                int nVersionTextIndex = 104;

                foreach (KeyValuePair<int, string> pair in m_VersionList)
                {
                    ltvItem = new ListViewItem(pair.Key.ToString());
                    ltvItem.SubItems.Add(CLangGlobal.m_dictLanguage[nVersionTextIndex.ToString()]);
                    nVersionTextIndex++;
                    ltvItem.SubItems.Add(pair.Value.ToString());
                    listView1.Items.Add(ltvItem);
                }
                listView1.EndUpdate();
                return;
            }

            if (nUserGroup == m_nAlarmTabIndex)
            {
                // Removes every column, including column 0, then adds a new 80-wide first column
                // so the row number in the item text is visible.
                for (i = 0; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(0);
                }

                listView1.Columns.Add("", 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["48"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["49"], 300, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["53"], 200, HorizontalAlignment.Center);

                string strAlarm = "";
                string strFix = "";
                int intFix;
                UInt16 nAlarmTemp;
                // Each alarm record is a byte array: bytes 0 and 1 hold the code, bytes 2 to 5 the
                // packed time and the 13 bytes from offset 6 the raw data, so a record needs at
                // least 19 bytes.
                for (i = 0; i < m_listAlarms.Count; i++)
                {
                    intFix = 0;
                    nAlarmTemp = BitConverter.ToUInt16(m_listAlarms[i], 0);
                    strFix = "";
                    ltvItem = new ListViewItem((i + 1).ToString());
                    ltvItem.UseItemStyleForSubItems = false;
                    ltvItem.SubItems[0].Tag = null;
                    intFix = BitConverter.ToUInt16(m_listAlarms[i], 0);
                    // Codes 0 to 511 show as "A" plus hex, so 255 becomes "AFF"; larger codes show
                    // as plain hex of at least two digits.
                    if (intFix >= 0 && intFix <= 511)
                    {
                        ltvItem.SubItems.Add(String.Format("A{0:X}", intFix));
                    }
                    else
                    {
                        ltvItem.SubItems.Add(String.Format("{0:X2}", intFix));
                    }
                    // The raw data bytes are joined as two-digit hex after "0x".
                    strAlarm = "0x";
                    for (int a = 0; a < 13; a++)
                    {
                        strAlarm += String.Format("{0:X2}", m_listAlarms[i][6 + a]);
                    }
                    // When bits 9 to 12 of the code are all set, the low four bits are cleared
                    // before the description lookup, so 0x1E05 and 0x1E0F both use the entry for
                    // 0x1E00. Otherwise codes 0 to 511 get a fixed language text and larger codes
                    // look up the full code. With no description found, only the hex data is
                    // shown.
                    if ((nAlarmTemp & 0x1E00) == 0x1E00 || (nAlarmTemp & 0x1F00) == 0x1F00)
                    {
                        nAlarmTemp = (UInt16)(nAlarmTemp & 0xFFF0);
                        if (m_AlarmDescription.TryGetValue((UInt32)nAlarmTemp, out strFix))
                        {
                            ltvItem.SubItems.Add(strFix + "(" + strAlarm + ")");
                        }
                        else
                        {
                            ltvItem.SubItems.Add(strAlarm);
                        }
                    }
                    else if (intFix >= 0 && intFix <= 511)
                    {
                        ltvItem.SubItems.Add(CLangGlobal.m_dictLanguage["143"]);
                    }
                    else
                    {
                        if (m_AlarmDescription.TryGetValue((UInt32)nAlarmTemp, out strFix))
                        {
                            ltvItem.SubItems.Add(strFix + "(" + strAlarm + ")");
                        }
                        else
                        {
                            ltvItem.SubItems.Add(strAlarm);
                        }
                    }
                    // Time fields from the top: bits 26 and up hold a year digit, 22 to 25 the
                    // month, 17 to 21 the day, 12 to 16 the hour, 6 to 11 the minute and 0 to 5
                    // the second.
                    UInt32 alarmTime = BitConverter.ToUInt32(m_listAlarms[i], 2);
                    strFix = m_nAlarmYear.ToString();
                    // The last decimal digit of m_nAlarmYear is compared with the stored year
                    // field. If the digit is at most the field, m_nAlarmYear is shown as is;
                    // otherwise the year is m_nAlarmYear - 10 + field. With a last digit of 3 and
                    // a field of 1, 3 > 1, so the year shown is m_nAlarmYear - 9.
                    if (((byte)strFix[strFix.Length - 1] - '0') <= (alarmTime >> 26))
                    {
                        ltvItem.SubItems.Add(String.Format("{0:D4}/{1:D02}/{2:D02} {3:D02}:{4:D02}:{5:D02}", m_nAlarmYear, alarmTime >> 22 & 15, alarmTime >> 17 & 31, alarmTime >> 12 & 31, alarmTime >> 6 & 63, alarmTime & 63));
                    }
                    else
                    {
                        ltvItem.SubItems.Add(String.Format("{0:D4}/{1:D02}/{2:D02} {3:D02}:{4:D02}:{5:D02}", m_nAlarmYear - 10 + (alarmTime >> 26), alarmTime >> 22 & 15, alarmTime >> 17 & 31, alarmTime >> 12 & 31, alarmTime >> 6 & 63, alarmTime & 63));
                    }

                    listView1.Items.Add(ltvItem);
                }


                listView1.EndUpdate();

                // The message box is emptied once the alarm list is built; this branch leaves
                // m_nCurTab unchanged.
                textBoxMsg.Text = "";


                return;
            }

            // Servo parameter view: group, number and description columns, then one value column
            // per channel.
            if (nUserGroup == m_nServoTabIndex)
            {
                for (i = 1; i < nColCount; i++)
                {
                    listView1.Columns.RemoveAt(1);
                }

                listView1.Columns.Add(CLangGlobal.m_dictLanguage["52"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["60"], 80, HorizontalAlignment.Center);
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["61"], 320, HorizontalAlignment.Center);

                // For each non-empty channel list, the first port-info entry whose field 0 equals
                // the list index and whose axis index is below 10 names the column. A non-empty
                // list with no such port adds no header.
                if (m_listServoInfo.Count > 0)
                {
                    for (i1 = 0; i1 < m_listServoInfo.Count; i1++)
                    {

                        if (m_listServoInfo[i1].Count > 0)
                        {
                            for (i2 = 0; i2 < m_listPortInfo.Count; i2++)
                            {
                                strPortInfo = m_listPortInfo[i2];
                                string[] strSplitStr = strPortInfo.Split(',');
                                if (strSplitStr.Length >= 5)
                                {
                                    int nCH = Convert.ToInt32(strSplitStr[0]);
                                    int nCHIndex = Convert.ToInt32(strSplitStr[2]);
                                    if (nCH == i1 && nCHIndex < 10)
                                    {
                                        listView1.Columns.Add(String.Format(CLangGlobal.m_dictLanguage["51"] + " {0}", strMLCEditSelect[nCHIndex]), 150, HorizontalAlignment.Center);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    var TempServoStruct = new SERVO_STRUCT();
                    Boolean bExist = false;
                    Boolean bIsDiff = false;
                    // Rows walk every group i and the numbers 0 to m_listMaxNoPerGroup[i]
                    // inclusive. The lookup key packs the number in the high 16 bits and the group
                    // in the low 16 bits, so group 3, number 5 gives (5 << 16) + 3 = 327683.
                    for (i = 0; i < m_listMaxNoPerGroup.Count; i++)
                    {
                        for (i1 = 0; i1 <= m_listMaxNoPerGroup[i]; i1++)
                        {
                            ltvItem1 = new ListViewItem("");
                            uint pkey = (uint)((i1 << 16) + i);
                            bExist = m_dictServoTag.TryGetValue(pkey, out TempServoStruct);

                            // A row is skipped when no descriptor exists for the key or when the
                            // descriptor's Type text does not contain "18".
                            if (!bExist || TempServoStruct.Type.IndexOf("18") == -1)
                            {
                                continue;
                            }

                            bIsDiff = false;
                            // A key found in any channel's diff set paints "P" plus the group red,
                            // and both label cells get Tag -1. With m_bDiffOnly set, keys found in
                            // no diff set are skipped.
                            for (i2 = 0; i2 < m_listServoInfo.Count; i2++)
                            {
                                if (m_listServoDiff[i2].Contains(pkey))
                                {
                                    BackReadOnly = Color.Red;
                                    ltvItem1.SubItems.Add("P" + i, this.BackColor, BackReadOnly, this.Font).Tag = -1;
                                    ltvItem1.SubItems.Add("" + i1).Tag = -1;
                                    bIsDiff = true;
                                    break;
                                }
                            }
                            if (!bIsDiff && m_bDiffOnly)
                            {
                                continue;
                            }

                            if (!bIsDiff)
                            {
                                ltvItem1.SubItems.Add("P" + i).Tag = null;
                                ltvItem1.SubItems.Add("" + i1).Tag = null;
                            }
                            if (bExist)
                                ltvItem1.SubItems.Add(TempServoStruct.Disp + "(" + TempServoStruct.Name + ")").Tag = null;
                            else
                                ltvItem1.SubItems.Add("").Tag = null;

                            Boolean bCheckOne = false;
                            // Channel entries are byte arrays with the key as a UInt32 at offset 0
                            // and the value as a UInt32 at offset 4. The first match in each
                            // non-empty channel fills its cell, a non-empty channel with no match
                            // gets a blank, and empty channels add no cell.
                            for (int nServo = 0; nServo < m_listServoInfo.Count; nServo++)
                            {
                                bCheckOne = false;
                                if (m_listServoInfo[nServo].Count != 0)
                                {
                                    for (int nItem = 0; nItem < m_listServoInfo[nServo].Count; nItem++)
                                    {
                                        if (pkey == BitConverter.ToUInt32(m_listServoInfo[nServo][nItem], 0))
                                        {
                                            if (TempServoStruct != null)
                                            {
                                                // Right equal to "65535" shows the value on light
                                                // gray with Tag null. Otherwise Tag packs the
                                                // channel and the entry position as ((nServo + 1) <<
                                                // 16) + nItem, so channel 0, item 7 gives 65543.
                                                if (TempServoStruct.Right == "65535")
                                                {
                                                    ltvItem1.SubItems.Add(TypeConvert(BitConverter.ToUInt32(m_listServoInfo[nServo][nItem], 4), TempServoStruct.DataType, 3), this.ForeColor, Color.LightGray, GlobalParam.font).Tag = null;
                                                }
                                                else
                                                {
                                                    ltvItem1.SubItems.Add(TypeConvert(BitConverter.ToUInt32(m_listServoInfo[nServo][nItem], 4), TempServoStruct.DataType, 3)).Tag = nItem + ((nServo + 1) << 16);
                                                }
                                            }
                                            else
                                            {
                                                ltvItem1.SubItems.Add(BitConverter.ToUInt32(m_listServoInfo[nServo][nItem], 4) + "").Tag = nItem + ((nServo + 1) << 16);
                                            }
                                            bCheckOne = true;
                                            break;
                                        }
                                    }
                                    if (!bCheckOne)
                                    {
                                        ltvItem1.SubItems.Add("");
                                    }
                                }
                            }

                            listView1.Items.Add(ltvItem1);
                        }
                    }
                }
                m_nCurTab = nUserGroup;
                listView1.EndUpdate();
                return;
            }

            // Any index not matched above is a parameter group. IsAxisOnly decides whether the
            // third header column is left out, and IsAxisRelation adds one column per axis used by
            // port info, chosen as in the G-coordinate view.
            Boolean bIsAxis = IsAxisOnly(nUserGroup);

            for (i = 1; i < nColCount; i++)
            {
                listView1.Columns.RemoveAt(1);
            }

            listView1.Columns.Add(CLangGlobal.m_dictLanguage["48"], 80, HorizontalAlignment.Center);
            listView1.Columns.Add(CLangGlobal.m_dictLanguage["49"], 260, HorizontalAlignment.Center);
            if (!bIsAxis)
            {
                listView1.Columns.Add(CLangGlobal.m_dictLanguage["50"], 180, HorizontalAlignment.Center);
            }

            if (IsAxisRelation(nUserGroup))
            {
                for (i = 0; i < strMLCEditSelect.Length - 1; ++i)
                {
                    Boolean bIsEdit = false;
                    for (i2 = 0; i2 < m_listPortInfo.Count; i2++)
                    {
                        if (bIsEdit)
                        {
                            break;
                        }
                        strPortInfo = m_listPortInfo[i2];
                        string[] strSplitStr = strPortInfo.Split(',');
                        if (strSplitStr.Length >= 5)
                        {
                            if (Convert.ToInt32(strSplitStr[2]) == i)
                            {
                                bIsEdit = true;
                            }
                        }
                    }
                    if (bIsEdit)
                    {
                        listView1.Columns.Add(String.Format(CLangGlobal.m_dictLanguage["51"] + " {0}", strMLCEditSelect[i]), 150, HorizontalAlignment.Center);
                    }
                }
            }

            // Recorded before filling; with m_bHasDatas false only the headers remain.
            m_nCurTab = nUserGroup;

            int index = -1;
            UInt16 nIndex = 0;
            string strParamDesc = "";

            if (m_bHasDatas)
            {
                // Parameters are listed in m_Params order. uID is parsed as a UInt16, which throws
                // on non-numeric text or values above 65535, and a parameter is kept only if this
                // group's ID list contains it.
                for (i = 0; i < m_Params.m_Params.Count; i++)
                {
                    nIndex = System.Convert.ToUInt16(m_Params.m_Params[i].uID);
                    if (m_Groups.Groups[nUserGroup].IndexOf(nIndex) != -1)
                    {
                        ltvItem = new ListViewItem("");
                        ltvItem.UseItemStyleForSubItems = false;
                        ltvItem.SubItems[0].Tag = null;
                        // A parameter in m_listDiff gets a red ID cell; any other is skipped when
                        // m_bDiffOnly is set. A description from m_IDDescription, looked up by the
                        // ID as a number, is appended to the name in parentheses.
                        if (m_listDiff.Contains(nIndex))
                        {
                            BackReadOnly = Color.Red;
                            ltvItem.SubItems.Add(m_Params.m_Params[i].uID, this.BackColor, BackReadOnly, GlobalParam.font).Tag = null;
                            if (m_IDDescription.TryGetValue(nIndex, out strParamDesc))
                            {
                                ltvItem.SubItems.Add(m_Params.m_Params[i].strParaName + "(" + strParamDesc + ")").Tag = null;
                            }
                            else
                            {
                                ltvItem.SubItems.Add(m_Params.m_Params[i].strParaName).Tag = null;
                            }
                        }
                        else
                        {
                            if (m_bDiffOnly)
                            {
                                continue;
                            }
                            ltvItem.SubItems.Add(m_Params.m_Params[i].uID).Tag = null;
                            if (m_IDDescription.TryGetValue(nIndex, out strParamDesc))
                            {
                                ltvItem.SubItems.Add(m_Params.m_Params[i].strParaName + "(" + strParamDesc + ")").Tag = null;
                            }
                            else
                            {
                                ltvItem.SubItems.Add(m_Params.m_Params[i].strParaName).Tag = null;
                            }
                        }
                        // Parameters whose own uGroup is axis related get one value for each data
                        // set that holds the ID; the others read only data set 0.
                        if (IsAxisRelation(m_Params.m_Params[i].uGroup))
                        {
                            // The blank fills the third header column when that column exists, so
                            // the values start under the axis columns.
                            if (!bIsAxis)
                            {
                                ltvItem.SubItems.Add("").Tag = null;
                            }
                            for (i1 = 0; i1 < m_listAllDataIDs.Count; i1++)
                            {
                                if (m_listAllDataIDs[i1].Count > 0)
                                {
                                    index = m_listAllDataIDs[i1].IndexOf(nIndex);
                                    if (index != -1)
                                    {
                                        // ID 10030 spans two entries: when the ID appears again
                                        // after index, the converted values at index and index + 1
                                        // are joined into one cell; when it appears only once,
                                        // nothing is added for that data set.
                                        if (nIndex == 10030)
                                        {
                                            if (m_listAllDataIDs[i1].IndexOf(nIndex, index + 1) != -1)
                                            {
                                                ltvItem.SubItems.Add(TypeConvert(m_listAllDataValues[i1][index], m_Params.m_Params[i].bDisplayType, 3) + TypeConvert(m_listAllDataValues[i1][index + 1], m_Params.m_Params[i].bDisplayType, 3)).Tag = (i1 + 1) << 8;
                                            }
                                        }
                                        else if (m_Params.m_Params[i].listBitInfo.Count != 0 && m_bUserVersion)
                                        {
                                            Color ReadColor = Color.LightGray;
                                            ltvItem.SubItems.Add(TypeConvert(m_listAllDataValues[i1][index], m_Params.m_Params[i].bDisplayType, 3), this.ForeColor, ReadColor, GlobalParam.font).Tag = null;
                                        }
                                        else
                                        {
                                            // Group "4" parameters are formatted with five
                                            // decimals, others with GlobalParam.DecPoint. Tag (i1
                                            // + 1) << 8 records the data set, so the third set
                                            // gives 768.
                                            string strText = "";
                                            if (m_Params.m_Params[i].uGroup == "4")
                                            {
                                                strText = TypeConvert(m_listAllDataValues[i1][index], m_Params.m_Params[i].bDisplayType, 5);
                                            }
                                            else
                                            {
                                                strText = TypeConvert(m_listAllDataValues[i1][index], m_Params.m_Params[i].bDisplayType, GlobalParam.DecPoint);
                                            }
                                            ltvItem.SubItems.Add(strText).Tag = (i1 + 1) << 8;
                                        }
                                    }
                                }
                            }
                            listView1.Items.Add(ltvItem);

                            //2015/07/24 for 顯示 bit type 細項
                            for (i1 = 0; i1 < m_Params.m_Params[i].listBitInfo.Count; i1++)
                            {
                                // One sub-row per bit field of the parameter, with a blank ID
                                // cell. Its description key is the ID plus the one-based field
                                // number over 100, so ID 1234, field 2 looks up 1234.02.
                                ltvItem = new ListViewItem("");
                                ltvItem.SubItems.Add("").Tag = null;

                                if (m_IDDescription.TryGetValue(nIndex + (i1 + 1) / 100.0, out strParamDesc))
                                {
                                    ltvItem.SubItems.Add(m_Params.m_Params[i].listBitInfo[i1].strName + "(" + strParamDesc + ")").Tag = null;
                                }
                                else
                                {
                                    ltvItem.SubItems.Add(m_Params.m_Params[i].listBitInfo[i1].strName).Tag = null;
                                }

                                if (!bIsAxis)
                                {
                                    ltvItem.SubItems.Add("").Tag = null;
                                }

                                for (i2 = 0; i2 < m_listAllDataIDs.Count; i2++)
                                {
                                    if (m_listAllDataIDs[i2].Count > 0 && m_listAllDataIDs[i2].Contains(nIndex))
                                    {
                                        // The mask sets BitLen bits starting at StartBit: StartBit
                                        // 4 and BitLen 3 give 0x0070, and the cell shows (value &
                                        // 0x0070) >> 4. The mask is cut to 16 bits, so a field
                                        // reaching past bit 15 loses its high bits.
                                        UInt16 BitMask = 0;
                                        for (UInt16 tmp = 0; tmp < System.Convert.ToUInt16(m_Params.m_Params[i].listBitInfo[i1].BitLen); tmp++)
                                        {
                                            BitMask = (ushort)(BitMask | (0x01 << (tmp + System.Convert.ToUInt16(m_Params.m_Params[i].listBitInfo[i1].StartBit))));
                                        }

                                        // Permission "65535" gives Tag null. Otherwise Tag holds
                                        // the one-based field number in the low byte and the
                                        // one-based data set above it, so field 0 of data set 1
                                        // gives 1 | (2 << 8) = 513.
                                        if (m_Params.m_Params[i].Permission == "65535")
                                        {
                                            ltvItem.SubItems.Add((((BitMask & m_listAllDataValues[i2][m_listAllDataIDs[i2].IndexOf(nIndex)]) >> Convert.ToUInt16(m_Params.m_Params[i].listBitInfo[i1].StartBit))).ToString()).Tag = null;
                                        }
                                        else
                                        {
                                            ltvItem.SubItems.Add((((BitMask & m_listAllDataValues[i2][m_listAllDataIDs[i2].IndexOf(nIndex)]) >> Convert.ToUInt16(m_Params.m_Params[i].listBitInfo[i1].StartBit))).ToString()).Tag = (i1 + 1) | ((i2 + 1) << 8);
                                        }
                                    }
                                }

                                listView1.Items.Add(ltvItem);
                            }
                        }
                        else
                        {
                            // Non-axis parameters take a single value from data set 0 and are
                            // shown only when that set contains the ID.
                            if (m_listAllDataIDs.Count > 0)
                            {
                                if (m_listAllDataIDs[0].IndexOf(nIndex) != -1)
                                {
                                    // ID 10030 joins the values at index and index + 1 into one
                                    // cell with Tag 0, then adds one blank for every data set,
                                    // including empty ones.
                                    if (nIndex == 10030)
                                    {
                                        index = m_listAllDataIDs[0].IndexOf(nIndex);
                                        ltvItem.SubItems.Add(TypeConvert(m_listAllDataValues[0][index], m_Params.m_Params[i].bDisplayType, 3) + TypeConvert(m_listAllDataValues[0][index + 1], m_Params.m_Params[i].bDisplayType, 3)).Tag = 0;

                                        for (i2 = 0; i2 < m_listAllDataIDs.Count; i2++)
                                        {
                                            ltvItem.SubItems.Add("");
                                        }
                                    }
                                    else
                                    {
                                        index = m_listAllDataIDs[0].IndexOf(nIndex);
                                        // Display type "5" shows the value as a color swatch: the
                                        // background comes from RGB16BitsToColor of the value and
                                        // the text color from its bitwise complement.
                                        if (m_Params.m_Params[i].bDisplayType == "5")
                                        {
                                            Color colorData = RGB16BitsToColor(m_listAllDataValues[0][index]);
                                            Color colorreverse = RGB16BitsToColor(~m_listAllDataValues[0][index]);
                                            ltvItem.UseItemStyleForSubItems = false;
                                            ltvItem.SubItems.Add(TypeConvert(m_listAllDataValues[0][index], m_Params.m_Params[i].bDisplayType, 3), colorreverse, colorData, listView1.Font).Tag = 0;
                                        }
                                        else if (m_Params.m_Params[i].listBitInfo.Count != 0 && m_bUserVersion)
                                        {
                                            Color ReadColor = Color.LightGray;
                                            ltvItem.UseItemStyleForSubItems = false;
                                            ltvItem.SubItems.Add(TypeConvert(m_listAllDataValues[0][index], m_Params.m_Params[i].bDisplayType, 3), this.ForeColor, ReadColor, this.Font).Tag = null;
                                        }
                                        else if (m_Params.m_Params[i].Permission == "65535")
                                        {
                                            Color ReadColor = Color.LightGray;
                                            ltvItem.SubItems.Add(TypeConvert(m_listAllDataValues[0][index], m_Params.m_Params[i].bDisplayType, 3), this.ForeColor, ReadColor, this.Font).Tag = null;
                                        }
                                        else if (nIndex == 10000 || nIndex == 10001 || nIndex == 12000 || nIndex == 12001 || nIndex == 12002)
                                        {
                                            Color ReadColor = Color.LightGray;
                                            ltvItem.SubItems.Add(TypeConvert(m_listAllDataValues[0][index], m_Params.m_Params[i].bDisplayType, 3), this.ForeColor, ReadColor, this.Font).Tag = null;
                                        }
                                        else if (nIndex == 37)
                                        {
                                            // ID 37 reinterprets the low two bytes of the value as
                                            // a signed number, so 65535 shows as -1.
                                            Int16 nIntTemp = BitConverter.ToInt16(BitConverter.GetBytes(m_listAllDataValues[0][index]), 0);
                                            ltvItem.SubItems.Add(nIntTemp.ToString()).Tag = 0;
                                        }
                                        else
                                        {
                                            // Every other value is converted with display
                                            // precision 3 and gets Tag 0.
                                            ltvItem.SubItems.Add(TypeConvert(m_listAllDataValues[0][index], m_Params.m_Params[i].bDisplayType, 3)).Tag = 0;
                                        }
                                        // One blank is added per non-empty data set to pad the
                                        // row.
                                        for (i1 = 0; i1 < m_listAllDataIDs.Count; i1++)
                                        {
                                            if (m_listAllDataIDs[i1].Count > 0)
                                            {
                                                ltvItem.SubItems.Add("");
                                            }
                                        }
                                    }
                                    listView1.Items.Add(ltvItem);

                                    //2015/07/24 for 顯示 bit type 細項
                                    for (i1 = 0; i1 < m_Params.m_Params[i].listBitInfo.Count; i1++)
                                    {
                                        // Bit-field sub-rows for a non-axis parameter, built like
                                        // those above but reading data set 0 only.
                                        ltvItem = new ListViewItem("");
                                        ltvItem.SubItems[0].Tag = null;
                                        ltvItem.SubItems.Add("").Tag = null;
                                        if (m_IDDescription.TryGetValue(nIndex + (i1 + 1) / 100.0, out strParamDesc))
                                        {
                                            ltvItem.SubItems.Add(m_Params.m_Params[i].listBitInfo[i1].strName + "(" + strParamDesc + ")").Tag = null;
                                        }
                                        else
                                        {
                                            ltvItem.SubItems.Add(m_Params.m_Params[i].listBitInfo[i1].strName).Tag = null;
                                        }

                                        UInt16 BitMask = 0;
                                        for (UInt16 tmp = 0; tmp < System.Convert.ToUInt16(m_Params.m_Params[i].listBitInfo[i1].BitLen); tmp++)
                                        {
                                            BitMask = (ushort)(BitMask | (0x01 << (tmp + System.Convert.ToUInt16(m_Params.m_Params[i].listBitInfo[i1].StartBit))));
                                        }

                                        if (m_listAllDataIDs[0].IndexOf(nIndex) != -1)
                                        {
                                            // Here Tag is just the one-based field number, with no
                                            // data set packed above it.
                                            ltvItem.SubItems.Add((((BitMask & m_listAllDataValues[0][m_listAllDataIDs[0].IndexOf(nIndex)]) >> Convert.ToUInt16(m_Params.m_Params[i].listBitInfo[i1].StartBit))).ToString()).Tag = (i1 + 1);
                                        }

                                        for (i2 = 0; i2 < m_listAllDataIDs.Count; i2++)
                                        {
                                            if (m_listAllDataIDs[i2].Count > 0)
                                            {
                                                ltvItem.SubItems.Add("");
                                            }
                                        }

                                        listView1.Items.Add(ltvItem);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached only by the parameter-group view; every other branch has already ended the
            // update and returned.
            listView1.EndUpdate();
        }
    }
}
