/*
 * Loads a sectioned binary parameter file into per-section lists and dictionaries, shows the
 * per-axis parameters in the list box, and writes edited values back over the same byte image.
 * FormInfo_Load reads the whole file into m_buff and checks the CRC of the 128-byte header, of the
 * section at offset 128 that holds the directory, and of each listed section. It then branches on
 * section ID to fill the public collections. SaveToNCP walks the same directory, copies values
 * from the collections back to the same offsets inside m_buff, recomputes each directory section's
 * CRC and writes the buffer out at its original length. A load must have completed, with m_bLoaded
 * true, before SaveToNCP runs, because the save reuses m_buff and the counts stored in it. Header
 * bytes also set values in GlobalParam that the load itself then reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ParamEditor
{
    public partial class FormInfo : Form
    {
        /// <summary>
        /// Path that FormInfo_Load opens; it must be set before the form's Load event fires, since
        /// nothing else supplies the file to read.
        /// </summary>
        public string m_strFileName = "";
        /// <summary>
        /// Set once Load has read the whole file; a refused or unreadable file leaves it false.
        /// </summary>
        public bool m_bLoaded = false;
        /// <summary>
        /// Filled from the directory at load. Every section read and write adds its field offsets,
        /// such as +6, +32 and +0x100, to this start offset inside m_buff.
        /// </summary>
        public Dictionary<ushort, uint> m_SectionAddr = new Dictionary<ushort, uint>();//ushort1 ->SectionID, uint1 ->SectionAddr
        /// <summary>
        /// Section ID to byte length, including the trailing two CRC bytes; CheckCRC and SetCRC use
        /// offset and length together as the checked range.
        /// </summary>
        public Dictionary<ushort, uint> m_SectionSize = new Dictionary<ushort, uint>();
        /// <summary>
        /// One list per axis slot, nine after InitAllDatas, parallel with m_listAllDataValues:
        /// position n in an axis's ID list names the value at position n in its value list, in file
        /// order.
        /// </summary>
        public List<List<ushort>> m_listAllDataIDs = new List<List<ushort>>();//All Axes
        /// <summary>
        /// Raw 32-bit packet values as loaded, except those for IDs 409 and 316, which are stored
        /// ten times larger when the flag tested in the load is set.
        /// </summary>
        public List<List<uint>> m_listAllDataValues = new List<List<uint>>();
        /// <summary>
        /// Source of the generic sections' values for SaveToNCP, with the same per-axis shape as
        /// the load lists; the save looks IDs up here, not in m_listAllDataIDs, so these must hold
        /// every axis and ID the file's packets name.
        /// </summary>
        public List<List<ushort>> m_listSaveAllDataIDs = new List<List<ushort>>();
        public List<List<uint>> m_listSaveAllDataValues = new List<List<uint>>();
        /// <summary>
        /// Only ever cleared, by GetSectionInfo.
        /// </summary>
        public Dictionary<ushort, string> m_SectionInfo = new Dictionary<ushort, string>();
        /// <summary>
        /// Section IDs in directory order; both load and save walk this list, so it fixes the order
        /// in which sections are parsed and patched.
        /// </summary>
        public List<ushort> m_SectionID = new List<ushort>();
        /// <summary>
        /// One string per port record of section 0x01, four numbers and a byte joined by commas,
        /// such as "1,2,3,4,5"; the save never writes this section back.
        /// </summary>
        public List<string> m_listPortInfo = new List<string>();
        /// <summary>
        /// Nine slots after InitAllDatas, each holding the 8-byte items of the 0x0C0n and 0x0C3n
        /// sections that map to that slot, appended in directory order.
        /// </summary>
        public List<List<byte[]>> m_listServoInfo = new List<List<byte[]>>();
        /// <summary>
        /// Signed 16-bit value read at offset 16 of an alarm section; each later alarm section
        /// overwrites it.
        /// </summary>
        public int m_nAlarmYear;
        /// <summary>
        /// 20-byte alarm records from every 0x20xx section, appended in directory order; the save
        /// leaves alarm sections as loaded.
        /// </summary>
        public List<byte[]> m_listAlarms = new List<byte[]>();
        /// <summary>
        /// One list per axis of 8-byte user variable records, copied back byte for byte into
        /// section 0x09 on save.
        /// </summary>
        public List<List<byte[]>> m_listUserVar = new List<List<byte[]>>();
        public Dictionary<ushort, List<DevLogPkt>> m_LogInfoList = new Dictionary<ushort, List<DevLogPkt>>();
        /// <summary>
        /// Version text keyed by record number, built by joining the 4-byte texts of consecutive
        /// records that share a number.
        /// </summary>
        public Dictionary<int, string> m_VersionList = new Dictionary<int, string>();
        /// <summary>
        /// Hold variables from section 0x3000 keyed by variable number; a repeated number makes Add
        /// throw, and the catch then empties the dictionary.
        /// </summary>
        public Dictionary<int, double> m_HoldVarList = new Dictionary<int, double>();
        public Dictionary<int, double> m_ExtendedVarList = new Dictionary<int, double>();
        /// <summary>
        /// Equipment variables per axis as 8-byte records, loaded and written back the same way as
        /// m_listUserVar.
        /// </summary>
        public List<List<byte[]>> m_listEquipVar = new List<List<byte[]>>();
        /// <summary>
        /// Equipment text keyed by axis index from 0; the save splits each entry into seven 4-byte
        /// pieces, so a text must fit in 28 ASCII bytes.
        /// </summary>
        public Dictionary<int, string> m_EquipInfoList = new Dictionary<int, string>();
        /// <summary>
        /// Cutter records per axis from section 0x10, filled only when header byte 4 is 1.
        /// </summary>
        public List<List<byte[]>> m_listCutterInfo = new List<List<byte[]>>();
        /// <summary>
        /// These three hold 8-byte records per axis from sections 0x100, 0x110 and 0x120, read in
        /// one continuous run from offset 0x100 and written back in the same order.
        /// </summary>
        public List<List<byte[]>> m_listLatheCutterOffset = new List<List<byte[]>>();
        public List<List<byte[]>> m_listLatheCutterWear = new List<List<byte[]>>();
        public List<List<byte[]>> m_listLatheCutterPoint = new List<List<byte[]>>();
        /// <summary>
        /// 12-byte records per axis from section 0x3100.
        /// </summary>
        public List<List<byte[]>> m_listGCoord = new List<List<byte[]>>();
        /// <summary>
        /// Values from the first group of section 0x12, keyed by item number; m_MLCHoldVar_M holds
        /// the second group, and any further groups are read past but not kept.
        /// </summary>
        public Dictionary<int, ushort> m_MLCHoldVar_D = new Dictionary<int, ushort>();
        public Dictionary<int, ushort> m_MLCHoldVar_M = new Dictionary<int, ushort>();


        /// <summary>
        /// Copy of header byte 4, also stored in GlobalParam.SeriesType; it stays 0x01 until a
        /// header passes its CRC check.
        /// </summary>
        public ushort m_SeriesType = 0x01;
        /// <summary>
        /// Whole file image: FormInfo_Load fills it, SaveToNCP patches it in place and writes it
        /// out, so the output keeps the input's length and layout.
        /// </summary>
        byte[] m_buff = null;
        public FormInfo()
        {
            InitializeComponent();
        }
        /// <summary>
        /// CRC16 check
        /// </summary>
        bool CheckCRC(byte[] buf, uint nStart, uint size)
        {
            // The stored CRC sits in the last two bytes of the range and is zeroed before
            // computing, so the CRC is taken over the range with those bytes as zero. Whether the
            // check passes or not, the stored bytes stay zeroed in buf, and a caller that needs
            // them back calls SetCRC. size must be at least 2 and the range must fit in buf, or
            // the indexing throws.
            Crc16Ccitt crc16 = new Crc16Ccitt();
            byte[] crc = new byte[2];
            crc[0] = buf[nStart + size - 2];
            crc[1] = buf[nStart + size - 1];
            // Zeroing comes before the computation so the result does not depend on the stored CRC
            // bytes.
            buf[nStart + size - 2] = 0;
            buf[nStart + size - 1] = 0;
            byte[] new_crc = crc16.CRC_Check2(buf, nStart, size);
            // The byte order of this comparison matches SetCRC, which stores new_crc[0] first and
            // new_crc[1] second.
            if (new_crc[0] == crc[0] && new_crc[1] == crc[1])
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Computes the CRC exactly as CheckCRC does, with the last two bytes zero, then stores it
        /// there, so a later CheckCRC on the unchanged range passes.
        /// </summary>
        void SetCRC(byte[] buf, uint nStart, uint size)
        {
            Crc16Ccitt crc16 = new Crc16Ccitt();
            buf[nStart + size - 2] = 0;
            buf[nStart + size - 1] = 0;
            byte[] new_crc = crc16.CRC_Check2(buf, nStart, size);
            buf[nStart + size - 2] = new_crc[0];
            buf[nStart + size - 1] = new_crc[1];
        }
        /// <summary>
        /// Runs first in FormInfo_Load, so m_SectionID starts empty before the directory IDs are
        /// appended to it.
        /// </summary>
        void GetSectionInfo()
        {
            m_SectionInfo.Clear();
            m_SectionID.Clear();
        }

        /// <summary>
        /// Clears whatever axis lists exist, then appends nine new slots to each of the three
        /// lists; the load calls it once after reading the directory, giving slots 0 to 8.
        /// </summary>
        void InitAllDatas()
        {
            for (int i = 0; i < m_listAllDataIDs.Count; i++)
            {//每個軸都清除
                m_listAllDataIDs[i].Clear();
                m_listAllDataValues[i].Clear();
            }
            // Nine slots are what the load's < 9 servo tests and the packet axis indexing rely on;
            // a packet axis of 9 or more throws and is handled by that section's catch.
            for (int i = 0; i < 9; i++)
            {
                m_listAllDataIDs.Add(new List<ushort>());
                m_listAllDataValues.Add(new List<uint>());
                m_listServoInfo.Add(new List<byte[]>());
            }
        }
        /// <summary>
        /// Patches m_buff in place, so it needs a completed load; the counts that drive the servo
        /// and generic sections are read from the loaded image, not from the collections.
        /// </summary>
        public void SaveToNCP(string strNCP)
        {
            StreamWriter sw = null;
            BinaryWriter bw = null;
            try
            {
                // The next item of each servo slot to write back.
                int[] arrServoIndex = new int[m_listServoInfo.Count];
                // Sections are patched in directory order; an ID missing from the address map or
                // equal to 0x01 keeps its loaded bytes.
                for (int i = 0; i < m_SectionID.Count; i++)
                {
                    if (!m_SectionAddr.ContainsKey(m_SectionID[i]) || m_SectionID[i] == 0x01)
                        continue;

                    #region 
                    // Each user variable record goes back as 8 bytes from offset 0x100, axis after
                    // axis with no gaps, which matches the load's layout of axis j at j times
                    // count times 8 while each axis list keeps the count it was loaded with.
                    if (m_SectionID[i] == 9)
                    {
                        int index = 0;
                        for (int j = 0; j < m_listUserVar.Count; j++)
                        {
                            for (int k = 0; k < m_listUserVar[j].Count; k++)
                            {
                                Array.Copy(m_listUserVar[j][k], 0, m_buff, m_SectionAddr[m_SectionID[i]] + 0x100 + index, 8);
                                index += 8;
                            }
                        }
                        continue;
                    }
                    // Equipment variables use the same flat 8-byte write-back from 0x100.
                    if (m_SectionID[i] == 10)
                    {
                        int index = 0;
                        for (int j = 0; j < m_listEquipVar.Count; j++)
                        {
                            for (int k = 0; k < m_listEquipVar[j].Count; k++)
                            {
                                Array.Copy(m_listEquipVar[j][k], 0, m_buff, m_SectionAddr[m_SectionID[i]] + 0x100 + index, 8);
                                index += 8;
                            }
                        }
                        continue;
                    }
                    #endregion
                    #region Hold Var
                    // Each 12-byte record starts at 0x100 with 2 bytes that are stepped over and
                    // left as loaded, then the variable number and the double are written. Records
                    // follow the dictionary's enumeration order, and because the key is written
                    // beside its value each record holds a matching pair.
                    if (m_SectionID[i] == 0x3000)
                    {
                        int index = 256;
                        foreach (var item in m_HoldVarList)
                        {
                            index += 2;
                            Array.Copy(BitConverter.GetBytes((ushort)item.Key), 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, sizeof(ushort));
                            index += 2;
                            Array.Copy(BitConverter.GetBytes(item.Value), 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, sizeof(double));
                            index += sizeof(double);
                        }

                        continue;
                    }
                    // Extended variables use the same 12-byte record layout as the hold variables.
                    if (m_SectionID[i] == 0x3001)
                    {
                        int index = 256;
                        foreach (var item in m_ExtendedVarList)
                        {
                            index += 2;
                            Array.Copy(BitConverter.GetBytes((ushort)item.Key), 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, sizeof(ushort));
                            index += 2;
                            Array.Copy(BitConverter.GetBytes(item.Value), 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, sizeof(double));
                            index += sizeof(double);
                        }

                        continue;
                    }
                    #endregion
                    #region Equipment Information
                    // Each text becomes seven 8-byte records from 0x100: axis index, piece number
                    // 0 to 6, then 4 bytes of a zero-padded 28-byte copy of the text. For example
                    // "AB" gives piece 0 as 'A','B',0,0 and pieces 1 to 6 as zeros. Seven records
                    // are written per entry, whatever count the file holds.
                    if (m_SectionID[i] == 11)
                    {
                        int index = 0x100;
                        // Entries are looked up by key j, so the keys must run from 0 to Count-1,
                        // as the load creates them; a gap makes the lookup throw.
                        for (int j = 0; j < m_EquipInfoList.Count; j++)
                        {
                            int per_size = 28;
                            byte[] buf = new byte[per_size];
                            Array.Clear(buf, 0, per_size);
                            // Copies as many bytes as the text has characters, so a text longer
                            // than 28 characters throws here and the catch below reports it before
                            // the file is opened.
                            Array.Copy(Encoding.ASCII.GetBytes(m_EquipInfoList[j]), 0, buf, 0, m_EquipInfoList[j].Length);
                            for (int k = 0; k < per_size/4; k++)
                            {
                                Array.Copy(BitConverter.GetBytes((UInt16)j), 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, 2);
                                index += 2;
                                Array.Copy(BitConverter.GetBytes((UInt16)k), 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, 2);
                                index += 2;
                                Array.Copy(buf, k * 4, m_buff, m_SectionAddr[m_SectionID[i]] + index, 4);                              
                                index += 4;
                            }                            
                        }
                        continue;
                    }
                    #endregion
                    #region Lathe Cutter Information
                    // Cutter records go back as 8 bytes each from 0x100; when the header series
                    // was not 1 the list is empty and the section keeps its loaded bytes.
                    if (m_SectionID[i] == 0x10)
                    {
                        int index = 0;
                        for (int j = 0; j < m_listCutterInfo.Count; j++)
                        {
                            for (int k = 0; k < m_listCutterInfo[j].Count; k++)
                            {
                                Array.Copy(m_listCutterInfo[j][k], 0, m_buff, m_SectionAddr[m_SectionID[i]] + 0x100 + index, 8);
                                index += 8;
                            }

                        }
                        continue;
                    }
                    // Offset, wear and point records go back in the same continuous order in which
                    // the load read them.
                    if(m_SectionID[i] == 0x100)
                    {
                        int index = 0x100;
                        for (int j = 0; j < m_listLatheCutterOffset.Count; j++)
                        {
                            for (int k = 0; k < m_listLatheCutterOffset[j].Count; k++)
                            {
                                Array.Copy(m_listLatheCutterOffset[j][k], 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, 8);
                                index += 8;
                            }

                        }
                        continue;
                    }
                    if (m_SectionID[i] == 0x110)
                    {
                        int index = 0x100;
                        for (int j = 0; j < m_listLatheCutterWear.Count; j++)
                        {
                            for (int k = 0; k < m_listLatheCutterWear[j].Count; k++)
                            {
                                Array.Copy(m_listLatheCutterWear[j][k], 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, 8);
                                index += 8;
                            }

                        }
                        continue;
                    }
                    if (m_SectionID[i] == 0x120)
                    {
                        int index = 0x100;
                        for (int j = 0; j < m_listLatheCutterPoint.Count; j++)
                        {
                            for (int k = 0; k < m_listLatheCutterPoint[j].Count; k++)
                            {
                                Array.Copy(m_listLatheCutterPoint[j][k], 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, 8);
                                index += 8;
                            }

                        }
                        continue;
                    }
                    // Coordinate records are 12 bytes each, written flat from 0x100, first axis
                    // first.
                    if (m_SectionID[i] == 0x3100)
                    {
                        int index = 0x100;
                        for (int j = 0; j < m_listGCoord.Count; j++)
                        {
                            for (int k = 0; k < m_listGCoord[j].Count; k++)
                            {
                                Array.Copy(m_listGCoord[j][k], 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, 12);
                                index += 12;
                            }

                        }
                        continue;
                    }
                    #endregion
                    #region MLC Hold Variable
                    // Records are 8 bytes from 0x100: 2 bytes left as loaded, the item number, the
                    // value, and 2 more bytes left as loaded. The first group's dictionary is
                    // written first and the second's right after it, so with the loaded counts any
                    // third or later group keeps its bytes.
                    if (m_SectionID[i] == 0x12)
                    {
                        int index = 256;
                        foreach (var item in m_MLCHoldVar_D)
                        {
                            index += 2;
                            Array.Copy(BitConverter.GetBytes((ushort)item.Key), 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, sizeof(ushort));
                            index += 2;
                            Array.Copy(BitConverter.GetBytes((ushort)item.Value), 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, sizeof(ushort));
                            index += 2;
                            index += 2;
                        }
                        foreach (var item in m_MLCHoldVar_M)
                        {
                            index += 2;
                            Array.Copy(BitConverter.GetBytes((ushort)item.Key), 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, sizeof(ushort));
                            index += 2;
                            Array.Copy(BitConverter.GetBytes((ushort)item.Value), 0, m_buff, m_SectionAddr[m_SectionID[i]] + index, sizeof(ushort));
                            index += 2;
                            index += 2;
                        }
                        continue;
                    }
                    #endregion
                    #region
                    // Sections with these IDs keep their loaded bytes; their CRC is still
                    // recomputed below.
                    if (m_SectionID[i] == 0x13 || (m_SectionID[i] & 0xFF00) == 0x2000 || m_SectionID[i] == 0x0D || m_SectionID[i] == 0x0D00 || m_SectionID[i] == 0x3001 || m_SectionID[i] == 0xF000 || m_SectionID[i] == 0x5004 || m_SectionID[i] == 0x5005 || m_SectionID[i] == 0)
                    {
                        continue;//内部变量 暂不修改
                    }
                    #endregion
                    #region
                    if ((m_SectionID[i] & 0xFFF0) == 0x0C30)
                    {
                        // The number of 8-byte items is taken from the file's own counts, so the
                        // servo list at this slot must still hold exactly that many items in load
                        // order. Load appends a 0x0C0n and a 0x0C3n section to the same slot in
                        // directory order, so each section goes on where the one before stopped.
                        ushort sub_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                        int index_temp = 0;
                        for (int j = 0; j < sub_num; j++)
                        {
                            ushort per_cycle_sum = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j * 4);
                            for (int k = 0; k < per_cycle_sum; k++)
                            {
                                // The slot is ID & 0xF, so 0x0C32 takes its items from slot 2 and
                                // advances slot 2's counter.
                                Array.Copy(m_listServoInfo[(m_SectionID[i]) & 0xF][arrServoIndex[(m_SectionID[i]) & 0xF]++], 0, m_buff, m_SectionAddr[m_SectionID[i]] + 0x100 + index_temp, 8);
                                index_temp += 8;
                            }
                        }
                        continue;
                    }
                    #endregion
                    #region 
                    // Plain servo sections take their slot from the low byte of the ID, so 0x0C02
                    // shares slot 2 and its counter with 0x0C32; whichever of the two comes first
                    // in the directory takes the slot's first items.
                    if ((m_SectionID[i] & 0xFFF0) == 0x0C00)//servo
                    {
                        ushort sub_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                        int index_temp = 0;
                        for (int j = 0; j < sub_num; j++)
                        {
                            ushort per_cycle_sum = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j * 4);
                            for (int k = 0; k < per_cycle_sum; k++)
                            {
                                Array.Copy(m_listServoInfo[(m_SectionID[i]) & 0xFF][arrServoIndex[(m_SectionID[i]) & 0xFF]++], 0, m_buff, m_SectionAddr[m_SectionID[i]] + 0x100 + index_temp, 8);
                                index_temp += 8;
                            }
                        }
                        continue;
                    }
                    #endregion
                    #region others
                    // Generic parameter sections hold 8-byte packets from 0x100 (axis, ID, 32-bit
                    // value), and only the value field is rewritten, so the packet count and each
                    // packet's axis and ID stay as in the loaded image.
                    ushort cycle_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);//原来文件里的总参数数
                    ushort item_num_temp = 0;
                    ushort item_num = 0, section_ID = 0, ID = 0;
                    int index_prev = -2, index_total = 0;
                    int[] arrPacket_Num = new int[m_listSaveAllDataValues.Count];
                    Array.Clear(arrPacket_Num, 0, arrPacket_Num.Length);
                    for (int j = 0; j < cycle_num; j++)
                    {
                        item_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j * 4);//每个cylce对应项目数
                        for (int k = 0; k < item_num; k++)
                        {
                            section_ID = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 256 + index_total);
                            ID = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 256 + index_total + 2);
                            // Consecutive packets with the same axis and ID are treated as one multi-packet
                            // parameter. IndexOf finds the first copy and item_num_temp steps past
                            // it. For example, three packets for ID 500 take save slots
                            // IndexOf(500), +1 and +2, so those copies must stay adjacent and in
                            // file order in the save lists. The starting value -2 can never equal
                            // a ushort ID.
                            if (index_prev == (ID | section_ID << 16))
                            {
                                Array.Copy(BitConverter.GetBytes(m_listSaveAllDataValues[section_ID][m_listSaveAllDataIDs[section_ID].IndexOf(ID) + item_num_temp]),
                                    0, m_buff, m_SectionAddr[m_SectionID[i]] + 256 + index_total + 4, 4);
                                item_num_temp += 1;//Packet number 
                            }
                            else if (ID == 409 && ((m_listSaveAllDataValues[section_ID][m_listSaveAllDataIDs[section_ID].IndexOf((ushort)399)] & 64) == 64))
                            {
                                // When bit 64 of the save value for ID 399 on the same axis is
                                // set, the value for 409 is divided by 10, undoing the load's
                                // multiply; integer division drops the remainder, so 75 is written
                                // as 7. ID 399 must be present on that axis, since IndexOf returns
                                // -1 otherwise and the index throws.
                                Array.Copy(BitConverter.GetBytes(m_listSaveAllDataValues[section_ID][m_listSaveAllDataIDs[section_ID].IndexOf(ID)] / 10),
                                    0, m_buff, m_SectionAddr[m_SectionID[i]] + 256 + index_total + 4, 4);
                                item_num_temp = 1;
                            }
                            else if (ID == 316 && ((m_listSaveAllDataValues[section_ID][m_listSaveAllDataIDs[section_ID].IndexOf((ushort)307)] & 8192) == 8192))
                            {
                                // Same rule for ID 316, keyed on bit 8192 of ID 307's value.
                                Array.Copy(BitConverter.GetBytes(m_listSaveAllDataValues[section_ID][m_listSaveAllDataIDs[section_ID].IndexOf(ID)] / 10),
                                    0, m_buff, m_SectionAddr[m_SectionID[i]] + 256 + index_total + 4, 4);
                                item_num_temp = 1;
                            }
                            else
                            {
                                // IndexOf finds the first copy of the ID on that axis, and
                                // item_num_temp restarts at 1 so a following packet with the same
                                // axis and ID takes the next slot.
                                Array.Copy(BitConverter.GetBytes(m_listSaveAllDataValues[section_ID][m_listSaveAllDataIDs[section_ID].IndexOf(ID)]),
                                    0, m_buff, m_SectionAddr[m_SectionID[i]] + 256 + index_total + 4, 4);
                                item_num_temp = 1;
                            }
                            // Packs the axis into the high 16 bits and the ID into the low 16;
                            // axis 2 and ID 500 give 0x201F4.
                            index_prev = ID | section_ID << 16;
                            // index_total runs on across cycles, because the packets of all cycles
                            // are stored back to back.
                            index_total += 8;
                        }
                    }
                    #endregion
                }
                #region CRC
                // Every directory section gets a fresh CRC, including unchanged ones, because
                // CheckCRC zeroed each section's stored CRC during the load. The header is outside
                // this loop; the load already put its CRC back.
                for (int i = 0; i < m_SectionID.Count; i++)
                {

                    if (m_SectionAddr.ContainsKey(m_SectionID[i]))
                        SetCRC(m_buff, (uint)m_SectionAddr[m_SectionID[i]], (uint)m_SectionSize[m_SectionID[i]]);
                }
                // The patched buffer is written whole, so the output has the same length and
                // section addresses as the input. The file is opened only now, so a save that
                // fails above leaves it as it was.
                // StreamWriter is used only for its underlying stream; all writing goes through
                // BinaryWriter as raw bytes.
                sw = new StreamWriter(strNCP);
                bw = new BinaryWriter(sw.BaseStream);
                bw.Write(m_buff, 0, m_buff.Length);
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception, such as an index past the end of a list, ends the save here; when
                // it is raised before the StreamWriter is created, no file is written.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (sw != null)
                    sw.Close();
                if (bw != null)
                    bw.Close();
            }
        }
        /// <summary>
        /// Reads m_strFileName, checks every CRC, then fills the collections section by section.
        /// Only a run that reaches the end sets m_bLoaded; an early return or an error caught by
        /// the outer handler leaves it false, with a message shown.
        /// </summary>
        private void FormInfo_Load(object sender, EventArgs e)
        {
            GetSectionInfo();
            FileStream fs = null;
            BinaryReader br = null;
            try
            {
                fs = File.OpenRead(m_strFileName);
                br = new BinaryReader(fs);
                // The whole file is held in memory; a file under 128 bytes cannot hold the header
                // and is refused.
                m_buff = new byte[fs.Length];
                if (m_buff.Length < 128)
                {
                    MessageBox.Show("File Format error!");
                    return;
                }
                br.Read(m_buff, 0, m_buff.Length);

                // The header is the first 128 bytes, with its CRC in the last two.
                if (!CheckCRC(m_buff, 0, 128))
                {
                    MessageBox.Show("Header CRC check error!");
                    return;
                }
                
                 // CheckCRC left the header's CRC bytes zeroed; SetCRC writes the computed value,
                 // which equals the stored one after a pass, so the header in m_buff matches the
                 // file again.
                 SetCRC(m_buff, 0, 128);//clear CRC

                // The section at offset 128 has its ID at 128 and its length at 130; it also holds
                // the section count at 134 and the directory from 144, so it is checked before
                // those are read.
                ushort id = (ushort)BitConverter.ToUInt16(m_buff, (int)128);
                uint size = (uint)BitConverter.ToUInt32(m_buff, (int)128 + 2);
                if (!CheckCRC(m_buff, 128, size))
                {
                    MessageBox.Show("SecID 0 CRC check error!");
                    return;
                }
                // Its CRC bytes are put back the same way as the header's.
                SetCRC(m_buff, 128, size);//clear CRC
                // Header byte 4 is also written to GlobalParam, and the 0x10 branch below reads
                // GlobalParam.SeriesType, so this must run before the section loop.
                m_SeriesType = m_buff[4];
                ushort series = m_buff[4];
                GlobalParam.SeriesType = series;
                GlobalParam.ScrewType = m_buff[24];
                GlobalParam.SysUnitType = m_buff[25];
                // A decimal point byte of 0 or above 4 falls back to 3; a byte of 6 gives 3, while
                // a byte of 2 stays 2.
                GlobalParam.DecPoint = (m_buff[26] == 0 || m_buff[26] > 4) ? (byte)3 : m_buff[26];

                // Each 16-byte directory entry holds the ID at +0, the section's file offset at +2
                // and its length at +6; entry i starts at 144 + 16i, so entry 2 starts at 176.
                ushort section_num = (ushort)BitConverter.ToUInt16(m_buff, (int)134);
                for (int i = 0; i < section_num; i++)
                {
                    id = (ushort)BitConverter.ToUInt16(m_buff, (int)144 + i * 16);
                    m_SectionID.Add(id);
                    size = (uint)BitConverter.ToUInt32(m_buff, (int)146 + i * 16);
                    // A repeated ID makes Dictionary.Add throw; the outer catch reports it and the
                    // load stops.
                    m_SectionAddr.Add(id, size);
                    size = (uint)BitConverter.ToUInt32(m_buff, (int)150 + i * 16);
                    m_SectionSize.Add(id, size);
                }
                // Must come after the directory is read and before the sections, which index its
                // nine slots.
                InitAllDatas();
                for (int i = 0; i < m_SectionID.Count; i++)
                {
                    if (!m_SectionAddr.ContainsKey(m_SectionID[i]))
                        continue;
                    // One bad section CRC stops the whole load; because CheckCRC zeroes the stored
                    // bytes, every checked section holds a zero CRC in m_buff until SaveToNCP
                    // recomputes it.
                    if (!CheckCRC(m_buff, m_SectionAddr[m_SectionID[i]], m_SectionSize[m_SectionID[i]]))
                    {
                        MessageBox.Show("SecID " + string.Format("0x{0:X}", m_SectionID[i]) + " CRC check error!");
                        return;
                    }
                    // The section with ID 0 is checked but not parsed.
                    if (m_SectionID[i] == 0)
                        continue;

                    #region port
                    if (m_SectionID[i] == 0x01)
                    {
                        try
                        {
                            // Port count at +6; port j's 16-byte record starts at j times 0x10, so
                            // the first is at +0x10, past the section's first 16 bytes.
                            ushort port_num = (ushort)BitConverter.ToUInt16(m_buff, (int)(m_SectionAddr[m_SectionID[i]]) + 0x6);
                            for (int j = 1; j <= port_num; j++)
                            {
                                string strtem = "";
                                strtem += BitConverter.ToUInt16(m_buff, (int)(m_SectionAddr[m_SectionID[i]]) + 0x10 * j);
                                strtem += "," + BitConverter.ToUInt16(m_buff, (int)(m_SectionAddr[m_SectionID[i]]) + 0x10 * j + 2);
                                strtem += "," + BitConverter.ToUInt16(m_buff, (int)(m_SectionAddr[m_SectionID[i]]) + 0x10 * j + 4);
                                strtem += "," + BitConverter.ToUInt16(m_buff, (int)(m_SectionAddr[m_SectionID[i]]) + 0x10 * j + 6);
                                // ToChar reads two bytes as one UTF-16 unit and the cast keeps its
                                // low byte, which on a little-endian machine is the byte at +8.
                                strtem += "," + (byte)BitConverter.ToChar(m_buff, (int)(m_SectionAddr[m_SectionID[i]]) + 0x10 * j + 8);
                                m_listPortInfo.Add(strtem);
                            }
                        }
                        catch
                        {
                            // A failed port parse empties the list, but the load goes on with the
                            // next section.
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["46"] + ") error!");
                            m_listPortInfo.Clear();
                        }
                        continue;
                    }
                    #endregion
                    #region Version
                    if ((m_SectionID[i] == 0xF000))
                    {
                        try
                        {                           
                            int num_all = (int)0;
                            string section_Text = null;
                            // Record count at +32; record k is 8 bytes at 0x100 + 8k, with its
                            // number at +2 and 4 text bytes at +4.
                            ushort item_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32);//每个cylce对应项目数
                            for (int k = 0; k < item_num; k++)
                            {
                                int num_temp = 0;
                                ushort num_sub = 0;
                                string item_text = null;
                                int index = 0x102 + 8 * k;
                                num_temp = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + index);
                                // The number 8 bytes back is the previous record's, so a change of
                                // number ends the running text; for k = 0 this reads the two bytes
                                // at 0xFA, just before the records.
                                num_sub = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + index - 8);
                                index += 2;
                                item_text = Encoding.Default.GetString(m_buff, (int)m_SectionAddr[m_SectionID[i]] + index, 4);
                                // Texts of consecutive records with one number are joined, and a
                                // new number stores the finished text under the old one. Numbers
                                // 5, 5, 6 with texts "ABCD", "EFGH", "IJKL" give 5 = "ABCDEFGH"
                                // and 6 = "IJKL".
                                if (num_temp != num_sub)
                                {
                                    if (k != 0)
                                    {
                                        m_VersionList.Add(num_all, section_Text);
                                    }
                                    num_all = num_temp;
                                    section_Text = item_text;
                                    // The last record also stores the text it has just started.
                                    if (k == item_num - 1)
                                        m_VersionList.Add(num_all, section_Text);
                                }
                                else
                                {
                                    section_Text += item_text;
                                    if (k == item_num - 1)
                                    {
                                        m_VersionList.Add(num_all, section_Text);
                                    }
                                }

                            }
                        }
                        catch
                        {
                            // Errors here, such as a repeated number in Add, show a message;
                            // m_VersionList keeps whatever it held before the error.
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + " error!");
                        }

                        continue;
                    }
                    #endregion
                    #region User Variable
                    if (m_SectionID[i] == 0x09)
                    {
                        try
                        {
                            // Axis count at +6; every axis uses the one count at +32, and axis j's
                            // block starts j times that count times 8 bytes after 0x100.
                            ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            for (int j = 0; j < axes_num; j++)
                            {
                                ushort user_var_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32);
                                m_listUserVar.Add(new List<byte[]>());
                                for (int k = 0; k < user_var_num; k++)
                                {
                                    byte[] user_buff = new byte[8];
                                    // With a count of 4, axis 1 item 2 is read from 0x100 + 8*2 +
                                    // 1*4*8 = 0x130.
                                    Array.Copy(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 0x100 + 8 * k + j * user_var_num * 8, user_buff, 0, 8);
                                    m_listUserVar[j].Add(user_buff);
                                }
                            }

                        }
                        catch
                        {
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["65"] + ") error!");
                            m_listUserVar.Clear();
                        }
                        continue;
                    }
                    #endregion
                    #region Equipment Variable
                    if ((m_SectionID[i] == 0x0A))
                    {
                        try
                        {
                            // Same layout as the user variables: one shared count at +32 and
                            // fixed-size axis blocks from 0x100.
                            ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            for (int j = 0; j < axes_num; j++)
                            {
                                ushort user_var_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32);
                                m_listEquipVar.Add(new List<byte[]>());
                                for (int k = 0; k < user_var_num; k++)
                                {
                                    byte[] user_buff = new byte[8];
                                    Array.Copy(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 0x100 + 8 * k + j * user_var_num * 8, user_buff, 0, 8);
                                    m_listEquipVar[j].Add(user_buff);
                                }
                            }

                        }
                        catch
                        {
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["133"] + ") error!");
                            m_listEquipVar.Clear();
                        }
                        continue;
                    }
                    #endregion
                    #region Equipment Information
                    if ((m_SectionID[i] == 0x0B))
                    {
                        try
                        {
                            ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            // Text bytes start at 0x104: each 8-byte record from 0x100 holds two
                            // 2-byte fields before its 4 text bytes, matching what SaveToNCP
                            // writes.
                            int index = 0x102 + 2;
                            for (int j = 0; j < axes_num; j++)
                            {
                                // Each axis's record count comes from its own entry at +32 + 4j,
                                // and index keeps running across axes.
                                ushort sum_item_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j*4);
                                int num_temp = j;
                                string text_temp = "";
                                for (int k = 0; k < sum_item_num; k++)
                                {
                                    // Trailing zero bytes of each 4-byte piece are dropped, so the
                                    // padding added on save does not lengthen the text.
                                    text_temp += Encoding.ASCII.GetString(m_buff, (int)m_SectionAddr[m_SectionID[i]] + index, 4).TrimEnd('\0'); ;
                                    index += 8;
                                }
                                m_EquipInfoList.Add(num_temp, text_temp);
                            }

                        }
                        catch
                        {
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["134"] + ") error!");
                            m_EquipInfoList.Clear();
                        }
                        continue;
                    }
                    #endregion
                    #region Hold Var
                    if ((m_SectionID[i] == 0x3000))
                    {
                        try
                        {
                            // Records are 12 bytes from 0x100, counted across all axes by nRecord:
                            // 2 bytes skipped, the 2-byte variable number, then an 8-byte double.
                            // Record 3 starts at 0x124, with its number at 0x126 and its value at
                            // 0x128.
                            ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            int nRecord = 0;
                            for (int j = 0; j < axes_num; j++)
                            {
                                ushort user_var_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j*4);
                                for (int k = 0; k < user_var_num; k++)
                                {
                                    double var_value = (double)0;
                                    int index = 0x100 + 2 + 12 * nRecord++;
                                    UInt16 var_num = (UInt16)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + index);
                                    index += 2;
                                    var_value = (double)BitConverter.ToDouble(m_buff, (int)m_SectionAddr[m_SectionID[i]] + index);
                                    // A repeated variable number throws here, and the catch
                                    // empties every hold variable.
                                    m_HoldVarList.Add(var_num, var_value);                                 
                                }
                            }
                        }
                        catch
                        {
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["117"] + ") error!");
                            m_HoldVarList.Clear();
                        }
                        continue;
                    }

                    if ((m_SectionID[i] == 0x3001))
                    {
                        try
                        {
                            // Same 12-byte records and running record count as section 0x3000.
                            ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            int nRecord = 0;
                            for (int j = 0; j < axes_num; j++)
                            {
                                ushort user_var_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j * 4);
                                for (int k = 0; k < user_var_num; k++)
                                {
                                    double var_value = (double)0;
                                    int index = 0x100 + 2 + 12 * nRecord++;
                                    UInt16 var_num = (UInt16)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + index);
                                    index += 2;
                                    var_value = (double)BitConverter.ToDouble(m_buff, (int)m_SectionAddr[m_SectionID[i]] + index);
                                    m_ExtendedVarList.Add(var_num, var_value);
                                }
                            }
                        }
                        catch
                        {
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["135"] + ") error!");
                            m_ExtendedVarList.Clear();
                        }
                        continue;
                    }
                    #endregion
                    #region Alarm
                    if ((m_SectionID[i] & 0xFF00) == 0x2000)
                    {
                        try
                        {
                            // Record count at +6 and a 16-bit year at +16; records are 20 bytes
                            // each from 0x100.
                            ushort item_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            m_nAlarmYear = BitConverter.ToInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 16);
                            for (int j = 0; j < item_num; j++)
                            {
                                byte[] alarm_temp = new byte[20];
                                Array.Copy(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 0x100 + 20 * j, alarm_temp, 0, 20);
                                m_listAlarms.Add(alarm_temp);
                            }
                        }
                        catch
                        {
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["47"] + ") error!");
                            m_listAlarms.Clear();
                        }
                        continue;
                    }
                    #endregion
                    #region Lathe Cutter Information

                    if (m_SectionID[i] == 0x10)
                    {
                        // Parsed only when header byte 4 is 1; otherwise the list stays empty and
                        // the save leaves this section as loaded.
                        if (GlobalParam.SeriesType == 1)
                        {
                            try
                            {
                                ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                                for (int j = 0; j < axes_num; j++)
                                {
                                    ushort user_var_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j * 4);
                                    m_listCutterInfo.Add(new List<byte[]>());
                                    for (int k = 0; k < user_var_num; k++)
                                    {
                                        byte[] user_buff = new byte[8];
                                        // Axis j starts j times its own count times 8 bytes after
                                        // 0x100.
                                        Array.Copy(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 0x100 + 8 * k + j * user_var_num * 8, user_buff, 0, 8);
                                        m_listCutterInfo[j].Add(user_buff);
                                    }
                                }
                            }
                            catch
                            {
                                MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["141"] + ") error!");
                                m_listCutterInfo.Clear();
                            }
                        }
                        continue;
                    }
                    if (m_SectionID[i] == 0x100)
                    {
                        try
                        {
                            ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            // A running address is used instead of per-axis arithmetic, so axes
                            // with different counts are read back to back.
                            uint addr = (uint)m_SectionAddr[m_SectionID[i]] + 0x100;
                            for (int j = 0; j < axes_num; j++)
                            {
                                ushort user_var_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j * 4);
                                m_listLatheCutterOffset.Add(new List<byte[]>());
                                for (int k = 0; k < user_var_num; k++)
                                {
                                    int per_size = 8;
                                    byte[] user_buff = new byte[per_size];
                                    Array.Copy(m_buff, addr, user_buff, 0, per_size);
                                    addr += (uint)per_size;
                                    m_listLatheCutterOffset[j].Add(user_buff);
                                }
                            }
                        }
                        catch
                        {
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["142"] + ") error!");
                            m_listGCoord.Clear();
                        }
                        continue;
                    }
                    // The wear section here and the point section below use the same continuous
                    // 8-byte layout as the offset section.
                    if (m_SectionID[i] == 0x110)
                    {
                        try
                        {
                            ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            uint addr = (uint)m_SectionAddr[m_SectionID[i]] + 0x100;
                            for (int j = 0; j < axes_num; j++)
                            {
                                ushort user_var_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j * 4);
                                m_listLatheCutterWear.Add(new List<byte[]>());
                                for (int k = 0; k < user_var_num; k++)
                                {
                                    int per_size = 8;
                                    byte[] user_buff = new byte[per_size];
                                    Array.Copy(m_buff, addr, user_buff, 0, per_size);
                                    addr += (uint)per_size;
                                    m_listLatheCutterWear[j].Add(user_buff);
                                }
                            }
                        }
                        catch
                        {
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["142"] + ") error!");
                            m_listGCoord.Clear();
                        }
                        continue;
                    }
                    if (m_SectionID[i] == 0x120)
                    {
                        try
                        {
                            ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            uint addr = (uint)m_SectionAddr[m_SectionID[i]] + 0x100;
                            for (int j = 0; j < axes_num; j++)
                            {
                                ushort user_var_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j * 4);
                                m_listLatheCutterPoint.Add(new List<byte[]>());
                                for (int k = 0; k < user_var_num; k++)
                                {
                                    int per_size = 8;
                                    byte[] user_buff = new byte[per_size];
                                    Array.Copy(m_buff, addr, user_buff, 0, per_size);
                                    addr += (uint)per_size;
                                    m_listLatheCutterPoint[j].Add(user_buff);
                                }
                            }
                        }
                        catch
                        {
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["142"] + ") error!");
                            m_listGCoord.Clear();
                        }
                        continue;
                    }
                    if (m_SectionID[i] == 0x3100)
                    {
                        try
                        {
                            // This section keeps the per-axis item count at +6 and the axis count
                            // at +32, the reverse of the other sections; records are 12 bytes, and
                            // axis j starts at 0x100 + j times count times 12.
                            ushort item_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32);
                            for (int j = 0; j < axes_num; j++)
                            {
                                m_listGCoord.Add(new List<byte[]>());
                                for (int k = 0; k < item_num; k++)
                                {
                                    byte[] user_buff = new byte[12];
                                    Array.Copy(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 0x100 + 12 * k + j * item_num * 12, user_buff, 0, 12);
                                    m_listGCoord[j].Add(user_buff);
                                }
                            }

                        }
                        catch
                        {
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["142"] + ") error!");
                            m_listGCoord.Clear();
                        }
                        continue;
                    }

                    #endregion
                    #region MLC Hold Variable
                    if ((m_SectionID[i] == 0x12))
                    {
                        try
                        {
                            // Records are 8 bytes from 0x100 in one running index: item number at
                            // +2 and value at +4 of each record, then 6 bytes are stepped over to
                            // reach the next record's number.
                            ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            int index = 0x102;
                            for (int j = 0; j < axes_num; j++)
                            {
                                ushort user_var_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j * 4);
                                for (int k = 0; k < user_var_num; k++)
                                {
                                    ushort item_value = 0;
                                    ushort item_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + index);
                                    index += 2;
                                    item_value = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + index);
                                    index += 6;
                                    // Group 0 goes to the D dictionary and group 1 to the M
                                    // dictionary; later groups are read past but kept nowhere.
                                    if (j == 0)
                                    {
                                        m_MLCHoldVar_D.Add(item_num, item_value);
                                    }
                                    else if (j == 1)
                                    {
                                        m_MLCHoldVar_M.Add(item_num, item_value);
                                    }

                                }
                            }

                        }
                        catch
                        {
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["142"] + ") error!");
                            m_MLCHoldVar_D.Clear();
                            m_MLCHoldVar_M.Clear();
                        }
                        continue;
                    }
                    #endregion
                    #region Except
                    // Sections with these IDs that reach this point are not parsed.
                    if (m_SectionID[i] == 0x13 || m_SectionID[i] == 0x0B || m_SectionID[i] == 0x0D || m_SectionID[i] == 0xD00 || m_SectionID[i] == 0x3001 || m_SectionID[i] == 0x5004 || m_SectionID[i] == 0x5005)
                        continue;
                    #endregion
                    #region Save Axes Information
                    // Tested before the wider 0x0Cxx check below, which would also match 0x0C3n.
                    // The slot is the low four bits, so 0x0C32 fills slot 2, and slots 9 and above
                    // are read but not kept. Items are read as one run from 0x100 across all
                    // cycles.
                    if ((m_SectionID[i] & 0xFFF0) == 0x0C30)
                    {
                        try
                        {
                            ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            int index = 0;
                            for (int j = 0; j < axes_num; j++)
                            {
                                ushort per_cycle_sum = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j * 4);
                                for (int k = 0; k < per_cycle_sum; k++)
                                {
                                    byte[] user_buff = new byte[8];
                                    Array.Copy(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 0x100 + index, user_buff, 0, 8);
                                    if ((int)(m_SectionID[i] & 0xF) < 9)
                                    {
                                        m_listServoInfo[(int)m_SectionID[i] & 0xF].Add(user_buff);
                                    }

                                    index += 8;
                                }
                            }

                        }
                        catch
                        {
                            // The catch drops all nine servo slots, not just this section's items.
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["45"] + ") error!");
                            m_listServoInfo.Clear();
                        }
                        continue;

                    }
                    #endregion
                    #region Save Servo Information
                    // Any other 0x0Cxx section uses the whole low byte as the slot, so 0x0C05
                    // fills slot 5, while 0x0C10 is read but not kept.
                    if ((m_SectionID[i] & 0xFF00) == 0x0C00)
                    {
                        try
                        {
                            ushort axes_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                            int index = 0;
                            for (int j = 0; j < axes_num; j++)
                            {
                                ushort per_cycle_sum = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j * 4);
                                for (int k = 0; k < per_cycle_sum; k++)
                                {
                                    byte[] user_buff = new byte[8];
                                    Array.Copy(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 0x100 + index, user_buff, 0, 8);
                                    if ((int)(m_SectionID[i] & 0xFF) < 9)
                                    {
                                        m_listServoInfo[(int)m_SectionID[i] & 0xFF].Add(user_buff);
                                    }

                                    index += 8;
                                }
                            }

                        }
                        catch
                        {
                            MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + "(" + CLangGlobal.m_dictLanguage["45"] + ") error!");
                            m_listServoInfo.Clear();
                        }
                        continue;

                    }
                    #endregion
                    #region others
                    // Each section has its own try, so a failure shows a message and clears the
                    // per-axis parameter lists, which these sections fill, while the loop goes on
                    // to the next section. The servo lists are kept.
                    try
                    {
                        // Each 8-byte packet from 0x100 holds an axis index, a parameter ID and a
                        // 32-bit value; the axis indexes the nine slots, so an axis of 9 or more
                        // throws into the catch.
                        ushort cycle_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 6);
                        int packet_num = 0;
                        for (int j = 0; j < cycle_num; j++)
                        {
                            ushort axisdata_num = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 32 + j * 4);//每个cylce对应项目数
                            for (int k = 0; k < axisdata_num; k++)
                            {
                                ushort section_ID = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 0x100 + packet_num);
                                ushort ID = (ushort)BitConverter.ToUInt16(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 0x100 + packet_num + 2);
                                uint Value = (uint)BitConverter.ToUInt32(m_buff, (int)m_SectionAddr[m_SectionID[i]] + 0x100 + packet_num + 4);
                                packet_num += 8;
                                // When bit 64 of the value already loaded for ID 399 on the same
                                // axis is set, the value for 409 is stored ten times larger, so a
                                // raw 12 becomes 120. ID 399 must come earlier on that axis, or
                                // IndexOf returns -1 and the index throws into the catch.
                                if (ID == 409 && ((m_listAllDataValues[section_ID][m_listAllDataIDs[section_ID].IndexOf((ushort)399)] & 64) == 64))
                                {
                                    Value *= 10;
                                }
                                else if (ID == 316 && ((m_listAllDataValues[section_ID][m_listAllDataIDs[section_ID].IndexOf((ushort)307)] & 8192) == 8192))
                                {
                                    // Same rule for ID 316, keyed on bit 8192 of ID 307's value.
                                    Value *= 10;
                                }
                                // IDs and values are appended together, which keeps the two lists
                                // parallel.
                                m_listAllDataIDs[section_ID].Add(ID);
                                m_listAllDataValues[section_ID].Add(Value);
                            }
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Load SecID " + string.Format("0x{0:X}", m_SectionID[i]) + " error!");
                        // Clears every axis, not only what this section added.
                        for (int j = 0; j < m_listAllDataIDs.Count; j++)
                        {
                            m_listAllDataIDs[j].Clear();
                            m_listAllDataValues[j].Clear();
                        }
                    }
                    #endregion
                }
                // Each entry is shown as axis, ID and value, for example "Axis:2 500=1200".
                for (int axisIndex = 0; axisIndex < m_listAllDataIDs.Count; axisIndex++)
                {
                    for (int ind = 0; ind < m_listAllDataIDs[axisIndex].Count; ind++)
                    {
                        listBox1.Items.Add("Axis:" + (axisIndex) + " " + m_listAllDataIDs[axisIndex][ind] + "=" + m_listAllDataValues[axisIndex][ind]);
                    }
                }
                // Set only after every section has been handled; sections whose own catch fired
                // still count as loaded.
                m_bLoaded = true;

            }
            catch
            {
                // Catches what the per-section handlers do not, such as a missing file, a
                // directory entry past the end of the buffer or a repeated section ID.
                MessageBox.Show("Load NCP Error");
            }
            finally
            {
                // Closing the reader also closes the file stream it wraps.
                if (br != null)
                    br.Close();
            }
        }
        /// <summary>
        /// The close is not cancelled, so after hiding and detaching from its parent the form goes
        /// on closing.
        /// </summary>
        private void FormInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
            Parent = null;
        }
        byte PktComputeChkSum(byte[] buffer, UInt16 size)
        {
            // Sums the first size bytes into one byte, letting it wrap, then negates it in two's
            // complement, so those bytes plus the result add up to 0 modulo 256. For bytes 0x10
            // and 0x20 the sum is 0x30, ~0x30 is 0xCF, and adding 1 gives 0xD0. size must not
            // exceed buffer.Length.
            byte bSum = 0;

            for (int i = 0; i < size; i++)
                bSum += buffer[i];

            bSum = (byte)~bSum;
            bSum++;
            return bSum;
        }
    }
}
