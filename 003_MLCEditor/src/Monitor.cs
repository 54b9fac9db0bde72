/*
 * Polls a controller through one Communication connection on a 20 ms timer and runs up to five
 * monitoring jobs: online status, ladder devices, a bit-device range, a register-device range and
 * a general device list. CommunicationType is a bit mask of the active jobs, and each job has its
 * own step field that moves from a Send step to a Get step. On every tick MonitorDispather runs
 * one step of each active job, and the results are pushed to whichever monitor forms are open.
 * Ladder and general-device monitoring share a single Monitor_Start name list, so stopping either
 * one re-registers the other. Any call that keeps failing within one tick ends in OnlineStop,
 * which clears every job and disconnects.
 */
using CNCNetLib;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace MLCEditor
{
    [Serializable]
    public class Monitor
    {
        //版本限制
        private const int APIBaseVersion = 0x00000029;
        //Timer Value
        private const int TimerInterval = 20;
        //Connect Max Error
        private const int MaxConnectError = 15;

        //Flow
        //統一Communication Flow
        public const int CommNoAction = 0;
        /// <summary>
        /// Distinct powers of two, so any set of jobs can be active at once; for example online +
        /// ladder + general device gives 1|2|16 = 19.
        /// </summary>
        public const int CommOnlineAction = 1;
        public const int LadMonitorAction = 2;
        public const int BitDeviceMonitorAction = 4;
        public const int RegisterDeviceMonitorAction = 8;
        public const int DeviceMonitorAction = 16;

        //Monitor Flow
        private const int TransNoAction = 0;
        /// <summary>
        /// Step values for the per-job flow fields. TransNoAction (0) matches no case in any flow,
        /// so a job left at 0 does nothing on a tick.
        /// </summary>
        private const int LadDevMonitSend = 1;
        private const int LadDevMonitGet = 2;
        private const int BitDevMonitorSend = 3;
        private const int BitDevMonitorGet = 4;
        private const int RegDevMonitorSend = 5;
        private const int RegDevMonitorGet = 6;
        private const int DevMonitorSend = 7;
        private const int DevMonitorGet = 8;

        //統一Monitor連線Timer
        private Timer tmrMonitor;
        //通訊物件
        private Communication CommMonitor;

        //連線行為
        private int CommunicationType;
        private int LadTransferFlow;
        //同時號誌
        private object syncData = new object();
        private object syncTransFlow = new object();
        private object syncCommType = new object();
        //Ladder
        private List<string> MonitorDevNameList;
        /// <summary>
        /// Ladder device states, one per name in MonitorDevNameList. GetMonitorDevList adds them,
        /// TransferMonitorBufferData updates them, and GetDevMonitorState/GetDevMonitorValue read
        /// them.
        /// </summary>
        public List<TDEVSTATE> DevStateList;
        //BitDevice
        public byte[] BitDeviceStatus;
        /// <summary>
        /// Set by the bit monitor form; a value of -1 makes both bit-job steps skip all controller
        /// calls.
        /// </summary>
        public int BitDeviceMonitorType;
        private int BitDeviceMonitorStartNum;
        private int BitDeviceMonitorEndNum;
        private int BitTransferFlow;
        //RegisterDevice
        public byte[] RegisterDeviceData;
        public int RegDeviceMonitorType;
        private int RegDeviceMonitorStartNum;
        private int RegDeviceMonitorEndNum;
        private int RegTransferFlow;
        //GeneralDevice
        public List<string> DeviceNameList;
        /// <summary>
        /// Not created in the constructor. Its order must match the order of the records returned
        /// for general devices.
        /// </summary>
        public List<TDEVSTATE> DeviceStateList;
        private int DeviceTransferFlow;

        /// <summary>
        /// Creates the connection and a disabled timer. Every flow field starts at 0, so nothing
        /// runs until a Start method sets a bit and enables the timer.
        /// </summary>
        public Monitor()
        {
            CommMonitor = new Communication();
            tmrMonitor = new Timer();
            tmrMonitor.Interval = TimerInterval;
            tmrMonitor.Tick += new EventHandler(tmrMonitor_Tick);
            CommunicationType = CommNoAction;
            LadTransferFlow = TransNoAction;
            tmrMonitor.Enabled = false;
            MonitorDevNameList = new List<string>();
            DeviceNameList = new List<string>();
            DevStateList = new List<TDEVSTATE>();
            BitDeviceStatus = new byte[1];
            RegisterDeviceData = new byte[1];
        }

        //統一Monitor連線控制
        //Connect and Open Monitor
        public bool OnlineStart()
        {
            // Going online is refused while the ladder editor has an edit range open.
            if (MainForm.Control.LDB.LadderEdit.hasLadderEditRange() == true)
            {
                MainData.OnlineModeFg = false;
                MessageBox.Show(MainData.rmLang.GetString("Operating forbidden"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Connects only if not already connected; any nonzero result from Comm_Connect counts
            // as failure.
            if (CommMonitor.isComm_Connect() == false)
            {
                if (CommMonitor.Comm_Connect(MainData.DefaultLocalIP, MainData.DefaultCNCIP, 5000) != 0)
                {
                    MainData.OnlineModeFg = false;
                    MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            // Without IO_MONITOR permission the method fails and leaves the online flag false.
            if (CommMonitor.CheckUserPermission(Permission.IO_MONITOR))
            {
                tmrMonitor.Interval = TimerInterval;
                // OR keeps jobs that are already running. Resetting LadTransferFlow parks the
                // ladder job until LadderMonitorStart or LadderMonitorUpdate sets it to the Send
                // step.
                CommunicationType |= CommOnlineAction;
                LadTransferFlow = TransNoAction;
                tmrMonitor.Enabled = true;
            }
            else
            {
                MainData.OnlineModeFg = false;
                return false;
            }
            // Must be set before the calls below, because the bit, register and device Start
            // methods refuse to run while OnlineModeFg is false.
            MainData.OnlineModeFg = true;
            // Resumes monitoring for each monitor form that is already open.
            if ((BitDeviceMonitorForm.Control != null) && (!BitDeviceMonitorForm.Control.IsDisposed))
            {
                BitDeviceMonitorStart();
            }
            if ((RegisterDeviceMonitorForm.Control != null) && (!RegisterDeviceMonitorForm.Control.IsDisposed))
            {
                RegisterDeviceMonitorStart();
            }
            if ((DeviceMonitorForm.Control != null) && (!DeviceMonitorForm.Control.IsDisposed))
            {
                DeviceMonitorForm.Control.getDeviceList();
                DeviceMonitorStart();
            }
            return true;
        }

        //Close Monitor and Disconnect
        public void OnlineStop()
        {
            //Close Timer
            tmrMonitor.Enabled = false;
            //Close Ladder
            LadTransferFlow = TransNoAction;
            //Close General Device
            CommunicationType = CommNoAction;
            // CommunicationType is already 0 at this point, so LadderMonitorStop and
            // DeviceMonitorStop each see the other job as inactive and call Monitor_End instead of
            // re-registering a name list. OnlineStop can also run from inside a tick step after
            // repeated failures.
            LadderMonitorStop();
            BitDeviceMonitorStop();
            RegisterDeviceMonitorStop();
            DeviceMonitorStop();
            //Close Monitor
            CommMonitor.Comm_Disconnect();
            //Update
            MainData.OnlineModeFg = false;
            MainData.MonitorFlag = false;
            MainForm.Control.LDB.MainStatusStrip_MonitorItem_Update(MainData.OnlineModeFg, false);
            MainForm.Control.UpdateState();
        }

        //梯形圖Monitor Flow
        public bool LadderMonitorStart()
        {
            // The timer stays off while connecting so that no tick runs in the middle of setup. It
            // is turned back on only on success; on either failure path it is left disabled, which
            // also pauses every other job.
            tmrMonitor.Enabled = false;
            if (CommMonitor.isComm_Connect() == false)
            {
                if (CommMonitor.Comm_Connect(MainData.DefaultLocalIP, MainData.DefaultCNCIP, 5000) != 0)
                {
                    MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            if (CommMonitor.CheckUserPermission(Permission.IO_MONITOR))
            {
                CommunicationType |= LadMonitorAction;
                // On the next tick the Send step rebuilds the name list from the ladder form and
                // registers it.
                LadTransferFlow = LadDevMonitSend;
                tmrMonitor.Interval = TimerInterval;
                lock (syncData)  
                {
                    MonitorDevNameList.Clear();
                    DevStateList.Clear();
                }
                tmrMonitor.Enabled = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        //關閉梯形圖Monitor
        public void LadderMonitorStop()
        {
            // The bit is cleared first, so the check below sees only whether general-device
            // monitoring remains.
            CommunicationType &= ~LadMonitorAction;
            LadTransferFlow = TransNoAction;
            lock (syncData)  
            {
                MonitorDevNameList.Clear();
                DevStateList.Clear();
            }
            if (CommMonitor.isComm_Connect() == true)
            {
                // With general devices still active, DeviceMonitorUpdate re-registers a list
                // holding only device names, because the ladder bit is now clear. Otherwise
                // controller-side monitoring is ended.
                if ((CommunicationType & DeviceMonitorAction) != DeviceMonitorAction)
                {
                    CommMonitor.Monitor_End();
                }
                else
                {
                    DeviceMonitorUpdate();
                }
            }
            MainData.MonitorFlag = false;
        }

        //更新梯形圖要Monitor的東西
        public void LadderMonitorUpdate()
        {
            // Clears both lists so the next Send step builds states from scratch and registers the
            // current ladder names. Connection and online state are not checked here, and nothing
            // runs unless the ladder bit is set.
            lock (syncData)  
            {
                MonitorDevNameList.Clear();
                DevStateList.Clear();
            }
            LadTransferFlow = LadDevMonitSend;
        }
        //取得要Monitor的梯形圖東西
        public void GetMonitorDevList()
        {
            bool HasNewDevice;

            if ((LadderForm.Control != null) &&
               (!LadderForm.Control.IsDisposed))
            {
                // The ladder form fills MonitorDevNameList through the ref argument; when the form
                // is closed, the existing list is kept.
                LadderForm.Control.LDB.GetMonitorDevList(ref MonitorDevNameList);
            }

            //檢查有沒有新裝置
            foreach (string DevName in MonitorDevNameList)
            {
                // HasNewDevice becomes true when a state with this name already exists, and a new
                // state is added only when it stays false. Duplicate names therefore yield one
                // state each: names X0, X0, Y1 against an empty list give states X0 and Y1. States
                // for names that have left the list are not removed here.
                HasNewDevice = false;
                foreach (TDEVSTATE DevState in DevStateList)
                {
                    if (String.Compare(DevState.DevName, DevName) == 0)
                    {
                        HasNewDevice = true;
                    }
                }
                if (HasNewDevice == false)
                {
                    TDEVSTATE NewDevState = new TDEVSTATE();
                    NewDevState.DevName = DevName;
                    DevStateList.Add(NewDevState);
                }
            }
        }
        //統一Monitor連線，Timer Control
        void tmrMonitor_Tick(object sender, EventArgs e)
        {
            MonitorDispather();
        }

        //功能分配
        private void MonitorDispather()
        {
            if ((CommunicationType & CommOnlineAction) == CommOnlineAction)
            {
                OnlineAction_Flow();
            }
            if ((CommunicationType & LadMonitorAction) == LadMonitorAction)
            {
                LadderMonitor_Flow();
            }
            if ((CommunicationType & BitDeviceMonitorAction) == BitDeviceMonitorAction)
            {
                BitDeviceMonitor_Flow();
            }
            if ((CommunicationType & RegisterDeviceMonitorAction) == RegisterDeviceMonitorAction)
            {
                RegisterDeviceMonitor_Flow();
            }
            if ((CommunicationType & DeviceMonitorAction) == DeviceMonitorAction)
            {
                DeviceMonitor_Flow();
            }
        }

        //轉換梯形圖Monitor的Buffer
        private void TransferMonitorBufferData(byte[] Buffer, int BufSize)
        {
            string TransMonitorStr;
            for (int TransIndex = 0; TransIndex < BufSize; TransIndex += 16)
            {
                TransMonitorStr = MainData.MLCEncoding.GetString(Buffer, TransIndex, 8);
                foreach (TDEVSTATE DevState in DevStateList)
                {
                    // The decoded 8-byte string must equal DevName exactly. Records with no
                    // matching state are skipped, and only the first matching state is updated.
                    if (String.Compare(TransMonitorStr, DevState.DevName) == 0)
                    {
                        DevState.DeviceMode = BitConverter.ToUInt16(Buffer, TransIndex + 8);
                        DevState.BitState = BitConverter.ToBoolean(Buffer, TransIndex + 10);
                        Array.Copy(Buffer, TransIndex + 12, DevState.ValState, 0, 4);
                        break;
                    }
                }
            }
        }
        //轉換全數據Monitor的Buffer
        private void TransferDevMonitorBufferData(byte[] Buffer, int BufSize)
        {
            string TransMonitorStr;
            ushort RevUShort;
            bool RevBool;
            Byte[] RevByte = new byte[4];
            int TransIndex = 0;

            // 跳過ladder設備
            if ((CommunicationType & LadMonitorAction) == LadMonitorAction)
                TransIndex += 16 * DevStateList.Count;

            // 讀取裝置監視
            while (TransIndex < BufSize)
            {
                foreach (TDEVSTATE DeviceState in DeviceStateList)
                {
                    TransMonitorStr = MainData.MLCEncoding.GetString(Buffer, TransIndex, 8);
                    // A record that does not match the expected state pushes TransIndex past the
                    // end and stops the parse. With two ladder states, devices A and B and a
                    // 64-byte buffer, A is read at 32 and B at 48, and the walk ends at 64.
                    if (String.Compare(TransMonitorStr, DeviceState.DevName) == 0)
                    {
                        RevUShort = BitConverter.ToUInt16(Buffer, TransIndex + 8);
                        RevBool = BitConverter.ToBoolean(Buffer, TransIndex + 10);

                        // Only modes 1, 2 and 3 update the state; a record with any other mode is
                        // skipped, although the offset still advances by 16.
                        switch (RevUShort)
                        {
                            case 1:
                                Array.Copy(Buffer, TransIndex + 12, RevByte, 0, 4);
                                DeviceState.DeviceMode = RevUShort;
                                DeviceState.BitState = RevBool;
                                Array.Copy(Buffer, TransIndex + 12, DeviceState.ValState, 0, 4);
                                break;
                            case 2:
                                Array.Copy(Buffer, TransIndex + 12, RevByte, 0, 4);
                                DeviceState.DeviceMode = RevUShort;
                                DeviceState.BitState = RevBool;
                                Array.Copy(Buffer, TransIndex + 12, DeviceState.ValState, 0, 4);
                                break;
                            case 3:
                                Array.Copy(Buffer, TransIndex + 12, RevByte, 0, 4);
                                DeviceState.DeviceMode = RevUShort;
                                DeviceState.BitState = RevBool;
                                Array.Copy(Buffer, TransIndex + 12, DeviceState.ValState, 0, 4);
                                break;
                        }

                        TransIndex += 16;
                        continue;
                    }
                    TransIndex += BufSize;
                    break;
                }
            }
        }
        //讀取特定裝置的Monitor狀態
        public bool GetDevMonitorState(string DevStr)
        {
            foreach (TDEVSTATE DevState in DevStateList)
            {
                if (String.Compare(DevState.DevName, DevStr) == 0)
                {
                    return DevState.BitState;
                }
            }
            return false;
        }
        //讀取特定裝置的Monitor數值
        public byte[] GetDevMonitorValue(string DevStr)
        {
            byte[] intBuf = new byte[4];
            Array.Clear(intBuf, 0, 4);

            foreach (TDEVSTATE DevState in DevStateList)
            {
                if (String.Compare(DevState.DevName, DevStr) == 0)
                {
                    return DevState.ValState;
                }
            }
            return intBuf;
        }
        //統一Monitor連線Flow
        private void OnlineAction_Flow()
        {
            bool DevFg, M02;
            string MLCCode;

            //限制通訊連線出錯次數
            int ErrorCounter = 0;

            //若斷線處理
            while (CommMonitor.Read_MLCInfo(out DevFg, out M02, out MLCCode) != 0)
            {
                ErrorCounter += 1;
                if (ErrorCounter >= MaxConnectError)
                {
                    OnlineStop();
                    MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                }
            }
            if (MainForm.Control.LDB != null)
            {
                MainForm.Control.LDB.MainStatusStrip_MonitorItem_Update(MainData.OnlineModeFg, DevFg);
            }
        }
        //梯形圖Monitor Flow
        private void LadderMonitor_Flow()
        {
            StringBuilder MonitDevStr = new StringBuilder();
            int StatusMask, ErrorCounter;
            int BufferSize = 0;

            switch (LadTransferFlow)
            {
                case LadDevMonitSend:
                    lock (syncData)  
                    {
                        GetMonitorDevList();
                        // With no ladder names, the step stays at Send and tries again on the next
                        // tick.
                        if (MonitorDevNameList.Count > 0)
                        {
                            foreach (string DevName in MonitorDevNameList)
                            {
                                // Names are joined with NUL terminators, for example "X0\0M10\0".
                                MonitDevStr.Append(DevName + "\0");
                            }
                            //Device監視的時候，立即取得
                            if ((CommunicationType & DeviceMonitorAction) == DeviceMonitorAction)
                            {
                                foreach (TDEVSTATE state in DeviceStateList)
                                {
                                    MonitDevStr.Append(state.DevName + "\0");
                                }
                            }
                            ErrorCounter = 0;
                            while ((StatusMask = CommMonitor.Monitor_Start(MonitDevStr.ToString())) != 0)
                            {
                                ErrorCounter++;
                                if (ErrorCounter >= MaxConnectError)
                                {
                                    OnlineStop();
                                    MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }
                            }
                            // A nonzero StatusMask here means the retries ran out and OnlineStop
                            // has already run.
                            if (StatusMask == 0)
                            {
                                LadTransferFlow = LadDevMonitGet;
                            }
                        }
                    }
                    break;
                case LadDevMonitGet:
                    lock (syncData)  
                    {
                        ErrorCounter = 0;
                        while ((StatusMask = CommMonitor.Read_Monitor_BufferSize(out BufferSize)) != 0)
                        {
                            ErrorCounter++;
                            if (ErrorCounter >= MaxConnectError)
                            {
                                OnlineStop();
                                MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                        }
                        // A size of 0 leaves nothing to parse on this tick.
                        if ((StatusMask == 0) && (BufferSize > 0))
                        {
                            byte[] TransBuffer = new byte[BufferSize];
                            ErrorCounter = 0;
                            while ((StatusMask = CommMonitor.Read_Monitor_Buffer(BufferSize, out TransBuffer)) != 0)
                            {
                                ErrorCounter++;
                                if (ErrorCounter >= MaxConnectError)
                                {
                                    OnlineStop();
                                    MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }
                            }
                            if (StatusMask == 0)
                            {
                                TransferMonitorBufferData(TransBuffer, BufferSize);
                            }
                        }
                    }
                    // The ladder form is repainted on every Get tick, even when the read failed.
                    if ((LadderForm.Control != null) &&
                       (!LadderForm.Control.IsDisposed))
                    {
                        LadderForm.Control.Invalidate();
                    }
                    break;
            }
        }
        //功能系列
        public bool MLC_RUN()
        {
            int RemainSize = CommMonitor.Get_MLCDevice_Size(2, SysDef.MLC_RUNSTOP_M_BIT, 1);
            if (RemainSize > 0)
            {
                byte[] TransData = new byte[RemainSize];
                Array.Clear(TransData, 0, RemainSize);
                TransData[0] = (byte)1;
                if (CommMonitor.Write_MLCDeviceStatus(2, SysDef.MLC_RUNSTOP_M_BIT, 1, TransData) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        //功能系列
        public bool MLC_STOP()
        {
            int RemainSize = CommMonitor.Get_MLCDevice_Size(2, SysDef.MLC_RUNSTOP_M_BIT, 1);
            if (RemainSize > 0)
            {
                byte[] TransData = new byte[RemainSize];
                Array.Clear(TransData, 0, RemainSize);
                if (CommMonitor.Write_MLCDeviceStatus(2, SysDef.MLC_RUNSTOP_M_BIT, 1, TransData) == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        //設定樑型圖裝置的數值
        public bool SetLadderDeviceStatus(string DevName, bool status)
        {
            bool isSuccess = false;
            if (MainData.OnlineModeFg == true)
            {
                int DevType, DevNum;
                switch (DevName[0])
                {
                    case 'X':
                        DevType = 0;
                        break;
                    case 'Y':
                        DevType = 1;
                        break;
                    case 'M':
                        DevType = 2;
                        break;
                    case 'A':
                        DevType = 3;
                        break;
                    case 'T':
                        DevType = 4;
                        break;
                    case 'C':
                        DevType = 6;
                        break;
                    default:
                        DevType = -1;
                        break;
                }
                if (DevType != -1)
                {
                    DevNum = int.Parse(DevName.Substring(1));
                    int RemainSize = CommMonitor.Get_MLCDevice_Size((uint)DevType, (uint)DevNum, 1);
                    if (RemainSize > 0)
                    {
                        byte[] TransData = new byte[RemainSize];
                        Array.Clear(TransData, 0, RemainSize);
                        TransData[0] = Convert.ToByte(status);
                        if (CommMonitor.Write_MLCDeviceStatus((uint)DevType, (uint)DevNum, 1, TransData) == 0)
                        {
                            isSuccess = true;
                        }
                    }
                }
            }
            return isSuccess;
        }
        //設定樑型圖裝置的數值
        public bool SetLadderDeviceValue(string DevName, UInt32 Num, int Value)
        {
            bool isSuccess = false;
            if (MainData.OnlineModeFg == true)
            {
                int DevType, DevNum;
                switch (DevName[0])
                {
                    case 'T':
                        DevType = 5;
                        break;
                    case 'C':
                        DevType = 7;
                        break;
                    case 'D':
                        DevType = 8;
                        break;
                    case 'V':
                        DevType = 10;
                        break;
                    case 'Z':
                        DevType = 11;
                        break;
                    default:
                        DevType = -1;
                        break;
                }
                if (DevType != -1)
                {
                    DevNum = int.Parse(DevName.Substring(1));
                    int RemainSize = CommMonitor.Get_MLCDevice_Size((uint)DevType, (uint)DevNum, Num);
                    if (RemainSize > 0)
                    {
                        byte[] TransData = new byte[RemainSize];
                        byte[] IntData = BitConverter.GetBytes(Value);
                        Array.Copy(IntData, TransData, Math.Min(TransData.Length, IntData.Length));
                        if (CommMonitor.Write_MLCDeviceStatus((uint)DevType, (uint)DevNum, Num, TransData) == 0)
                        {
                            isSuccess = true;
                        }
                    }
                }
            }
            return isSuccess;
        }
        //設定樑型圖裝置的數值
        public bool SetLadderDeviceValue(string DevName, UInt32 Num, float Value)
        {
            bool isSuccess = false;
            if (MainData.OnlineModeFg == true)
            {
                int DevType, DevNum;
                switch (DevName[0])
                {
                    case 'T':
                        DevType = 5;
                        break;
                    case 'C':
                        DevType = 7;
                        break;
                    case 'D':
                        DevType = 8;
                        break;
                    case 'V':
                        DevType = 10;
                        break;
                    case 'Z':
                        DevType = 11;
                        break;
                    default:
                        DevType = -1;
                        break;
                }
                if (DevType != -1)
                {
                    DevNum = int.Parse(DevName.Substring(1));
                    int RemainSize = CommMonitor.Get_MLCDevice_Size((uint)DevType, (uint)DevNum, Num);
                    if (RemainSize > 0)
                    {
                        byte[] TransData = new byte[RemainSize];
                        byte[] FloatData = BitConverter.GetBytes(Value);
                        Array.Copy(FloatData, TransData, Math.Min(TransData.Length, FloatData.Length));
                        if (CommMonitor.Write_MLCDeviceStatus((uint)DevType, (uint)DevNum, Num, TransData) == 0)
                        {
                            isSuccess = true;
                        }
                    }
                }
            }
            return isSuccess;
        }

        #region BitDevice Monitor Function
        //Bit裝置Monitor Flow
        private void BitDeviceMonitor_Flow()
        {
            int ErrorCounter;
            int TransRemainSize;

            switch (BitTransferFlow)
            {
                case BitDevMonitorSend:
                    lock (syncData)  
                    {
                        GetBitDeviceMonitorRange();

                        if (BitDeviceMonitorType != -1)
                        {
                            ErrorCounter = 0;
                            // Get_MLCDevice_Size signals failure with a negative result; 0 or more
                            // is accepted as the buffer size.
                            while ((TransRemainSize = CommMonitor.Get_MLCDevice_Size(
                                (uint)BitDeviceMonitorType,
                                (uint)BitDeviceMonitorStartNum,
                                (uint)(BitDeviceMonitorEndNum - BitDeviceMonitorStartNum + 1)))
                                < 0)
                            {
                                ErrorCounter += 1;
                                if (ErrorCounter >= MaxConnectError)
                                {
                                    OnlineStop();
                                    MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }
                            }
                            if (TransRemainSize >= 0)
                            {
                                Array.Resize(ref BitDeviceStatus, TransRemainSize);
                                BitTransferFlow = BitDevMonitorGet;
                            }
                        }
                    }
                    break;
                case BitDevMonitorGet:
                    lock (syncData)  
                    {
                        if (BitDeviceMonitorType != -1)
                        {
                            ErrorCounter = 0;
                            // The out argument replaces BitDeviceStatus with the array that the
                            // read returns.
                            while ((TransRemainSize = CommMonitor.Read_MLCDeviceData(
                                (uint)BitDeviceMonitorType,
                                (uint)BitDeviceMonitorStartNum,
                                (uint)(BitDeviceMonitorEndNum - BitDeviceMonitorStartNum + 1),
                                out BitDeviceStatus))
                                != 0)
                            {
                                ErrorCounter += 1;
                                if (ErrorCounter >= MaxConnectError)
                                {
                                    OnlineStop();
                                    MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }
                            }
                            if (TransRemainSize == 0)
                            {
                                TransferBitDeviceMonitorData();
                            }
                        }
                    }
                    // The form refreshes on every Get tick, whether or not the read succeeded.
                    if ((BitDeviceMonitorForm.Control != null) &&
                        (!BitDeviceMonitorForm.Control.IsDisposed))
                    {
                        BitDeviceMonitorForm.Control.BitDeviceDataUpdate();
                    }
                    break;
            }
        }

        //取得要讀取的區間
        private void GetBitDeviceMonitorRange()
        {
            if ((BitDeviceMonitorForm.Control != null) &&
                (!BitDeviceMonitorForm.Control.IsDisposed))
            {
                BitDeviceMonitorForm.Control.GetBitDeviceMonitorRange(
                    out BitDeviceMonitorType, out BitDeviceMonitorStartNum, out BitDeviceMonitorEndNum);
            }
        }
        //轉換讀取的資料
        private void TransferBitDeviceMonitorData()
        {
            if ((BitDeviceMonitorForm.Control != null) &&
                (!BitDeviceMonitorForm.Control.IsDisposed))
            {
                BitDeviceMonitorForm.Control.ReadBitDeviceMonitorData(BitDeviceMonitorType, BitDeviceStatus);
            }
        }
        //Start Bit Device Monitor
        public bool BitDeviceMonitorStart()
        {
            if ((CommMonitor.isComm_Connect() == true) && (MainData.OnlineModeFg == true))
            {
                CommunicationType |= BitDeviceMonitorAction;
                BitTransferFlow = BitDevMonitorSend;
                tmrMonitor.Interval = TimerInterval;
                tmrMonitor.Enabled = true;
                return true;
            }
            else
            {
                return false;
            }
        }
        //Close Bit Device Monitor
        public void BitDeviceMonitorStop()
        {
            CommunicationType &= ~BitDeviceMonitorAction;
            BitTransferFlow = TransNoAction;

            if ((BitDeviceMonitorForm.Control != null) && (!BitDeviceMonitorForm.Control.IsDisposed))
            {
                BitDeviceMonitorForm.Control.BitDeviceDataClear();
            }
        }
        //更新Monitor範圍並讀取
        public void BitDeviceMonitorUpdate()
        {
            if ((CommMonitor.isComm_Connect() == true) &&
               (MainData.OnlineModeFg == true))
            {
                BitTransferFlow = BitDevMonitorSend;
            }
        }
        #endregion
        #region RegisterDevice Monitor Function
        //Bit裝置Monitor Flow
        private void RegisterDeviceMonitor_Flow()
        {
            int ErrorCounter;
            int TransRemainSize;

            switch (RegTransferFlow)
            {
                case RegDevMonitorSend:
                    lock (syncData)  
                    {
                        GetRegisterDeviceMonitorRange();
                        if (RegDeviceMonitorType != -1)
                        {
                            ErrorCounter = 0;
                            while ((TransRemainSize = CommMonitor.Get_MLCDevice_Size(
                                (uint)RegDeviceMonitorType,
                                (uint)RegDeviceMonitorStartNum,
                                (uint)(RegDeviceMonitorEndNum - RegDeviceMonitorStartNum + 1)))
                                < 0)
                            {
                                ErrorCounter += 1;
                                if (ErrorCounter >= MaxConnectError)
                                {
                                    OnlineStop();
                                    MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }
                            }
                            if (TransRemainSize >= 0)
                            {                
                                Array.Resize(ref RegisterDeviceData, TransRemainSize);
                                RegTransferFlow = RegDevMonitorGet;
                            }                            
                        }
                    }
                    break;
                case RegDevMonitorGet:
                    lock (syncData)  
                    {
                        if (RegDeviceMonitorType != -1)
                        {
                            ErrorCounter = 0;
                            while ((TransRemainSize = CommMonitor.Read_MLCDeviceData(
                                (uint)RegDeviceMonitorType,
                                (uint)RegDeviceMonitorStartNum,
                                (uint)(RegDeviceMonitorEndNum - RegDeviceMonitorStartNum + 1),
                                out RegisterDeviceData))
                                != 0)
                            {
                                ErrorCounter += 1;
                                if (ErrorCounter >= MaxConnectError)
                                {
                                    OnlineStop();
                                    MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }
                            }
                            if (TransRemainSize == 0)
                            {
                                TransferRegisterDeviceMonitorData(RegDeviceMonitorType);
                                // Type 10 is followed by a single read of type 11 over the same
                                // start and count, with no retry. That data goes into the same
                                // RegisterDeviceData array and is passed on as type 11, so the
                                // form receives two data sets per tick. These are the codes
                                // SetLadderDeviceValue uses for V and Z.
                                if (RegDeviceMonitorType == 10) 
                                {
                                    if ((TransRemainSize = CommMonitor.Read_MLCDeviceData(
                                     (uint)11,
                                     (uint)RegDeviceMonitorStartNum,
                                     (uint)(RegDeviceMonitorEndNum - RegDeviceMonitorStartNum + 1),
                                     out RegisterDeviceData))
                                     == 0)
                                    {
                                        TransferRegisterDeviceMonitorData(11); 
                                    }
                                }
                            }
                        }
                    }
                    if ((RegisterDeviceMonitorForm.Control != null) &&
                        (!RegisterDeviceMonitorForm.Control.IsDisposed))
                    {
                        RegisterDeviceMonitorForm.Control.RegisterDeviceDataUpdate();
                    }
                    break;
            }
        }

        //取得要讀取的區間
        private void GetRegisterDeviceMonitorRange()
        {
            if ((RegisterDeviceMonitorForm.Control != null) &&
                (!RegisterDeviceMonitorForm.Control.IsDisposed))
            {
                RegisterDeviceMonitorForm.Control.GetRegisterDeviceMonitorRange(
                    out RegDeviceMonitorType, out RegDeviceMonitorStartNum, out RegDeviceMonitorEndNum);
            }
        }
        //轉換讀取的資料
        private void TransferRegisterDeviceMonitorData(int RegDeviceType)
        {
            if ((RegisterDeviceMonitorForm.Control != null) &&
                (!RegisterDeviceMonitorForm.Control.IsDisposed))
            {
                RegisterDeviceMonitorForm.Control.ReadRegisterDeviceMonitorData(RegDeviceType, RegisterDeviceData);
            }
        }
        //Start Register Monitor
        public bool RegisterDeviceMonitorStart()
        {
            if ((CommMonitor.isComm_Connect() == true) && (MainData.OnlineModeFg == true))
            {
                CommunicationType |= RegisterDeviceMonitorAction;
                RegTransferFlow = RegDevMonitorSend;
                tmrMonitor.Interval = TimerInterval;
                tmrMonitor.Enabled = true;
                return true;
            }
            else
            {
                return false;
            }
        }
        //Close Register Monitor
        public void RegisterDeviceMonitorStop()
        {
            CommunicationType &= ~RegisterDeviceMonitorAction;
            RegTransferFlow = TransNoAction;

            if ((RegisterDeviceMonitorForm.Control != null) && (!RegisterDeviceMonitorForm.Control.IsDisposed))
            {
                RegisterDeviceMonitorForm.Control.RegisterDeviceDataClear();
            }
        }
        //更新Monitor範圍並讀取
        public void RegisterDeviceMonitorUpdate()
        {
            if ((CommMonitor.isComm_Connect() == true) &&
               (MainData.OnlineModeFg == true))
            {
                RegTransferFlow = RegDevMonitorSend;
            }
        }
        #endregion
       
        #region General Device Monitor
        //Bit裝置Monitor Flow
        private void DeviceMonitor_Flow()
        {
            int StatusMask, ErrorCounter;
            int BufferSize = 0;
            StringBuilder MonitDevStr = new StringBuilder();

            switch (DeviceTransferFlow)
            {
                case DevMonitorSend:
                    lock (syncData)  
                    {
                        // The form is asked to refresh its device list before the names are
                        // registered. With an empty list, the step stays at Send.
                        DeviceMonitorForm.Control.getDeviceList();
                        if (DeviceStateList.Count > 0)
                        {
                            //梯形圖要ADD在前面
                            if ((CommunicationType & LadMonitorAction) == LadMonitorAction)
                            {
                                // Ladder names are placed first so their records come before the
                                // device records, which is the order TransferDevMonitorBufferData
                                // expects.
                                foreach (TDEVSTATE state in DevStateList)
                                {
                                    MonitDevStr.Append(state.DevName + "\0");
                                }
                            }
                            foreach (TDEVSTATE state in DeviceStateList)
                            {
                                MonitDevStr.Append(state.DevName + "\0");
                            }
                            ErrorCounter = 0;
                            while ((StatusMask = CommMonitor.Monitor_Start(MonitDevStr.ToString())) != 0)
                            {
                                ErrorCounter++;
                                if (ErrorCounter >= MaxConnectError)
                                {
                                    OnlineStop();
                                    MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }
                            }
                            if (StatusMask == 0)
                            {
                                DeviceTransferFlow = DevMonitorGet;
                            }
                        }
                    }
                    break;
                case DevMonitorGet:
                    lock (syncData)  
                    {
                        ErrorCounter = 0;
                        while ((StatusMask = CommMonitor.Read_Monitor_BufferSize(out BufferSize)) != 0)
                        {
                            ErrorCounter++;
                            if (ErrorCounter >= MaxConnectError)
                            {
                                OnlineStop();
                                MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                        }
                        if ((StatusMask == 0) && (BufferSize > 0))
                        {
                            byte[] TransBuffer = new byte[BufferSize];
                            ErrorCounter = 0;
                            while ((StatusMask = CommMonitor.Read_Monitor_Buffer(BufferSize, out TransBuffer)) != 0)
                            {
                                ErrorCounter++;
                                if (ErrorCounter >= MaxConnectError)
                                {
                                    OnlineStop();
                                    MessageBox.Show(MainData.rmLang.GetString("Connect Error"), MainData.rmLang.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }
                            }
                            if (StatusMask == 0)
                            {
                                TransferDevMonitorBufferData(TransBuffer, BufferSize);
                            }
                        }
                    }
                    if ((DeviceMonitorForm.Control != null) &&
                        (!DeviceMonitorForm.Control.IsDisposed))
                    {
                        DeviceMonitorForm.Control.DeviceDataUpdate();
                    }
                    break;
            }
        }
        //Start Bit Device Monitor
        public bool DeviceMonitorStart()
        {
            if ((CommMonitor.isComm_Connect() == true) && (MainData.OnlineModeFg == true))
            {
                CommunicationType |= DeviceMonitorAction;
                DeviceTransferFlow = DevMonitorSend;
                tmrMonitor.Interval = TimerInterval;
                tmrMonitor.Enabled = true;
                return true;
            }
            else
            {
                return false;
            }
        }
        //Close Bit Device Monitor
        public void DeviceMonitorStop()
        {
            CommunicationType &= ~DeviceMonitorAction;
            DeviceTransferFlow = TransNoAction;

            lock (syncData)  
            {
                if (DeviceStateList != null)
                    DeviceStateList.Clear();
            }
            if (CommMonitor.isComm_Connect() == true)
            {
                // While ladder monitoring is still active, LadderMonitorUpdate re-registers a list
                // holding only ladder names, because the device list was just cleared. Otherwise
                // controller-side monitoring is ended.
                if ((CommunicationType & LadMonitorAction) != LadMonitorAction)
                {
                    CommMonitor.Monitor_End();
                }
                else
                {
                    LadderMonitorUpdate();
                }
            }
        }
        //更新Monitor範圍並讀取
        public void DeviceMonitorUpdate()
        {
            if ((CommMonitor.isComm_Connect() == true) &&
               (MainData.OnlineModeFg == true))
            {
                DeviceTransferFlow = DevMonitorSend;
            }
        }
        #endregion
    }
}
