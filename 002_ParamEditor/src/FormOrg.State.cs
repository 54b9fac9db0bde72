using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ParamEditor
{
    public partial class FormOrg : Form
    {
        #region Definitions and loaded data
        public CParams m_Params = new CParams();
        public CGroupMap m_Groups = new CGroupMap();
        /// <summary>
        /// Data set 0 holds the parameters common to the machine, data sets 1..8 the per-axis ones.
        /// </summary>
        public List<List<ushort>> m_listAllDataIDs = new List<List<ushort>>();
        public List<List<uint>> m_listAllDataValues = new List<List<uint>>();
        public List<List<byte[]>> m_listServoInfo = new List<List<byte[]>>();
        public List<List<byte[]>> m_listUserVar = new List<List<byte[]>>();
        public List<List<byte[]>> m_listEquipVar = new List<List<byte[]>>();
        public List<List<byte[]>> m_listCutterInfo = new List<List<byte[]>>();
        public List<List<byte[]>> m_listGCoord = new List<List<byte[]>>();
        public List<List<byte[]>> m_listLatheCutterOffset = new List<List<byte[]>>();
        public List<List<byte[]>> m_listLatheCutterWear = new List<List<byte[]>>();
        public List<List<byte[]>> m_listLatheCutterPoint = new List<List<byte[]>>();
        public Dictionary<int, double> m_HoldVarList = new Dictionary<int, double>();
        public Dictionary<int, double> m_ExtendedVarList = new Dictionary<int, double>();
        public Dictionary<int, ushort> m_MLCHoldVar_D = new Dictionary<int, ushort>();
        public Dictionary<int, ushort> m_MLCHoldVar_M = new Dictionary<int, ushort>();
        public Dictionary<int, string> m_EquipInfoList = new Dictionary<int, string>();
        public Dictionary<int, string> m_VersionList = new Dictionary<int, string>();
        public List<byte[]> m_listAlarms = new List<byte[]>();
        public int m_nAlarmYear = 0;
        public List<string> m_listPortInfo = new List<string>();
        public Dictionary<uint, string> m_AlarmDescription = new Dictionary<uint, string>();
        /// <summary>
        /// Keyed by the parameter ID, and by ID + n/100 for the n-th bit field of that parameter.
        /// </summary>
        public Dictionary<double, string> m_IDDescription = new Dictionary<double, string>();
        /// <summary>
        /// Keyed by Group | No &lt;&lt; 16. m_listMaxNoPerGroup holds the highest No of each group.
        /// </summary>
        public Dictionary<uint, SERVO_STRUCT> m_dictServoTag = new Dictionary<uint, SERVO_STRUCT>();
        public List<int> m_listMaxNoPerGroup = new List<int>();
        List<Dictionary<int, int>> m_listColumnWidth = new List<Dictionary<int, int>>();
        #endregion

        #region Differences against the other side of a compare
        public List<ushort> m_listDiff = new List<ushort>();
        public List<List<uint>> m_listServoDiff = new List<List<uint>>();
        public List<uint> m_listUserVarDiff = new List<uint>();
        public List<uint> m_listEquipVarDiff = new List<uint>();
        public List<uint> m_listCutterInfoDiff = new List<uint>();
        public List<uint> m_listGCoordDiff = new List<uint>();
        public List<uint> m_listHoldVarDiff = new List<uint>();
        public List<uint> m_listExtendedVarDiff = new List<uint>();
        public List<uint> m_listLatheCutterOffsetDiff = new List<uint>();
        public List<uint> m_MLCHoldVar_D_Diff = new List<uint>();
        public List<uint> m_MLCHoldVar_M_Diff = new List<uint>();
        #endregion

        #region State
        public bool m_bChanged = false;
        public bool m_bHasDatas = false;
        bool m_bDiffOnly = false;
        bool m_bUserVersion = false;
        Color m_colorDefault;
        Color m_colorText;
        string m_strTempOrg = "";
        ListViewItem.ListViewSubItem lvSubItemEdit = null;
        int m_nCurTab = -1;
        #endregion

        #region Tab indices (set by InitializeFont; -1 = no such tab)
        int m_nServoTabIndex = -1;
        int m_nUserVarIndex = -1;
        int m_nEquipVarTabIndex = -1;
        int m_nHoldVarTabIndex = -1;
        int m_nExtendedVarTabIndex = -1;
        int m_nGCoordTabIndex = -1;
        int m_nCutterInfoTabIndex = -1;
        int m_nLatheCutterPointTabIndex = -1;
        int m_nLatheCutterWearTabIndex = -1;
        int m_nLatheCutterOffsetTabIndex = -1;
        int m_MLCHoldVar_D_TabIndex = -1;
        int m_MLCHoldVar_M_TabIndex = -1;
        int m_nChannelInfoTabIndex = -1;
        int m_nAlarmTabIndex = -1;
        int m_nRIOTabIndex = -1;
        int m_nEquipInfoTabIndex = -1;
        int m_nVersionTabIndex = -1;
        int m_nCNCLogTabIndex = -1;
        #endregion

        #region Callbacks set by FormCompare
        public CompareAnID_ DoCompareAnID = null;
        public CompareAServoID_ DoCompareAServoID = null;
        public CompareAnUserVarID_ DoCompareAnUserVarID = null;
        public CompareEquipVarID_ DoCompareEquipVarID = null;
        public CompareLatheCutterOffsetID_ DoCompareLatheCutterOffsetID = null;
        public CompareLatheCutterWearID_ DoCompareLatheCutterWearID = null;
        public CompareLatheCutterPointID_ CompareLatheCutterPointID = null;
        public CompareCutterInfoID_ DoCompareCutterInfoID = null;
        public CompareGCoordID_ DoCompareGCoordID = null;
        public CompareHoldVarID_ DoCompareHoldVarID = null;
        public CompareExtendedVarID_ DoCompareExtendedVarID = null;
        public CompareMLCHoldVar_D_ID_ DoCompareMLCHoldVar_D_ID = null;
        public CompareMLCHoldVar_M_ID_ DoCompareMLCHoldVar_M_ID = null;
        SyncViewCallback DoSyncView = null;
        SyncViewIDCallback DoSyncViewID = null;
        SyncViewScrollCallback DoSyncViewScroll = null;
        #endregion

        public FormOrg()
        {
            InitializeComponent();
            for (int i = 0; i < 9; i++)
            {
                m_listServoDiff.Add(new List<uint>());
            }
        }

        /// <summary>
        /// Shows tab n and fills listView1 for it before returning: changing the selection runs
        /// SwitchView through tabControl1_SelectedIndexChanged. A tab that is already selected
        /// keeps its list.
        /// </summary>
        public void SwitchTab(int n)
        {
            if (tabControl1.SelectedIndex != n)
                tabControl1.SelectedIndex = n;
        }

        /// <summary>
        /// Turns a stored 32-bit value into the text of its display type; the inverse of SetData
        /// and SetServoData. Type 4 is a float shown with nDecimals places, type 8 four characters
        /// low byte first, type 11 an IPv4 address with its first part in the low byte, and type 2
        /// hexadecimal with a 0x prefix.
        /// </summary>
        string TypeConvert(uint uValue, string strType, int nDecimals)
        {
            switch (strType)
            {
                case "1":
                    return ((int)uValue).ToString();
                case "2":
                    return "0x" + uValue.ToString("X4");
                case "4":
                    return DoubleTransferToString(BitConverter.ToSingle(BitConverter.GetBytes(uValue), 0), (ushort)nDecimals);
                case "8":
                    return Encoding.ASCII.GetString(BitConverter.GetBytes(uValue)).TrimEnd('\0');
                case "11":
                    return (uValue & 0xFF) + "." + ((uValue >> 8) & 0xFF) + "." + ((uValue >> 16) & 0xFF) + "." + (uValue >> 24);
                default:
                    return uValue.ToString();
            }
        }

        /// <summary>
        /// A group is tied to the axes when the loaded file keeps one of its IDs in an axis data
        /// set (1..8); the definitions carry no such flag, so the file decides.
        /// </summary>
        bool IsAxisRelation(int nGroup)
        {
            return GroupInDataSets(nGroup, 1, m_listAllDataIDs.Count);
        }

        /// <summary>
        /// uGroup of a parameter is the index of its group.
        /// </summary>
        bool IsAxisRelation(string uGroup)
        {
            return IsAxisRelation(Convert.ToInt32(uGroup));
        }

        /// <summary>
        /// True for an axis group none of whose IDs is in data set 0: it gets no common value
        /// column.
        /// </summary>
        bool IsAxisOnly(int nGroup)
        {
            return IsAxisRelation(nGroup) && !GroupInDataSets(nGroup, 0, 1);
        }

        bool GroupInDataSets(int nGroup, int nFirst, int nEnd)
        {
            if (nGroup < 0 || nGroup >= m_Groups.Groups.Count)
                return false;
            for (int i = nFirst; i < nEnd && i < m_listAllDataIDs.Count; i++)
            {
                foreach (ushort nID in m_Groups.Groups[nGroup])
                {
                    if (m_listAllDataIDs[i].Contains(nID))
                        return true;
                }
            }
            return false;
        }
    }
}
