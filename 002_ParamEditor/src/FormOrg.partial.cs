/*
 * Shows help text for the selected list row and writes edited values back into the parameter
 * tables held in memory. When a row is selected, the message box gets a range and a description
 * that depend on the active tab. These come from servo metadata in m_dictServoTag, parameter
 * definitions in m_Params and localized labels in CLangGlobal. The Set methods convert the edited
 * text according to the item's data type and store it in m_listAllDataValues, m_listUserVar,
 * m_listEquipVar or m_listServoInfo, setting m_bChanged. The DataConvert helpers turn floats,
 * ints, shorts and dotted strings into the 32-bit words kept there.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace ParamEditor
{
    public partial class FormOrg : Form
    {
        /// <summary>
        /// Runs when the list selection changes and builds help text for the first selected row
        /// only, choosing its content by the active tab. Tabs whose branch is empty leave strMsg as
        /// "", so the box is cleared. When nothing is selected, textBoxMsg keeps its previous text.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(listView1.SelectedItems.Count>0)
            {
                ListViewItem it = listView1.SelectedItems[0];
                string strMsg = "";
                
                // On the servo tab the message stays empty when the key is not in m_dictServoTag.
                // If column 1 has no 'P', IndexOf gives -1, so the whole text is parsed as the
                // group.
                if(tabControl1.SelectedIndex==m_nServoTabIndex)
                {
                    SERVO_STRUCT Servo = new SERVO_STRUCT();                        
                    // The servo key is the group after 'P' in column 1, ORed with the number in
                    // column 2 shifted into the high 16 bits, the same key SetServoData uses. "P3"
                    // with number 12 gives 3 | (12<<16).
                    if (m_dictServoTag.TryGetValue(Convert.ToUInt32(it.SubItems[1].Text.Substring(it.SubItems[1].Text.IndexOf('P') + 1)) | (Convert.ToUInt32(it.SubItems[2].Text) << 16), out Servo) == true)
                    {
                        strMsg = this.Text + "\r\n";
                        strMsg = strMsg + it.SubItems[1].Text + "-" + it.SubItems[2].Text + "\r\n";
                        // Max and Min are text holding either decimal or hex with a 0x prefix.
                        // Upper-casing lets one StartsWith test catch both "0x" and "0X".
                        // long.Parse throws on text that is neither form.
                        String strMax = Servo.Max.ToUpper();
                        String strMin = Servo.Min.ToUpper();
                        long lMax = 0;
                        long lMin = 0;
                        bool bMaxHex = false;
                        bool bMinHex = false;

                        if(strMax.StartsWith("0X"))
                        {
                            strMax = strMax.Substring(2);
                            bMaxHex = true;
                        }

                        if(strMin.StartsWith("0X"))
                        {
                            strMin = strMin.Substring(2);
                            bMinHex = true;
                        }

                        lMax = bMaxHex ? long.Parse(strMax, NumberStyles.HexNumber) : long.Parse(strMax);
                        lMin = bMinHex ? long.Parse(strMin, NumberStyles.HexNumber) : long.Parse(strMin);

                        // DataType "2" is shown as hex padded to at least four digits, so a Max of
                        // "255" or "0xff" both display as 0x00FF. Other types display decimal, so
                        // "0x10" shows as 16.
                        if (Servo.DataType == "2")
                        {
                            strMax = "0x" + lMax.ToString("X4");
                            strMin = "0x" + lMin.ToString("X4");
                        }
                        else
                        {
                            strMax = lMax.ToString();
                            strMin = lMin.ToString();
                        }

                        // With no unit the range line ends after the maximum; otherwise the unit
                        // is appended in parentheses, as in "0 ~ 100(unit)".
                        if (Servo.unit == "")
                        {
                            strMsg = strMsg + CLangGlobal.m_dictLanguage["56"] + strMin + " ~ " + strMax + "\r\n";
                        }
                        else
                        {
                            strMsg = strMsg + CLangGlobal.m_dictLanguage["56"] + strMin +" ~ " + strMax +"(" + Servo.unit + ")\r\n";
                        }
                        strMsg = strMsg + CLangGlobal.m_dictLanguage["57"] + Servo.Disp + "(" + Servo.Name + ")";
                    }
                }
                else if(tabControl1.SelectedIndex == m_nUserVarIndex)
                {
                    // The user-variable and equipment-variable tabs show the same fixed ranges
                    // under label keys 67 and 68 and differ only in the description key.
                    strMsg = this.Text + "\r\n";
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["56"] +
                        CLangGlobal.m_dictLanguage["67"] + ":(512 ~ 1023), " +
                        CLangGlobal.m_dictLanguage["68"] + ":(0 ~ 65535)\r\n";
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["57"] + CLangGlobal.m_dictLanguage["65"];
                }
                else if (tabControl1.SelectedIndex == m_nEquipVarTabIndex)
                {
                    strMsg = this.Text + "\r\n";
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["56"] +
                        CLangGlobal.m_dictLanguage["67"] + ":(512 ~ 1023), " +
                        CLangGlobal.m_dictLanguage["68"] + ":(0 ~ 65535)\r\n";
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["57"] + CLangGlobal.m_dictLanguage["133"];
                }
                else if (tabControl1.SelectedIndex == m_nLatheCutterOffsetTabIndex)
                {
                    // Fixed ranges switch on GlobalParam.SysUnitType: 0 selects the millimetre
                    // text and any other value the inch text. The two are the same limit, since
                    // 2000 mm / 25.4 ≈ 78.74 inch.
                    strMsg = this.Text + "\r\n";
                    strMsg += CLangGlobal.m_dictLanguage["56"];
                    if (GlobalParam.SysUnitType == 0)
                        strMsg += "(-2000 ~ 2000 mm)\r\n";
                    else
                        strMsg += "(-78.74 ~ 78.74 inch)\r\n";
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["57"] + CLangGlobal.m_dictLanguage["154"];
                }
                else if (tabControl1.SelectedIndex == m_nLatheCutterWearTabIndex)
                {
                    strMsg = this.Text + "\r\n";
                    strMsg += CLangGlobal.m_dictLanguage["56"];
                    if (GlobalParam.SysUnitType == 0)
                        strMsg += "(-2000 ~ 2000 mm)\r\n";
                    else
                        strMsg += "(-78.74 ~ 78.74 inch)\r\n";
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["57"] + CLangGlobal.m_dictLanguage["155"];
                }
                else if (tabControl1.SelectedIndex == m_nLatheCutterPointTabIndex)
                {
                    strMsg = this.Text + "\r\n";
                    // The point tab lists three indented sub-ranges. The third has no unit and is
                    // the same in both branches.
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["56"]+"\r\n";
                    if (GlobalParam.SysUnitType == 0)
                    {
                        strMsg += "    " + CLangGlobal.m_dictLanguage["159"] + ":(-2000 ~ 2000 mm)\r\n";
                        strMsg += "    " + CLangGlobal.m_dictLanguage["160"] + ":(-2000 ~ 2000 mm)\r\n";
                        strMsg += "    " + CLangGlobal.m_dictLanguage["161"] + ":(0 ~ 99999999)\r\n";
                    }
                    else
                    {
                        strMsg += "    " + CLangGlobal.m_dictLanguage["159"] + ":(-78.74 ~ 78.74 inch)\r\n";
                        strMsg += "    " + CLangGlobal.m_dictLanguage["160"] + ":(-78.74 ~ 78.74 inch)\r\n";
                        strMsg += "    " + CLangGlobal.m_dictLanguage["161"] + ":(0 ~ 99999999)\r\n";                  
                    }

                    strMsg = strMsg + CLangGlobal.m_dictLanguage["57"] + CLangGlobal.m_dictLanguage["156"];
                }
                else if (tabControl1.SelectedIndex == m_nGCoordTabIndex)
                {
                    strMsg = this.Text + "\r\n";
                    strMsg += CLangGlobal.m_dictLanguage["56"];
                    // The coordinate limit converts the same way: 100000 mm / 25.4 ≈ 3937 inch.
                    if (GlobalParam.SysUnitType == 0)
                        strMsg += "(-100000 ~ 100000 mm)\r\n";
                    else
                        strMsg += "(-3937 ~ 3937 inch)\r\n";
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["57"] + CLangGlobal.m_dictLanguage["142"];
                }
                else if (tabControl1.SelectedIndex == m_nCutterInfoTabIndex)
                {
                    strMsg = this.Text + "\r\n";
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["56"] + "\r\n";
                    // Five indented sub-ranges follow; the second and fourth use the smaller
                    // limit, where 150 mm / 25.4 ≈ 5.905 inch.
                    if (GlobalParam.SysUnitType == 0)
                    {
                        strMsg += "    " + CLangGlobal.m_dictLanguage["136"] + ":(-2000 ~ 2000 mm)\r\n";
                        strMsg += "    " + CLangGlobal.m_dictLanguage["137"] + ":(-150 ~ 150 mm)\r\n";
                        strMsg += "    " + CLangGlobal.m_dictLanguage["138"] + ":(-2000 ~ 2000 mm)\r\n";
                        strMsg += "    " + CLangGlobal.m_dictLanguage["139"] + ":(-150 ~ 150 mm)\r\n";
                        strMsg += "    " + CLangGlobal.m_dictLanguage["140"] + ":(0 ~ 99999999)\r\n"; 
                    }
                    else
                    {
                        strMsg += "    " + CLangGlobal.m_dictLanguage["136"] + ":(-78.74 ~ 78.74 inch)\r\n";
                        strMsg += "    " + CLangGlobal.m_dictLanguage["137"] + ":(-5.905 ~ 5.905 inch)\r\n";
                        strMsg += "    " + CLangGlobal.m_dictLanguage["138"] + ":(-78.74 ~ 78.74 inch)\r\n";
                        strMsg += "    " + CLangGlobal.m_dictLanguage["139"] + ":(-5.905 ~ 5.905 inch)\r\n";
                        strMsg += "    " + CLangGlobal.m_dictLanguage["140"] + ":(0 ~ 99999999)\r\n";                       
                    }
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["57"] + CLangGlobal.m_dictLanguage["141"];
                }
                else if (tabControl1.SelectedIndex == m_nAlarmTabIndex)
                {
                    strMsg = "";
                }
                else if (tabControl1.SelectedIndex == m_nChannelInfoTabIndex)
                {
                    
                }
                else if (tabControl1.SelectedIndex == m_nEquipInfoTabIndex)
                {
                    strMsg = this.Text + "\r\n";
                    // Label key 58 is also used below for the length line of display type 8.
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["58"] + "(" + "25" + ")\r\n";
                }
                else if (tabControl1.SelectedIndex == m_nRIOTabIndex)
                {
                    
                }
                else if (tabControl1.SelectedIndex == m_nVersionTabIndex)
                {
                    
                }
                else if (tabControl1.SelectedIndex == m_nHoldVarTabIndex)
                {                    
                }
                else if (tabControl1.SelectedIndex == m_nCNCLogTabIndex)
                {
                    strMsg = "";
                }

                else if (tabControl1.SelectedIndex == m_MLCHoldVar_D_TabIndex)
                {
                    strMsg = this.Text + "\r\n";
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["56"] + CLangGlobal.m_dictLanguage["68"] + ":(0 ~ 65535)\r\n";
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["57"] + CLangGlobal.m_dictLanguage["145"];
                }
                else if (tabControl1.SelectedIndex == m_MLCHoldVar_M_TabIndex)
                {
                    strMsg = this.Text + "\r\n";
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["56"] + CLangGlobal.m_dictLanguage["68"] + "( 0 ,1 )\r\n";
                    strMsg = strMsg + CLangGlobal.m_dictLanguage["57"] + CLangGlobal.m_dictLanguage["146"];
                }
                else if (tabControl1.SelectedIndex == m_nExtendedVarTabIndex)
                {                
                }
                else
                {
                    // Every other tab is a generic parameter page. GetSelectedID fills strID from
                    // the row, along with bitIndex. Going by the two branches below, -1 means the
                    // whole value and any other number is a zero-based entry of listBitInfo. An
                    // empty strID leaves the message empty.
                    int bitIndex = 0;
                    string strID="";
                    GetSelectedID(it, ref strID, ref bitIndex);
                    if (strID != "")
                    {
                        // Linear search by uID; the first match builds the message and breaks out
                        // of the loop.
                        for (int i = 0; i < m_Params.m_Params.Count; i++)
                        {
                            if (m_Params.m_Params[i].uID == strID)
                            {
                                //var value
                                if (bitIndex == -1)
                                {
                                    strMsg = this.Text + "\r\n";
                                    strMsg = strMsg + "ID: " + m_Params.m_Params[i].uID + "\r\n";
                                    // Display type "11" shows a dotted-quad format hint instead of
                                    // a range. Type "8" shows a length of WordCount × 2, so a
                                    // WordCount of "4" shows 8.
                                    if (m_Params.m_Params[i].bDisplayType == "11")
                                    {
                                        strMsg = strMsg + CLangGlobal.m_dictLanguage["56"] + "xxx.xxx.xxx.xxx\r\n";
                                    }
                                    else if (m_Params.m_Params[i].bDisplayType == "8")
                                    {
                                        strMsg = strMsg + CLangGlobal.m_dictLanguage["58"] + (Convert.ToInt16(m_Params.m_Params[i].WordCount) * 2).ToString() + "\r\n";
                                    }
                                    else
                                    {
                                        if (m_Params.m_Params[i].strUnit == "")
                                        {
                                            strMsg = strMsg + CLangGlobal.m_dictLanguage["56"] +
                                                                m_Params.m_Params[i].minValue + " ~ " +
                                                                m_Params.m_Params[i].maxValue + "\r\n";
                                        }
                                        else
                                        {
                                            strMsg = strMsg + CLangGlobal.m_dictLanguage["56"] +
                                                                m_Params.m_Params[i].minValue + " ~ " +
                                                                m_Params.m_Params[i].maxValue + "(" +
                                                                m_Params.m_Params[i].strUnit + ")\r\n";
                                        }
                                    }
                                    strMsg = strMsg + CLangGlobal.m_dictLanguage["57"] + m_Params.m_Params[i].strParaName;
                                    break;
                                }
                                else
                                {
                                    strMsg = this.Text + "\r\n";
                                    strMsg = strMsg + "ID: " + m_Params.m_Params[i].uID + "\r\n";
                                    // For a bit field the range line comes from the listBitInfo
                                    // entry. It is added only for types other than 11 and 8, and
                                    // only when bitIndex is inside the list.
                                    if (!(m_Params.m_Params[i].bDisplayType == "11")
                                        && !(m_Params.m_Params[i].bDisplayType == "8")
                                        && bitIndex < m_Params.m_Params[i].listBitInfo.Count)
                                    {
                                        if (m_Params.m_Params[i].strUnit == "")
                                        {
                                            strMsg = strMsg + CLangGlobal.m_dictLanguage["56"] +
                                            m_Params.m_Params[i].listBitInfo[bitIndex].minValue + " ~ " +
                                            m_Params.m_Params[i].listBitInfo[bitIndex].maxValue + "\r\n";
                                        }
                                        else
                                        {
                                            strMsg = strMsg + CLangGlobal.m_dictLanguage["56"] +
                                                                m_Params.m_Params[i].listBitInfo[bitIndex].minValue + " ~ " +
                                                                m_Params.m_Params[i].listBitInfo[bitIndex].maxValue + "(" +
                                                                m_Params.m_Params[i].strUnit + ")\r\n";
                                        }
                                    }
                                    // An out-of-range bitIndex leaves just the header and ID
                                    // lines, with no description.
                                    if (bitIndex >= m_Params.m_Params[i].listBitInfo.Count)
                                        break;
                                    strMsg = strMsg + CLangGlobal.m_dictLanguage["57"] + m_Params.m_Params[i].listBitInfo[bitIndex].strName;
                                    break;
                                }
                            }
                        }

                        // DoSyncViewID is raised after the search even when no parameter matched,
                        // passing bitIndex unchanged, including -1. Convert.ToUInt16 throws if
                        // strID is not a number from 0 to 65535.
                        if (DoSyncViewID != null)
                            DoSyncViewID(Convert.ToUInt16(strID), bitIndex);
                    }
                }
                textBoxMsg.Text = strMsg;
            }
        }

        /// <summary>
        /// Rebuilds the four bytes from BitConverter with byte 0 as the lowest. On a little-endian
        /// machine this gives the float's raw IEEE bits, so 1.0f returns 0x3F800000.
        /// </summary>
        uint DataConvert(float fSrc)
        {
            byte[] bTemp = BitConverter.GetBytes(fSrc);
            return ((uint)((uint)bTemp[3] << 24) | (uint)((uint)bTemp[2] << 16) | (uint)((uint)bTemp[1] << 8) | (uint)((uint)bTemp[0]));
        }

        /// <summary>
        /// Same byte reassembly for a signed int, giving its two's-complement bits: -1 returns
        /// 0xFFFFFFFF.
        /// </summary>
        uint DataConvert(int iSrc)
        {
            byte[] bTemp = BitConverter.GetBytes(iSrc);
            return ((uint)((uint)bTemp[3] << 24) | (uint)((uint)bTemp[2] << 16) | (uint)((uint)bTemp[1] << 8) | (uint)((uint)bTemp[0]));
        }

        /// <summary>
        /// Only two bytes are used, so the result is not sign-extended: -1 returns 0x0000FFFF, not
        /// 0xFFFFFFFF.
        /// </summary>
        uint DataConvert(short iSrc)
        {
            byte[] bTemp = BitConverter.GetBytes(iSrc);
            return ((uint)((uint)bTemp[1] << 8) | (uint)((uint)bTemp[0]));
        }

        /// <summary>
        /// Splits on '.' and ORs part i into byte i, so the first part lands in the lowest byte.
        /// For "a.b.c.d" the result is d&lt;&lt;24 | c&lt;&lt;16 | b&lt;&lt;8 | a.
        /// </summary>
        uint DataConvertIP(string strIP)
        {
            uint d = 0;
            string[] strtemp = strIP.Split('.');
            for (int i = strtemp.Length - 1; i >= 0; i--)
            {
                d |= (System.Convert.ToUInt32(strtemp[i]) << (8 * i));
            }
            return d;
        }

        /// <summary>
        /// Stores an edited parameter value into m_listAllDataValues and returns whether it was
        /// stored. strOut receives the text to display, which differs from strData only when the
        /// value is rounded or reformatted. The slot is found by matching strID in m_Params and
        /// then finding the numeric ID in m_listAllDataIDs for the same range, so that ID list and
        /// its value list must stay index-aligned.
        /// </summary>
        bool SetData(int Tag, string strID, string strData, int nBitOrder, ref string strOut)
        {
            int nRange = 0;
     
            
            // The high byte of Tag minus one picks the range, so Tag 0x0305 selects range 2. A Tag
            // whose high byte is zero keeps nRange at 0, the same as high byte 1.
            if ((Tag & 0xFF00)>0)
            {                
                nRange = (Tag >> 8) - 1;
            }
            
            bool bRet = false;
            strOut = strData;
            
            for(int i=0;i<m_Params.m_Params.Count;i++)
            {
                if(m_Params.m_Params[i].uID==strID)
                {
                    // m_bChanged is set as soon as the ID matches, before the type is checked.
                    // Types "6" and "7" therefore mark the data changed while returning false.
                    m_bChanged = true;
                    // nBitOrder 0 replaces the whole word. Any other value is a 1-based index into
                    // listBitInfo and replaces only that field.
                    if (nBitOrder == 0)
                    {
                        switch (m_Params.m_Params[i].bDisplayType)
                        {
                            case "0":
                                // For ID 409, values of 60000 and up set bit 6 of the word stored
                                // for ID 399 and are cut to a multiple of ten, so 60005 is stored
                                // and echoed as 60000. Smaller values clear that bit and are kept
                                // as typed.
                                if (strID.CompareTo("409") == 0)    //Timer
                                {
                                    uint u = System.Convert.ToUInt32(strData);
                                    uint val = 0x0001 << 6;
                                    if (u < 60000)
                                    {
                                        m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(399)] = m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(399)] & ~val;
                                    }
                                    else
                                    {
                                        m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(399)] = m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(399)] | val;
                                        u = u / 10;
                                        strOut = strData = (u * 10).ToString();
                                    }
                                }
                                else if (strID.CompareTo("316") == 0)
                                {
                                    // ID 316 follows the same rule, but the flag is bit 13 of the
                                    // word stored for ID 307.
                                    uint u = System.Convert.ToUInt32(strData);
                                    uint val = 0x0001 << 13;
                                    if (u < 60000)
                                    {
                                        m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(307)] = m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(307)] & ~val;
                                    }
                                    else
                                    {
                                        m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(307)] = m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(307)] | val;
                                        u = u / 10;
                                        strOut = strData = (u * 10).ToString();
                                    }
                                }

                                // Stores the value after any rounding above, for every type "0"
                                // ID.
                                m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = System.Convert.ToUInt32(strData);
                                bRet = true;
                                break;
                            case "1":
                                // Parses as signed and stores the two's-complement bits, so "-5"
                                // is stored as 0xFFFFFFFB.
                                m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = DataConvert(System.Convert.ToInt32(strData)); //default use signed number
                                bRet = true;
                                break;
                            case "2":
                                m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = System.Convert.ToUInt32(strData);
                                bRet = true;
                                break;
                            case "3":
                                 m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = System.Convert.ToUInt32(strData);        //used for system
                                 bRet = true;  
                                 break;
                            case "4":
                                // Group "4" rounds to five decimals and other groups to three, so
                                // "1.23456" becomes "1.235" outside group 4. The stored float is
                                // converted from the rounded text, so it matches what strOut
                                // shows. Both the formatting and the parse use the current
                                // culture.
                                if (m_Params.m_Params[i].uGroup == "4") //Physical Symbol
                                {
                                    strData = string.Format("{0:F5}", System.Convert.ToDouble(strData));
                                    m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = DataConvert(System.Convert.ToSingle(strData));
                                }
                                else
                                {
                                    strData = string.Format("{0:F3}", System.Convert.ToDouble(strData));
                                    m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = DataConvert(System.Convert.ToSingle(strData));
                                }
                                strOut = strData;
                                bRet = true;
                                break;
                            case "5":
                                m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = System.Convert.ToUInt32(strData);        //Enumeration
                                bRet = true;
                                break;
                            case "6":
                                bRet = false;
                                break;
                            case "7":
                                bRet = false;
                                break;
                            case "8":
                                   // Type 8 packs text into WordCount × 2 characters, four
                                   // characters per 32-bit word, starting at the ID's slot and
                                   // running into the following slots. Character l goes to byte l
                                   // % 4 of word l / 4, lowest byte first. With WordCount "4" and
                                   // "AB", word 0 is 'A' | 'B'<<8 and word 1 is 0.
                                   for (long l = 0; l < System.Convert.ToUInt32(m_Params.m_Params[i].WordCount) * 2; l++)
                                   {
                                       // Each fourth character starts a new word and overwrites
                                       // it, so leftovers from an older, longer string are
                                       // cleared. A word starting past the end of strData is set
                                       // to zero.
                                       if ((l % 4) == 0)
                                       {
                                           if (l < strData.Length)
                                               m_listAllDataValues[nRange][(ushort)(l / 4) + m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = ((uint)strData[(int)l]) << (int)((l % 4) * 8);
                                           else
                                               m_listAllDataValues[nRange][(ushort)(l / 4) + m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = 0;
                                       }
                                       else
                                       {
                                           // Later characters are ORed into their byte of the
                                           // current word. Past the end of the text the word is
                                           // left as is, keeping the zero or partial text written
                                           // at its first character.
                                           if (l < strData.Length)
                                               m_listAllDataValues[nRange][(ushort)(l / 4) + m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = m_listAllDataValues[nRange][(ushort)(l / 4) + m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] | ((uint)strData[(int)l]) << (int)((l % 4) * 8);
                                           else
                                               m_listAllDataValues[nRange][(ushort)(l / 4) + m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = m_listAllDataValues[nRange][(ushort)(l / 4) + m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))];
                                       }
                                   }
                                   bRet = true;
                                break;          
                                case "9":
                                  m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = System.Convert.ToUInt32(strData);        //Enumeration
                                  bRet = true;
                                break;
                                case "10":
                                    m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = System.Convert.ToUInt32(strData);        //bit
                                    bRet = true;
                                    break;
                                case "11":
                                    // The dotted text is packed by DataConvertIP with the first
                                    // part in the lowest byte.
                                    m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = DataConvertIP(strData);        //IP
                                    bRet = true;
                                    break;
                            default:
                                m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = System.Convert.ToUInt32(strData);        //unsigned
                                bRet = true;
                                break;
                        }
                    }
                    else
                    {
                        // StartBit and BitLen come from the selected listBitInfo entry; nBitOrder
                        // is 1-based, hence the -1.
                        short StartBit = System.Convert.ToInt16(m_Params.m_Params[i].listBitInfo[nBitOrder - 1].StartBit);
                        short BitLen = System.Convert.ToInt16(m_Params.m_Params[i].listBitInfo[nBitOrder - 1].BitLen);
                        uint BitMask = 0;
                        for(int j=0;j<BitLen;j++)
                        {
                            // Each step shifts the mask left and ORs in the start bit, building
                            // BitLen ones from StartBit up. With StartBit 2 and BitLen 3 the mask
                            // goes 4, 12, 28, which is 0b11100.
                            BitMask = (BitMask << 1) | ((uint)0x01 << StartBit);
                        }
                        // Clears the field's bits before the new value is ORed in, so the bits
                        // outside the field keep their values.
                        m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] & ~BitMask;
                        // The input is cut to the field width before shifting. Writing 9 into the
                        // 3-bit field at bit 2 keeps 9 & 7 = 1 and stores 1<<2.
                        m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] = (m_listAllDataValues[nRange][m_listAllDataIDs[nRange].IndexOf(System.Convert.ToUInt16(m_Params.m_Params[i].uID))] | ((uint)((System.Convert.ToInt16(strData) & (BitMask >> StartBit))) << StartBit));
                        bRet = true;
                    }
                    break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Writes a user-variable entry. nGroup selects a list and nIndex an entry whose value sits
        /// at byte offset 4.
        /// </summary>
        bool SetUserVarData(int nIndex, ushort nGroup, string strData, ref string strOut)
        {
            m_bChanged = true;
            strOut = strData;

            try
            {
                // Empty text writes 65535 as four bytes into the entry and into the same index of
                // its paired group. An even nGroup pairs with nGroup + 1 and an odd one with
                // nGroup − 1.
                if (strData == "")
                {
                    if (nGroup % 2 == 0)
                    {
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt32(65535)), 0, m_listUserVar[nGroup][nIndex], 4, 4);
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt32(65535)), 0, m_listUserVar[nGroup + 1][nIndex], 4, 4);
                    }
                    else
                    {
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt32(65535)), 0, m_listUserVar[nGroup][nIndex], 4, 4);
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt32(65535)), 0, m_listUserVar[nGroup - 1][nIndex], 4, 4);
                    }
                }
                else
                {
                    // Non-empty text writes only two bytes at offset 4, so bytes 6 and 7 keep
                    // their previous contents. Text that is not a number from 0 to 65535 throws,
                    // the catch below runs, and the entry is left unchanged.
                    Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt16(strData)), 0, m_listUserVar[nGroup][nIndex], 4, 2);
                }
            }
            catch
            {
            }
            // Returns true in every case, including when the catch ran; m_bChanged and strOut are
            // set before the try.
            return true;
        }

        /// <summary>
        /// Same pairing and byte layout as SetUserVarData, applied to m_listEquipVar.
        /// </summary>
        bool SetEquipVarData(int nIndex, ushort nGroup, string strData, ref string strOut)
        {
            m_bChanged = true;
            strOut = strData;

            try
            {
                if (strData == "")
                {
                    if (nGroup % 2 == 0)
                    {
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt32(65535)), 0, m_listEquipVar[nGroup][nIndex], 4, 4);
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt32(65535)), 0, m_listEquipVar[nGroup + 1][nIndex], 4, 4);
                    }
                    else
                    {
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt32(65535)), 0, m_listEquipVar[nGroup][nIndex], 4, 4);
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt32(65535)), 0, m_listEquipVar[nGroup - 1][nIndex], 4, 4);
                    }
                }
                else
                {
                    Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt16(strData)), 0, m_listEquipVar[nGroup][nIndex], 4, 2);
                }
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Writes a servo value for axis nAxis. The key is built the same way as in the selection
        /// handler, so a tag missing from m_dictServoTag returns false with m_bChanged already set.
        /// </summary>
        bool SetServoData(int nAxis, int nIndex, uint uGroup, uint uNo, string strData, ref string strOut)
        {
            bool bRet = false;
            m_bChanged = true;
            strOut = strData;
            SERVO_STRUCT stServo = new SERVO_STRUCT();
            if (m_dictServoTag.TryGetValue(uGroup | (uNo << 16), out stServo) == true)
            {
                switch (stServo.DataType)
                {
                    case "0":
                        // Entries hold the value at bytes 4 to 7 in BitConverter byte order. Types
                        // "0" and "3" parse unsigned decimal and "1" parses signed decimal.
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt32(strData)), 0, m_listServoInfo[nAxis][nIndex], 4, 4);
                        bRet = true;
                        break;
                    case "1":
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToInt32(strData)), 0, m_listServoInfo[nAxis][nIndex], 4, 4);
                        bRet = true;
                        break;
                    case "2":
                        // Type "2" text is parsed as base 16, which matches the hex shown by the
                        // selection handler. Convert.ToInt32 with base 16 accepts an optional 0x
                        // prefix, so "0x00FF" stores 255.
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToInt32(strData,16)), 0, m_listServoInfo[nAxis][nIndex], 4, 4);
                        bRet = true;
                        break;
                    case "3":
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt32(strData)), 0, m_listServoInfo[nAxis][nIndex], 4, 4);
                        bRet = true;
                        break;
                    case "4":
                        // Type "4" stores the float's bytes, parsed with the current culture.
                        Array.Copy(BitConverter.GetBytes(System.Convert.ToSingle(strData)), 0, m_listServoInfo[nAxis][nIndex], 4, 4);
                        bRet = true;
                        strOut = strData;
                        break;
                    default:
                        bRet = false;
                        // For any other type the entry is found by tag rather than by nIndex. The
                        // code scans the axis for the entry whose first four bytes equal the key,
                        // writes the unsigned value there, and returns false if none matches.
                        uint uTag = uGroup | (uNo << 16);
                        for (int i = 0; i < m_listServoInfo[nAxis].Count; i++)
                        {
                            if (BitConverter.ToUInt32(m_listServoInfo[nAxis][i], 0) == uTag)
                            {
                                Array.Copy(BitConverter.GetBytes(System.Convert.ToUInt32(strData)), 0, m_listServoInfo[nAxis][i], 4, 4);
                                bRet = true;
                                break;
                            }
                        }
                        break;
                }
            }
            return bRet;
        }
    }

}
