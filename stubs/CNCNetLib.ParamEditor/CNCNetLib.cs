// Stand-in for the controller maker's network library (CNCNetLib) as 002_ParamEditor calls it.
// Only the namespaces and members that 002 uses; the simulated controller comes with issue 5.
using System;

namespace CNCNetLib
{
    public class CNCNetClass
    {
        public string[] GetCurrentIPAddress()
        {
            return new string[0];
        }

        public int GetNetConfig(string strLocalIP, ref string strIP, ref string strMask, ref string strBcastAddr, ref bool bDHCP)
        {
            return -1;
        }

        public string[] BroadcastGetCNC(string strLocalIP, string strBcastAddr)
        {
            return new string[0];
        }
    }

    public class CNCInfoClass : IDisposable
    {
        public int SetConnectInfo(string strLocalIP, string strCNCIP, int iTimeout)
        {
            return -1;
        }

        public int Connect()
        {
            return -1;
        }

        public int READ_status(ushort sPathID, ref string strCNCType, ref string strSeries, ref string strVersion,
            ref int iCNCAxes, ref int iALMNumber, ref int iEditMode, ref int iEmergencyStatus,
            ref bool bChannelBusy, ref bool bReady, ref byte byPathNum)
        {
            return -1;
        }

        public int READ_Channel_information(ref uint ulMaskData, ref ushort[] unControlPathArray, ref ushort[] unPathMapCnt,
            ref ushort[] unPathOfPortCnt, ref string[,] strPathMapName, ref ushort[] unAxisOfPathCnt)
        {
            return -1;
        }

        public int Check_current_permission(ushort unOpMode)
        {
            return -1;
        }

        public int UnLockPermission(ushort unOpMode, string strPassword)
        {
            return -1;
        }

        public int UPLOAD_cnc_full_param(string strFileName, ushort unAxisId, bool bAllAxis)
        {
            return -1;
        }

        public int DOWNLOAD_cnc_full_param(string strFileName)
        {
            return -1;
        }

        public int DOWNLOAD_cnc_full_param_with_servo(string strFileName)
        {
            return -1;
        }

        public void Disconnect()
        {
        }

        public void Dispose()
        {
        }
    }
}

// The library's other namespaces; 002 imports them but uses none of their members.
namespace Settings { internal static class NamespaceMarker { } }
namespace ScreenLibrary { internal static class NamespaceMarker { } }
namespace ClassLBSelfIOChecker { internal static class NamespaceMarker { } }
namespace CNCNetCmd { internal static class NamespaceMarker { } }
namespace CNCConstValue { internal static class NamespaceMarker { } }
namespace CNCNetLibrary { internal static class NamespaceMarker { } }
