// Stand-in for the maker's controller library CNCNetLib (as 003_MLCEditor calls it): the online
// connection to the simulated controller (SimController) that the ladder monitor uses: device
// memory reads and writes (RUN/STOP is M2978), controller state and the monitor buffer of the
// devices named in Monitor_Start. Return codes: 0 ok, -1 not connected, -3 permission refused,
// -5 bad device type, range or size.
using System;
using System.Collections.Generic;

namespace CNCNetLib
{
    /// <summary>
    /// User rights of a connection; the values share the bit space of
    /// CNCInfoClass.Check_current_permission (16 = read the program).
    /// </summary>
    public enum Permission
    {
        IO_MONITOR = 1
    }

    public class Communication
    {
        private bool m_bConnect = false;
        private int m_iPermission = 0;
        //监视中的设备名称
        private List<string> m_liMonitorNames = new List<string>();

        public bool isComm_Connect()
        {
            return m_bConnect;
        }

        public int Comm_Connect(string strLocalIP, string strCNCIP, int iTimeout)
        {
            int iErr = SimController.Connect(strLocalIP, strCNCIP, out m_iPermission);
            m_bConnect = (iErr == SimController.OK);
            return iErr;
        }

        public void Comm_Disconnect()
        {
            m_bConnect = false;
            m_iPermission = 0;
            m_liMonitorNames.Clear();
        }

        public bool CheckUserPermission(Permission ePermission)
        {
            return m_bConnect && (m_iPermission & (int)ePermission) == (int)ePermission;
        }

        /// <summary>
        /// Controller state: bDevFg = RUN (M2978 on); bM02 = program end reached, never, as the
        /// simulated controller runs no program; strMLCCode = name of the stored program ("" if
        /// none).
        /// </summary>
        public int Read_MLCInfo(out bool bDevFg, out bool bM02, out string strMLCCode)
        {
            bDevFg = bM02 = false;
            strMLCCode = "";
            byte[] Data;
            int iErr = Access();
            if (iErr == SimController.OK)
            {
                iErr = SimController.ReadDevice(2, SimController.RunStopMBit, 1, out Data);
                bDevFg = (iErr == SimController.OK) && Data[0] != 0;
                string strGmc = SimController.StoredProgram();
                strMLCCode = (strGmc == null) ? "" : System.IO.Path.GetFileNameWithoutExtension(strGmc);
            }
            return iErr;
        }

        //设备数据大小 (字节), <0 = 错误
        public int Get_MLCDevice_Size(uint uiType, uint uiStart, uint uiNum)
        {
            return SimController.DeviceSize(uiType, uiStart, uiNum);
        }

        public int Read_MLCDeviceData(uint uiType, uint uiStart, uint uiNum, out byte[] Data)
        {
            Data = new byte[0];
            int iErr = Access();
            return (iErr != SimController.OK) ? iErr : SimController.ReadDevice(uiType, uiStart, uiNum, out Data);
        }

        public int Write_MLCDeviceStatus(uint uiType, uint uiStart, uint uiNum, byte[] Data)
        {
            int iErr = Access();
            return (iErr != SimController.OK) ? iErr : SimController.WriteDevice(uiType, uiStart, uiNum, Data);
        }

        //监视设备: 名称以 NUL 分隔
        public int Monitor_Start(string strDevNames)
        {
            int iErr = Access();
            if (iErr == SimController.OK)
            {
                m_liMonitorNames.Clear();
                m_liMonitorNames.AddRange((strDevNames ?? "").Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries));
            }
            return iErr;
        }

        public int Monitor_End()
        {
            int iErr = Access();
            m_liMonitorNames.Clear();
            return iErr;
        }

        public int Read_Monitor_BufferSize(out int iSize)
        {
            int iErr = Access();
            iSize = (iErr == SimController.OK) ? 16 * m_liMonitorNames.Count : 0;
            return iErr;
        }

        /// <summary>
        /// The monitor buffer read now from the device memory: one 16-byte record per name given
        /// to Monitor_Start (SimController.MonitorRecord), cut or padded to iSize bytes.
        /// </summary>
        public int Read_Monitor_Buffer(int iSize, out byte[] Buffer)
        {
            Buffer = new byte[0];
            int iErr = Access();
            if (iErr != SimController.OK || iSize < 0)
            {
                return (iErr != SimController.OK) ? iErr : SimController.ErrParam;
            }
            byte[] Records = new byte[16 * m_liMonitorNames.Count];
            for (int i = 0; i < m_liMonitorNames.Count; i++)
            {
                SimController.MonitorRecord(m_liMonitorNames[i], Records, 16 * i);
            }
            Buffer = new byte[iSize];
            Array.Copy(Records, Buffer, Math.Min(iSize, Records.Length));
            return iErr;
        }

        //连线且有I/O监视权限
        private int Access()
        {
            if (!m_bConnect)
            {
                return SimController.ErrConnect;
            }
            return CheckUserPermission(Permission.IO_MONITOR) ? SimController.OK : SimController.ErrPermission;
        }
    }
}
