// Stand-in for the maker's controller library CNCNetLib (as 003_MLCEditor calls it): one
// connection to the simulated controller (SimController) for program transfer and the
// permission (16) that reading the program needs. Return codes: 0 ok, -1 unreachable or not
// connected, -2 file error, -3 permission refused or wrong password, -4 no program on the
// controller, -5 bad argument, -6 another transfer connection is open.
using System;
using System.Net;

namespace CNCNetLib
{
    public class CNCInfoClass : IDisposable
    {
        private string m_strLocalIP = null;
        private string m_strCNCIP = null;
        private bool m_bConnect = false;
        //连接时得到的权限
        private int m_iPermission = 0;

        public int SetConnectInfo(string strLocalIP, string strCNCIP, int iTimeout)
        {
            IPAddress ip;
            if (strLocalIP == null || strCNCIP == null ||
                !IPAddress.TryParse(strLocalIP, out ip) || !IPAddress.TryParse(strCNCIP, out ip))
            {
                return SimController.ErrParam;
            }
            m_strLocalIP = strLocalIP;
            m_strCNCIP = strCNCIP;
            return SimController.OK;
        }

        public int Connect()
        {
            int iErr = SimController.Connect(m_strLocalIP, m_strCNCIP, out m_iPermission);
            if (iErr == SimController.OK)
            {
                iErr = SimController.OpenTransfer(this);
            }
            m_bConnect = (iErr == SimController.OK);
            return iErr;
        }

        public void Disconnect()
        {
            SimController.CloseTransfer(this);
            m_bConnect = false;
            m_iPermission = 0;
        }

        /// <summary>
        /// Grants this connection the rights usMode when strPassword is the controller's
        /// password (Controller.ini).
        /// </summary>
        public int UnLockPermission(ushort usMode, string strPassword)
        {
            if (!m_bConnect)
            {
                return SimController.ErrConnect;
            }
            string strCNCPassword;
            int iErr = SimController.Setting("Password", out strCNCPassword);
            if (iErr != SimController.OK || strPassword != strCNCPassword)
            {
                return (iErr != SimController.OK) ? iErr : SimController.ErrPermission;
            }
            m_iPermission |= usMode;
            return SimController.OK;
        }

        public void Dispose()
        {
            Disconnect();
        }

        //PC -> CNC; 空路径 = 不传该文件
        public int UPLOAD_MLC(string strGmcFile, string strLadFile, string strLcmFile)
        {
            if (!m_bConnect)
            {
                return SimController.ErrConnect;
            }
            return SimController.StoreProgram(strGmcFile, strLadFile, strLcmFile);
        }

        //CNC -> PC
        public int DOWNLOAD_MLC(string strGmcFile, string strLadFile, string strLcmFile)
        {
            int iErr = Check_current_permission(SimController.WritePermission);
            if (iErr != SimController.OK)
            {
                return iErr;
            }
            return SimController.FetchProgram(strGmcFile, strLadFile, strLcmFile);
        }

        //0 = 连接拥有 usMode 的全部权限 (16 = 读取控制器的程序)
        public int Check_current_permission(ushort usMode)
        {
            if (!m_bConnect)
            {
                return SimController.ErrConnect;
            }
            return ((m_iPermission & usMode) == usMode) ? SimController.OK : SimController.ErrPermission;
        }
    }
}
