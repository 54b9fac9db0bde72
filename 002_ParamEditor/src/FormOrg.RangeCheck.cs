/*
 * Decides whether the text typed into the shared in-place edit box, textBoxEdit, is acceptable for
 * the item selected in listView1. The one method branches on which tab of tabControl1 is active.
 * The servo tab looks up limits in m_dictServoTag by a key built from the row. A set of fixed tabs
 * apply hard-coded numeric, text-length or 0/1 limits to the cell that lies under the edit box.
 * Every other tab resolves the parameter through GetSelectedID and m_Params and checks the text
 * against its limit strings or those of one bit entry. Exceptions from parsing the edit text or
 * the limit strings are caught and turn into false, and several limits shrink when
 * GlobalParam.SysUnitType is nonzero.
 */
namespace ParamEditor
{
    using CNCNetLib;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public partial class FormOrg : Form
    {
        /// <summary>
        /// Returns true when textBoxEdit.Text is allowed for the current selection and false
        /// otherwise. No branch changes form state; the result depends only on the selected row,
        /// the active tab index, the edit box's position and text, and the limit data in
        /// m_dictServoTag, m_Params and GlobalParam.SysUnitType. Paths that find no selected row,
        /// no servo key, no cell under the edit box, no parameter ID or an unhandled parameter
        /// display type fall through to the final return false.
        /// </summary>
        private bool IsInRange()
        {
            // With nothing selected, every tab branch is skipped and the method reaches the final
            // return false.
            if (this.listView1.SelectedItems.Count > 0)
            {
                // Only the first selected item is checked, so multi-selection validates against
                // the row listed first in SelectedItems.
                ListViewItem listViewItem = this.listView1.SelectedItems[0];
                // The tab checks run as an if/else chain on tab index fields. If two of those
                // fields ever hold the same value, only the first matching branch runs, and any
                // index not listed falls to the parameter lookup at the end.
                if (this.tabControl1.SelectedIndex == this.m_nServoTabIndex)
                {
                    // This default instance is only a placeholder; TryGetValue overwrites it, and
                    // it is read only when the lookup succeeds.
                    SERVO_STRUCT servo_struct = new SERVO_STRUCT();
                    try
                    {
                        // The key puts the number after the first 'P' of column 1 in the low 16
                        // bits and column 2's number in the high 16 bits, combined with OR. For
                        // example, "P205" and "3" give 205 | (3 << 16) = 205 + 196608 = 196813. If
                        // column 1 has no 'P', IndexOf returns -1 and the whole text is parsed.
                        // Non-numeric text throws and is caught below as false.
                        uint key = (Convert.ToUInt32(listViewItem.SubItems[1].Text.Substring((listViewItem.SubItems[1].Text.IndexOf('P') + 1))) | (Convert.ToUInt32(listViewItem.SubItems[2].Text) << 0x10));
                        // A key that is not in the dictionary skips the switch and leaves the try
                        // block without returning, so the method ends in the final false.
                        if (this.m_dictServoTag.TryGetValue(key, out servo_struct))
                        {
                            // DataType is a string code that picks how both the edit text and the
                            // Min/Max strings are parsed.
                            string dataType = servo_struct.DataType;
                            // A servo entry without a data type has no limits to check, so any
                            // text, even empty text, is accepted.
                            if (dataType == null)
                            {
                                return true;
                            }
                            switch (dataType)
                            {
                                // Code "0": the edit text is an unsigned decimal, and Min and Max
                                // may each be written in hex or decimal.
                                case "0":
                                {
                                    uint uMax = 0;
                                    uint uMin = 0;
                                    // A limit containing "0x" in either case is parsed as base 16,
                                    // and Convert accepts the "0x" prefix in that mode. For
                                    // example, "0x1F" becomes 31, while "31" is read as decimal
                                    // 31.
                                    if (servo_struct.Min.ToLower().Contains("0x"))
                                    {
                                        uMin = Convert.ToUInt32(servo_struct.Min, 0x10);
                                    }
                                    else
                                    {
                                        uMin = Convert.ToUInt32(servo_struct.Min);
                                    }
                                    if (servo_struct.Max.ToLower().Contains("0x"))
                                    {
                                        uMax = Convert.ToUInt32(servo_struct.Max, 0x10);
                                    }
                                    else
                                    {
                                        uMax = Convert.ToUInt32(servo_struct.Max);
                                    }
                                    // Length is tested first so empty text returns false without
                                    // being parsed. Text such as "-1" or "4294967296" makes
                                    // Convert.ToUInt32 throw OverflowException, and the catch
                                    // turns that into false. Both bounds are inclusive.
                                    if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToUInt32(this.textBoxEdit.Text) >= uMin)) && (Convert.ToUInt32(this.textBoxEdit.Text) <= uMax))
                                    {
                                        return true;
                                    }
                                    return false;
                                }

                                // Code "1": the same flow as code "0" but with signed 32-bit
                                // values, so negative limits and entries are allowed.
                                case "1":
                                {
                                    int nMax = 0;
                                    int nMin = 0;
                                    // Hex limits go through the same "0x" test. A hex string above
                                    // 0x7FFFFFFF parses to a negative int here.
                                    if (servo_struct.Min.ToLower().Contains("0x"))
                                    {
                                        nMin = Convert.ToInt32(servo_struct.Min, 0x10);
                                    }
                                    else
                                    {
                                        nMin = Convert.ToInt32(servo_struct.Min);
                                    }
                                    if (servo_struct.Max.ToLower().Contains("0x"))
                                    {
                                        nMax = Convert.ToInt32(servo_struct.Max, 0x10);
                                    }
                                    else
                                    {
                                        nMax = Convert.ToInt32(servo_struct.Max);
                                    }
                                    // Inclusive signed comparison. For example, Min "-10" and Max
                                    // "10" accept "-5" and "10" and reject "11". Empty text fails
                                    // the Length test before any parsing.
                                    if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToInt32(this.textBoxEdit.Text) >= nMin)) && (Convert.ToInt32(this.textBoxEdit.Text) <= nMax))
                                    {
                                        return true;
                                    }
                                    return false;
                                }

                                // Codes "2" and "3" share one rule: the limits are read as in code
                                // "0", but the edit text itself is read as hexadecimal.
                                case "2":
                                case "3":
                                {
                                    uint uMax = 0;
                                    uint uMin = 0;
                                    if (servo_struct.Min.ToLower().Contains("0x"))
                                    {
                                        uMin = Convert.ToUInt32(servo_struct.Min, 0x10);
                                    }
                                    else
                                    {
                                        uMin = Convert.ToUInt32(servo_struct.Min);
                                    }
                                    if (servo_struct.Max.ToLower().Contains("0x"))
                                    {
                                        uMax = Convert.ToUInt32(servo_struct.Max, 0x10);
                                    }
                                    else
                                    {
                                        uMax = Convert.ToUInt32(servo_struct.Max);
                                    }
                                    // The result is discarded, so this parse only matters for its
                                    // exception. Text that is not valid hex throws here, and the
                                    // catch turns that into false.
                                    Convert.ToUInt32(this.textBoxEdit.Text, 0x10);
                                    // The edit text is parsed as base 16, so "1F" and "0x1F" both
                                    // mean 31. With Min "0" and Max "0xFF", "FF" passes and "100"
                                    // (256) fails.
                                    if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToUInt32(this.textBoxEdit.Text, 0x10) >= uMin)) && (Convert.ToUInt32(this.textBoxEdit.Text, 0x10) <= uMax))
                                    {
                                        return true;
                                    }
                                    return false;
                                }

                                case "4":
                                    if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToDouble(this.textBoxEdit.Text) >= Convert.ToDouble(servo_struct.Min))) && (Convert.ToDouble(this.textBoxEdit.Text) <= Convert.ToDouble(servo_struct.Max)))
                                    {
                                        return true;
                                    }
                                    return false;

                                // Any other data type code has no range rule here and is accepted
                                // unchecked.
                                default:
                                    return true;
                            }
                        }
                    }
                    catch
                    {
                        // Catches every exception raised in the servo branch, including a bad key
                        // column, a null Min or Max, or unparsable edit text, and reports the
                        // value as out of range.
                        return false;
                    }
                }
                else if (this.tabControl1.SelectedIndex == this.m_nUserVarIndex)
                {
                    // The cell being edited is found by hit-testing the centre of the edit box.
                    // For example, an edit box spanning x 100..160 and y 20..40 tests the point
                    // (130, 30). The box's coordinates must therefore be in the frame GetSubItemAt
                    // uses. If the centre lies over no cell, the loop below matches nothing and
                    // the method returns false.
                    ListViewItem.ListViewSubItem subItemAt = listViewItem.GetSubItemAt(((this.textBoxEdit.Left + this.textBoxEdit.Right) / 2), ((this.textBoxEdit.Top + this.textBoxEdit.Bottom) / 2));
                    // Starts at column 1, so column 0 of the row is never validated and ends in
                    // false.
                    for (int i = 1; i < listViewItem.SubItems.Count; i++)
                    {
                        if (subItemAt == listViewItem.SubItems[i])
                        {
                            // Even-numbered columns take a decimal value from 0x200 to 0x3FF
                            // inclusive, that is 512 to 1023. For example, "600" passes, "1024"
                            // fails, and "70000" overflows UInt16, throws and fails.
                            if ((i % 2) == 0)
                            {
                                try
                                {
                                    // An empty edit box is accepted for this column, so a cell can
                                    // be cleared.
                                    if (this.textBoxEdit.Text == "")
                                    {
                                        return true;
                                    }
                                    // Each Convert.ToUInt16 call parses the text again. Negative
                                    // text throws instead of comparing, so it ends in the catch.
                                    if ((Convert.ToUInt16(this.textBoxEdit.Text) >= 0x200) && (Convert.ToUInt16(this.textBoxEdit.Text) <= 0x3ff))
                                    {
                                        return true;
                                    }
                                    return false;
                                }
                                catch
                                {
                                    return false;
                                }
                            }
                            // Odd-numbered columns accept any decimal that fits UInt16. The range
                            // test below holds for every ushort, so only a parse failure or an
                            // overflow (for example "65536" or "-1") rejects a value.
                            try
                            {
                                if (this.textBoxEdit.Text == "")
                                {
                                    return true;
                                }
                                // Both comparisons are always true for a parsed ushort, so any
                                // text that reaches this point returns true.
                                if ((Convert.ToUInt16(this.textBoxEdit.Text) >= 0) && (Convert.ToUInt16(this.textBoxEdit.Text) <= 0xffff))
                                {
                                    return true;
                                }
                                return false;
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                }
                else if (this.tabControl1.SelectedIndex == this.m_nEquipVarTabIndex)
                {
                    // Uses the same hit-test and the same column rules as the branch above: even
                    // columns 512..1023, odd columns any UInt16, empty text accepted.
                    ListViewItem.ListViewSubItem subItemAt = listViewItem.GetSubItemAt(((this.textBoxEdit.Left + this.textBoxEdit.Right) / 2), ((this.textBoxEdit.Top + this.textBoxEdit.Bottom) / 2));
                    for (int i = 1; i < listViewItem.SubItems.Count; i++)
                    {
                        if (subItemAt == listViewItem.SubItems[i])
                        {
                            // Even column: 512 to 1023 inclusive, the same limits as the
                            // user-variable tab.
                            if ((i % 2) == 0)
                            {
                                try
                                {
                                    if (this.textBoxEdit.Text == "")
                                    {
                                        return true;
                                    }
                                    if ((Convert.ToUInt16(this.textBoxEdit.Text) >= 0x200) && (Convert.ToUInt16(this.textBoxEdit.Text) <= 0x3ff))
                                    {
                                        return true;
                                    }
                                    return false;
                                }
                                catch
                                {
                                    return false;
                                }
                            }
                            // Odd column: any decimal 0..65535 is accepted, and overflow or
                            // non-numeric text is rejected through the catch.
                            try
                            {
                                if (this.textBoxEdit.Text == "")
                                {
                                    return true;
                                }
                                if ((Convert.ToUInt16(this.textBoxEdit.Text) >= 0) && (Convert.ToUInt16(this.textBoxEdit.Text) <= 0xffff))
                                {
                                    return true;
                                }
                                return false;
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                }
                else if ((this.tabControl1.SelectedIndex == this.m_nLatheCutterOffsetTabIndex) || (this.tabControl1.SelectedIndex == this.m_nLatheCutterWearTabIndex))
                {
                    // The two lathe cutter tabs share one rule. Only columns from index 2 on are
                    // editable, and columns 0 and 1 fall through to false.
                    ListViewItem.ListViewSubItem subItemAt = listViewItem.GetSubItemAt(((this.textBoxEdit.Left + this.textBoxEdit.Right) / 2), ((this.textBoxEdit.Top + this.textBoxEdit.Bottom) / 2));
                    for (int i = 2; i < listViewItem.SubItems.Count; i++)
                    {
                        if (subItemAt == listViewItem.SubItems[i])
                        {
                            try
                            {
                                // Default limits are ±2000. A nonzero SysUnitType switches them to
                                // ±78.74, which is 2000 divided by 25.4 and rounded to two places.
                                float fMax = 2000f;
                                float fMin = -2000f;
                                if (GlobalParam.SysUnitType != 0)
                                {
                                    fMax = 78.74f;
                                    fMin = -78.74f;
                                }
                                // Empty text is accepted, so the cell can be cleared.
                                if (this.textBoxEdit.Text == "")
                                {
                                    return true;
                                }
                                // Inclusive float bounds. With SysUnitType 0, "-2000" and "1999.9"
                                // pass and "2000.5" fails. With a nonzero unit type, "78.8" fails.
                                // Non-numeric text throws and yields false.
                                if ((Convert.ToSingle(this.textBoxEdit.Text) >= fMin) && (Convert.ToSingle(this.textBoxEdit.Text) <= fMax))
                                {
                                    return true;
                                }
                                return false;
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                }
                else if (this.tabControl1.SelectedIndex == this.m_nLatheCutterPointTabIndex)
                {
                    // Cutter-point tab: the rule depends on the column index found by the
                    // hit-test, starting at column 2.
                    ListViewItem.ListViewSubItem subItemAt = listViewItem.GetSubItemAt(((this.textBoxEdit.Left + this.textBoxEdit.Right) / 2), ((this.textBoxEdit.Top + this.textBoxEdit.Bottom) / 2));
                    for (int i = 2; i < listViewItem.SubItems.Count; i++)
                    {
                        if (subItemAt == listViewItem.SubItems[i])
                        {
                            // Columns 2 and 3 take the ±2000 (or ±78.74) float range, and column 4
                            // takes an integer 0..9. Any other column has no case, so the loop
                            // ends and the method returns false.
                            switch (i)
                            {
                                case 1:
                                case 2:
                                case 3:
                                    try
                                    {
                                        // Same unit-dependent limits as the lathe offset and wear
                                        // tabs.
                                        float fMax = 2000f;
                                        float fMin = -2000f;
                                        if (GlobalParam.SysUnitType != 0)
                                        {
                                            fMax = 78.74f;
                                            fMin = -78.74f;
                                        }
                                        // Empty text is accepted for these columns.
                                        if (this.textBoxEdit.Text == "")
                                        {
                                            return true;
                                        }
                                        if ((Convert.ToSingle(this.textBoxEdit.Text) >= fMin) && (Convert.ToSingle(this.textBoxEdit.Text) <= fMax))
                                        {
                                            return true;
                                        }
                                        return false;
                                    }
                                    catch
                                    {
                                        return false;
                                    }

                                case 4:
                                    try
                                    {
                                        // Column 4 accepts a decimal integer from 0 to 9
                                        // inclusive. "10" fails, and "3.5" or "-1" throw during
                                        // parsing and fail through the catch.
                                        uint uMax = 9;
                                        uint uMin = 0;
                                        // Empty text is accepted here too.
                                        if (this.textBoxEdit.Text == "")
                                        {
                                            return true;
                                        }
                                        if ((Convert.ToUInt32(this.textBoxEdit.Text) >= uMin) && (Convert.ToUInt32(this.textBoxEdit.Text) <= uMax))
                                        {
                                            return true;
                                        }
                                        return false;
                                    }
                                    catch
                                    {
                                        return false;
                                    }
                            }
                        }
                    }
                }
                else if (this.tabControl1.SelectedIndex == this.m_nGCoordTabIndex)
                {
                    // Coordinate tab: every column from index 1 uses the same double range.
                    ListViewItem.ListViewSubItem subItemAt = listViewItem.GetSubItemAt(((this.textBoxEdit.Left + this.textBoxEdit.Right) / 2), ((this.textBoxEdit.Top + this.textBoxEdit.Bottom) / 2));
                    for (int i = 1; i < listViewItem.SubItems.Count; i++)
                    {
                        if (subItemAt == listViewItem.SubItems[i])
                        {
                            try
                            {
                                // Limits are ±100000, or ±3937 when SysUnitType is nonzero; 3937
                                // is 100000 divided by 25.4 and rounded down.
                                double dMax = 100000.0;
                                double dMin = -100000.0;
                                if (GlobalParam.SysUnitType != 0)
                                {
                                    dMax = 3937.0;
                                    dMin = -3937.0;
                                }
                                // Unlike the cutter tabs, an empty cell is rejected here, so a
                                // coordinate cannot be cleared.
                                if (this.textBoxEdit.Text == "")
                                {
                                    return false;
                                }
                                // Bounds are exclusive on this tab only. "100000" and "-100000"
                                // fail, while "99999.9" passes. With a nonzero unit type, "3937"
                                // fails and "3936.5" passes.
                                if ((Convert.ToDouble(this.textBoxEdit.Text) > dMin) && (Convert.ToDouble(this.textBoxEdit.Text) < dMax))
                                {
                                    return true;
                                }
                                return false;
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                }
                else if (this.tabControl1.SelectedIndex == this.m_nCutterInfoTabIndex)
                {
                    // Cutter-info tab: the rule is chosen by column index, starting at column 2.
                    ListViewItem.ListViewSubItem subItemAt = listViewItem.GetSubItemAt(((this.textBoxEdit.Left + this.textBoxEdit.Right) / 2), ((this.textBoxEdit.Top + this.textBoxEdit.Bottom) / 2));
                    for (int i = 2; i < listViewItem.SubItems.Count; i++)
                    {
                        if (subItemAt == listViewItem.SubItems[i])
                        {
                            // Columns 2 and 4 use the ±2000 range, columns 3 and 5 the ±150 range,
                            // and column 6 an unsigned count. Higher columns have no case and end
                            // in false.
                            switch (i)
                            {
                                case 2:
                                case 4:
                                    try
                                    {
                                        // Same ±2000 or ±78.74 float limits as the other tool
                                        // tabs, with empty text allowed.
                                        float fMax = 2000f;
                                        float fMin = -2000f;
                                        if (GlobalParam.SysUnitType != 0)
                                        {
                                            fMax = 78.74f;
                                            fMin = -78.74f;
                                        }
                                        if (this.textBoxEdit.Text == "")
                                        {
                                            return true;
                                        }
                                        if ((Convert.ToSingle(this.textBoxEdit.Text) >= fMin) && (Convert.ToSingle(this.textBoxEdit.Text) <= fMax))
                                        {
                                            return true;
                                        }
                                        return false;
                                    }
                                    catch
                                    {
                                        return false;
                                    }

                                case 3:
                                case 5:
                                    try
                                    {
                                        // Narrower limits of ±150. A nonzero SysUnitType switches
                                        // them to ±5.905, which is 150 divided by 25.4 and
                                        // rounded.
                                        float fMax = 150f;
                                        float fMin = -150f;
                                        if (GlobalParam.SysUnitType != 0)
                                        {
                                            fMax = 5.905f;
                                            fMin = -5.905f;
                                        }
                                        // Empty text is accepted for these columns.
                                        if (this.textBoxEdit.Text == "")
                                        {
                                            return true;
                                        }
                                        // Inclusive bounds. For example, "150" passes and "150.01"
                                        // fails when SysUnitType is 0.
                                        if ((Convert.ToSingle(this.textBoxEdit.Text) >= fMin) && (Convert.ToSingle(this.textBoxEdit.Text) <= fMax))
                                        {
                                            return true;
                                        }
                                        return false;
                                    }
                                    catch
                                    {
                                        return false;
                                    }

                                case 6:
                                    try
                                    {
                                        // 0x5F5E0FF is 99,999,999, so column 6 takes a decimal
                                        // integer of at most eight digits. "100000000" fails, and
                                        // negative or fractional text throws and fails.
                                        uint uMax = 0x5f5e0ff;
                                        uint uMin = 0;
                                        // Empty text is accepted for column 6.
                                        if (this.textBoxEdit.Text == "")
                                        {
                                            return true;
                                        }
                                        if ((Convert.ToUInt32(this.textBoxEdit.Text) >= uMin) && (Convert.ToUInt32(this.textBoxEdit.Text) <= uMax))
                                        {
                                            return true;
                                        }
                                        return false;
                                    }
                                    catch
                                    {
                                        return false;
                                    }
                            }
                        }
                    }
                }
                else if (this.tabControl1.SelectedIndex == this.m_nEquipInfoTabIndex)
                {
                    // Equipment-info tab: every column from index 1 is free text. It is never
                    // parsed; only its length is checked.
                    ListViewItem.ListViewSubItem subItemAt = listViewItem.GetSubItemAt(((this.textBoxEdit.Left + this.textBoxEdit.Right) / 2), ((this.textBoxEdit.Top + this.textBoxEdit.Bottom) / 2));
                    for (int i = 1; i < listViewItem.SubItems.Count; i++)
                    {
                        if (subItemAt == listViewItem.SubItems[i])
                        {
                            // An empty value is rejected, so the text must be at least one
                            // character long.
                            if (this.textBoxEdit.Text == "")
                            {
                                return false;
                            }
                            // 0x19 is 25, so up to 25 characters are accepted. A 26-character
                            // entry fails.
                            if (this.textBoxEdit.Text.Length > 0x19)
                            {
                                return false;
                            }
                            return true;
                        }
                    }
                }
                else if (this.tabControl1.SelectedIndex == this.m_nHoldVarTabIndex)
                {
                    // Hold-variable tab: columns from index 2 take a double within ±100000, or
                    // ±3937 for a nonzero SysUnitType.
                    ListViewItem.ListViewSubItem subItemAt = listViewItem.GetSubItemAt(((this.textBoxEdit.Left + this.textBoxEdit.Right) / 2), ((this.textBoxEdit.Top + this.textBoxEdit.Bottom) / 2));
                    for (int i = 2; i < listViewItem.SubItems.Count; i++)
                    {
                        if (subItemAt == listViewItem.SubItems[i])
                        {
                            try
                            {
                                double dMax = 100000.0;
                                double dMin = -100000.0;
                                if (GlobalParam.SysUnitType != 0)
                                {
                                    dMax = 3937.0;
                                    dMin = -3937.0;
                                }
                                // Empty text is rejected on this tab.
                                if (this.textBoxEdit.Text == "")
                                {
                                    return false;
                                }
                                // Inclusive bounds, unlike the coordinate tab's exclusive ones, so
                                // exactly "100000" passes here.
                                if ((Convert.ToDouble(this.textBoxEdit.Text) >= dMin) && (Convert.ToDouble(this.textBoxEdit.Text) <= dMax))
                                {
                                    return true;
                                }
                                return false;
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                }
                else if (this.tabControl1.SelectedIndex == this.m_MLCHoldVar_D_TabIndex)
                {
                    // Tab for m_MLCHoldVar_D_TabIndex: columns from index 2 take a 16-bit unsigned
                    // decimal.
                    ListViewItem.ListViewSubItem subItemAt = listViewItem.GetSubItemAt(((this.textBoxEdit.Left + this.textBoxEdit.Right) / 2), ((this.textBoxEdit.Top + this.textBoxEdit.Bottom) / 2));
                    for (int i = 2; i < listViewItem.SubItems.Count; i++)
                    {
                        if (subItemAt == listViewItem.SubItems[i])
                        {
                            try
                            {
                                ushort usMax = 0xffff;
                                ushort usMin = 0;
                                // Empty text is rejected.
                                if (this.textBoxEdit.Text == "")
                                {
                                    return false;
                                }
                                // Every parsed ushort satisfies this test. Out-of-range input is
                                // caught only because Convert.ToUInt16 throws for values such as
                                // "65536" or "-1".
                                if ((Convert.ToUInt16(this.textBoxEdit.Text) >= usMin) && (Convert.ToUInt16(this.textBoxEdit.Text) <= usMax))
                                {
                                    return true;
                                }
                                return false;
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                }
                else if (this.tabControl1.SelectedIndex == this.m_MLCHoldVar_M_TabIndex)
                {
                    // Tab for m_MLCHoldVar_M_TabIndex: columns from index 2 take only the values 0
                    // or 1.
                    ListViewItem.ListViewSubItem subItemAt = listViewItem.GetSubItemAt(((this.textBoxEdit.Left + this.textBoxEdit.Right) / 2), ((this.textBoxEdit.Top + this.textBoxEdit.Bottom) / 2));
                    for (int i = 2; i < listViewItem.SubItems.Count; i++)
                    {
                        if (subItemAt == listViewItem.SubItems[i])
                        {
                            try
                            {
                                // Empty text is rejected.
                                if (this.textBoxEdit.Text == "")
                                {
                                    return false;
                                }
                                // The comparison is numeric, so "01" parses to 1 and passes, while
                                // "2" fails and "abc" throws and fails.
                                if ((Convert.ToUInt16(this.textBoxEdit.Text) == 0) || (Convert.ToUInt16(this.textBoxEdit.Text) == 1))
                                {
                                    return true;
                                }
                                return false;
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                }
                else if (this.tabControl1.SelectedIndex == this.m_nExtendedVarTabIndex)
                {
                    // Extended-variable tab: the same rule as the hold-variable tab, a double
                    // within ±100000 or ±3937 inclusive, with empty text rejected.
                    ListViewItem.ListViewSubItem subItemAt = listViewItem.GetSubItemAt(((this.textBoxEdit.Left + this.textBoxEdit.Right) / 2), ((this.textBoxEdit.Top + this.textBoxEdit.Bottom) / 2));
                    for (int i = 2; i < listViewItem.SubItems.Count; i++)
                    {
                        if (subItemAt == listViewItem.SubItems[i])
                        {
                            try
                            {
                                double dMax = 100000.0;
                                double dMin = -100000.0;
                                if (GlobalParam.SysUnitType != 0)
                                {
                                    dMax = 3937.0;
                                    dMin = -3937.0;
                                }
                                // Empty text is rejected before parsing.
                                if (this.textBoxEdit.Text == "")
                                {
                                    return false;
                                }
                                // Inclusive bounds. For example, "-3937" passes and "-3937.5"
                                // fails when SysUnitType is nonzero.
                                if ((Convert.ToDouble(this.textBoxEdit.Text) >= dMin) && (Convert.ToDouble(this.textBoxEdit.Text) <= dMax))
                                {
                                    return true;
                                }
                                return false;
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // Every tab not matched above is validated against the parameter list.
                    // GetSelectedID fills strID with the row's parameter ID and nBitIndex with a
                    // bit entry index. The cases below treat -1 as "use the whole parameter's
                    // minValue/maxValue" and any other value as an index into listBitInfo.
                    int nBitIndex = 0;
                    string strID = "";
                    this.GetSelectedID(listViewItem, ref strID, ref nBitIndex);
                    // Shared holders for the parsed limits; each case below overwrites the ones it
                    // uses before comparing.
                    uint uMaxValue = 0;
                    uint uMinValue = 0;
                    int nMaxValue = 0;
                    int nMinValue = 0;
                    // When no ID was produced, nothing is checked and the method returns false.
                    if (strID != "")
                    {
                        // Linear search of m_Params.m_Params. The first entry whose uID equals
                        // strID decides the result, and the break at the end stops the search
                        // after that entry.
                        for (int j = 0; j < this.m_Params.m_Params.Count; j++)
                        {
                            if (this.m_Params.m_Params[j].uID == strID)
                            {
                                // Display type "11" is an IPv4 address check; it ignores minValue
                                // and maxValue.
                                if (this.m_Params.m_Params[j].bDisplayType == "11")
                                {
                                    try
                                    {
                                        System.Net.IPAddress.Parse(this.textBoxEdit.Text);
                                        if (this.textBoxEdit.Text.Split(new char[] { '.' }).Length == 4)
                                        {
                                            return true;
                                        }
                                        return false;
                                    }
                                    catch
                                    {
                                        return false;
                                    }
                                }
                                // Display type "8" only limits the text length to twice the
                                // parameter's WordCount. For example, WordCount "4" allows up to 8
                                // characters. Empty text passes, and a WordCount that cannot be
                                // converted to Int16 yields false.
                                if (this.m_Params.m_Params[j].bDisplayType == "8")
                                {
                                    try
                                    {
                                        if (this.textBoxEdit.Text.Length <= (Convert.ToInt16(this.m_Params.m_Params[j].WordCount) * 2))
                                        {
                                            return true;
                                        }
                                        return false;
                                    }
                                    catch
                                    {
                                        return false;
                                    }
                                }
                                // All remaining display types are numeric. A null display type
                                // skips the checks and reaches the break, which ends in false.
                                string displayType = this.m_Params.m_Params[j].bDisplayType;
                                if (displayType != null)
                                {
                                    // Maps display-type codes to the case labels below, with "9"
                                    // mapped to 8 and "10" mapped to 9. The codes "5", "6" and "7"
                                    // are mapped but have no case, and unmapped codes fail
                                    // TryGetValue. Both reach the break and end in false. The
                                    // dictionary is rebuilt on every call.
                                    Dictionary<string, int> dictionary = new Dictionary<string, int>(10) {
                                        { 
                                            "0",
                                            0
                                        },
                                        { 
                                            "1",
                                            1
                                        },
                                        { 
                                            "2",
                                            2
                                        },
                                        { 
                                            "3",
                                            3
                                        },
                                        { 
                                            "4",
                                            4
                                        },
                                        { 
                                            "5",
                                            5
                                        },
                                        { 
                                            "6",
                                            6
                                        },
                                        { 
                                            "7",
                                            7
                                        },
                                        { 
                                            "9",
                                            8
                                        },
                                        { 
                                            "10",
                                            9
                                        }
                                    };
                                    int nDisplayType;
                                    if (dictionary.TryGetValue(displayType, out nDisplayType))
                                    {
                                        switch (nDisplayType)
                                        {
                                            // Case 0 handles an unsigned decimal. The TryParse
                                            // gate rejects empty, negative, fractional or
                                            // non-numeric text before any limit is parsed.
                                            case 0:
                                                try
                                                {
                                                    uint uValue;
                                                    if (!uint.TryParse(this.textBoxEdit.Text, out uValue))
                                                    {
                                                        return false;
                                                    }
                                                    // A bit index other than -1 takes the limits from
                                                    // that listBitInfo entry instead of the parameter.
                                                    // An index outside the list throws and yields false.
                                                    if (nBitIndex != -1)
                                                    {
                                                        if (this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue.ToLower().Contains("0x"))
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue);
                                                        }
                                                        if (this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue.ToLower().Contains("0x"))
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Whole-parameter limits, with the same "0x" hex
                                                        // detection as the bit limits.
                                                        if (this.m_Params.m_Params[j].minValue.ToLower().Contains("0x"))
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].minValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].minValue);
                                                        }
                                                        if (this.m_Params.m_Params[j].maxValue.ToLower().Contains("0x"))
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].maxValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].maxValue);
                                                        }
                                                    }
                                                    // Inclusive unsigned comparison. For example,
                                                    // minValue "0" and maxValue "0xFF" accept "255" and
                                                    // reject "256".
                                                    if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToUInt32(this.textBoxEdit.Text) >= uMinValue)) && (Convert.ToUInt32(this.textBoxEdit.Text) <= uMaxValue))
                                                    {
                                                        return true;
                                                    }
                                                    return false;
                                                }
                                                catch
                                                {
                                                    return false;
                                                }

                                            // Case 1 handles a signed decimal. The TryParse gate
                                            // rejects non-integers and values outside Int32 before
                                            // any limit is read.
                                            case 1:
                                                try
                                                {
                                                    int nValue;
                                                    if (!int.TryParse(this.textBoxEdit.Text, out nValue))
                                                    {
                                                        return false;
                                                    }
                                                    // The bit-entry path returns directly and does not
                                                    // reach the whole-parameter limits below.
                                                    if (nBitIndex != -1)
                                                    {
                                                        if (this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue.ToLower().Contains("0x"))
                                                        {
                                                            nMinValue = Convert.ToInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            nMinValue = Convert.ToInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue);
                                                        }
                                                        if (this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue.ToLower().Contains("0x"))
                                                        {
                                                            nMaxValue = Convert.ToInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            nMaxValue = Convert.ToInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue);
                                                        }
                                                        // Inclusive signed comparison. For example, bit
                                                        // limits "-100" and "100" accept "-100" and reject
                                                        // "-101".
                                                        if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToInt32(this.textBoxEdit.Text) >= nMinValue)) && (Convert.ToInt32(this.textBoxEdit.Text) <= nMaxValue))
                                                        {
                                                            return true;
                                                        }
                                                        return false;
                                                    }
                                                    // Used only when nBitIndex is -1.
                                                    if (this.m_Params.m_Params[j].minValue.ToLower().Contains("0x"))
                                                    {
                                                        nMinValue = Convert.ToInt32(this.m_Params.m_Params[j].minValue, 0x10);
                                                    }
                                                    else
                                                    {
                                                        nMinValue = Convert.ToInt32(this.m_Params.m_Params[j].minValue);
                                                    }
                                                    if (this.m_Params.m_Params[j].maxValue.ToLower().Contains("0x"))
                                                    {
                                                        nMaxValue = Convert.ToInt32(this.m_Params.m_Params[j].maxValue, 0x10);
                                                    }
                                                    else
                                                    {
                                                        nMaxValue = Convert.ToInt32(this.m_Params.m_Params[j].maxValue);
                                                    }
                                                    // The same inclusive signed test against the whole
                                                    // parameter's limits.
                                                    if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToInt32(this.textBoxEdit.Text) >= nMinValue)) && (Convert.ToInt32(this.textBoxEdit.Text) <= nMaxValue))
                                                    {
                                                        return true;
                                                    }
                                                    return false;
                                                }
                                                catch
                                                {
                                                    return false;
                                                }

                                            // Case 2 loads limits exactly as case 0 does, choosing
                                            // the bit entry or the whole parameter by nBitIndex.
                                            case 2:
                                                try
                                                {
                                                    uint uValue;
                                                    if (!uint.TryParse(this.textBoxEdit.Text, out uValue))
                                                    {
                                                        return false;
                                                    }
                                                    if (nBitIndex != -1)
                                                    {
                                                        if (this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue.ToLower().Contains("0x"))
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue);
                                                        }
                                                        if (this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue.ToLower().Contains("0x"))
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (this.m_Params.m_Params[j].minValue.ToLower().Contains("0x"))
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].minValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].minValue);
                                                        }
                                                        if (this.m_Params.m_Params[j].maxValue.ToLower().Contains("0x"))
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].maxValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].maxValue);
                                                        }
                                                    }
                                                    // Both branches below apply the same unsigned
                                                    // inclusive test, so the outcome does not depend on
                                                    // nBitIndex once the limits are loaded.
                                                    if (nBitIndex == -1)
                                                    {
                                                        if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToUInt32(this.textBoxEdit.Text) >= uMinValue)) && (Convert.ToUInt32(this.textBoxEdit.Text) <= uMaxValue))
                                                        {
                                                            return true;
                                                        }
                                                        return false;
                                                    }
                                                    if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToUInt32(this.textBoxEdit.Text) >= uMinValue)) && (Convert.ToUInt32(this.textBoxEdit.Text) <= uMaxValue))
                                                    {
                                                        return true;
                                                    }
                                                    return false;
                                                }
                                                catch
                                                {
                                                    return false;
                                                }

                                            // Case 3 applies the same unsigned rule as case 0,
                                            // with the whole-parameter branch tested first.
                                            case 3:
                                                try
                                                {
                                                    uint uValue;
                                                    if (!uint.TryParse(this.textBoxEdit.Text, out uValue))
                                                    {
                                                        return false;
                                                    }
                                                    if (nBitIndex == -1)
                                                    {
                                                        if (this.m_Params.m_Params[j].minValue.ToLower().Contains("0x"))
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].minValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].minValue);
                                                        }
                                                        if (this.m_Params.m_Params[j].maxValue.ToLower().Contains("0x"))
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].maxValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].maxValue);
                                                        }
                                                        if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToUInt32(this.textBoxEdit.Text) >= uMinValue)) && (Convert.ToUInt32(this.textBoxEdit.Text) <= uMaxValue))
                                                        {
                                                            return true;
                                                        }
                                                        return false;
                                                    }
                                                    // Reached only with a bit index other than -1, so
                                                    // these limits come from that listBitInfo entry.
                                                    if (this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue.ToLower().Contains("0x"))
                                                    {
                                                        uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue, 0x10);
                                                    }
                                                    else
                                                    {
                                                        uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue);
                                                    }
                                                    if (this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue.ToLower().Contains("0x"))
                                                    {
                                                        uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue, 0x10);
                                                    }
                                                    else
                                                    {
                                                        uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue);
                                                    }
                                                    // The same inclusive unsigned test against the bit
                                                    // entry's limits.
                                                    if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToUInt32(this.textBoxEdit.Text) >= uMinValue)) && (Convert.ToUInt32(this.textBoxEdit.Text) <= uMaxValue))
                                                    {
                                                        return true;
                                                    }
                                                    return false;
                                                }
                                                catch
                                                {
                                                    return false;
                                                }

                                            // Case 4 is a floating-point value. float.TryParse
                                            // gates the text, and the comparison then uses
                                            // doubles. The limit strings get no "0x" handling, so
                                            // a hex limit throws and yields false.
                                            case 4:
                                                try
                                                {
                                                    float fValue;
                                                    if (!float.TryParse(this.textBoxEdit.Text, out fValue))
                                                    {
                                                        return false;
                                                    }
                                                    if (nBitIndex == -1)
                                                    {
                                                        // Whole-parameter limits. For example, minValue
                                                        // "-1.5" and maxValue "1.5" accept "1.5" and reject
                                                        // "1.6".
                                                        if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToDouble(this.textBoxEdit.Text) >= Convert.ToDouble(this.m_Params.m_Params[j].minValue))) && (Convert.ToDouble(this.textBoxEdit.Text) <= Convert.ToDouble(this.m_Params.m_Params[j].maxValue)))
                                                        {
                                                            return true;
                                                        }
                                                        return false;
                                                    }
                                                    // Bit-entry limits, compared the same way as the
                                                    // whole-parameter ones.
                                                    if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToDouble(this.textBoxEdit.Text) >= Convert.ToDouble(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue))) && (Convert.ToDouble(this.textBoxEdit.Text) <= Convert.ToDouble(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue)))
                                                    {
                                                        return true;
                                                    }
                                                    return false;
                                                }
                                                catch
                                                {
                                                    return false;
                                                }

                                            // Case 8 comes from display code "9" and applies the
                                            // same unsigned rule as case 0, gated by
                                            // uint.TryParse.
                                            case 8:
                                                try
                                                {
                                                    uint uValue;
                                                    if (!uint.TryParse(this.textBoxEdit.Text, out uValue))
                                                    {
                                                        return false;
                                                    }
                                                    if (nBitIndex == -1)
                                                    {
                                                        if (this.m_Params.m_Params[j].minValue.ToLower().Contains("0x"))
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].minValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].minValue);
                                                        }
                                                        if (this.m_Params.m_Params[j].maxValue.ToLower().Contains("0x"))
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].maxValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].maxValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue.ToLower().Contains("0x"))
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue);
                                                        }
                                                        if (this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue.ToLower().Contains("0x"))
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue);
                                                        }
                                                    }
                                                    // The single test serves both limit sources, since
                                                    // only the limit values differ between the two
                                                    // branches.
                                                    if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToUInt32(this.textBoxEdit.Text) >= uMinValue)) && (Convert.ToUInt32(this.textBoxEdit.Text) <= uMaxValue))
                                                    {
                                                        return true;
                                                    }
                                                    return false;
                                                }
                                                catch
                                                {
                                                    return false;
                                                }

                                            // Case 9 comes from display code "10". It has no
                                            // TryParse gate, so bad limits or edit text are
                                            // rejected only through the catch.
                                            case 9:
                                                try
                                                {
                                                    if (nBitIndex == -1)
                                                    {
                                                        if (this.m_Params.m_Params[j].minValue.ToLower().Contains("0x"))
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].minValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].minValue);
                                                        }
                                                        if (this.m_Params.m_Params[j].maxValue.ToLower().Contains("0x"))
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].maxValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].maxValue);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue.ToLower().Contains("0x"))
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMinValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].minValue);
                                                        }
                                                        if (this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue.ToLower().Contains("0x"))
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue, 0x10);
                                                        }
                                                        else
                                                        {
                                                            uMaxValue = Convert.ToUInt32(this.m_Params.m_Params[j].listBitInfo[nBitIndex].maxValue);
                                                        }
                                                    }
                                                    // Empty text short-circuits on the Length test and
                                                    // returns false. Negative text makes
                                                    // Convert.ToUInt32 throw, which is also caught as
                                                    // false.
                                                    if (((this.textBoxEdit.Text.Length > 0) && (Convert.ToUInt32(this.textBoxEdit.Text) >= uMinValue)) && (Convert.ToUInt32(this.textBoxEdit.Text) <= uMaxValue))
                                                    {
                                                        return true;
                                                    }
                                                    return false;
                                                }
                                                catch
                                                {
                                                    return false;
                                                }
                                        }
                                    }
                                }
                                // Reached only when the matched parameter had a null display type,
                                // or a code with no case. The search stops here and the method
                                // returns false.
                                break;
                            }
                        }
                    }
                }
            }
            // Shared fallback for every path that returned nothing above: no selection, an unknown
            // servo key, a cell the hit-test could not match, a missing parameter ID, or an
            // unhandled display type. In each of these the value is treated as out of range.
            return false;
        }
    }
}
