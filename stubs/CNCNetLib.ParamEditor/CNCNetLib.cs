// Stand-in for the controller maker's network library (CNCNetLib) as 002_ParamEditor calls it:
// a simulated controller on this machine. It answers at 127.0.0.1 and sends nothing on the
// network. Its state lives in a folder of its own, PARAMEDITOR_CNC_DIR (default: CNCNetLib.ParamEditor
// in the temp folder): Controller.ini (name, axes, edit mode, password; written with defaults on
// first use), the parameter file last uploaded (param.ncp) and the compensation data
// (comp_256.ncp, comp_257.ncp).
using System;
using System.Collections.Generic;
using System.IO;

namespace CNCNetLib
{
    /// <summary>
    /// The local adapters and the search for controllers.
    /// </summary>
    public class CNCNetClass
    {
        public string[] GetCurrentIPAddress()
        {
            return new string[] { Controller.Address };
        }

        /// <summary>
        /// The adapter of this machine is the loopback network 127.0.0.0/8.
        /// </summary>
        public int GetNetConfig(string strLocalIP, ref string strIP, ref string strMask, ref string strBcastAddr, ref bool bDHCP)
        {
            if (strLocalIP != Controller.Address)
                return -1;
            strIP = strLocalIP;
            strMask = "255.0.0.0";
            strBcastAddr = "127.255.255.255";
            bDHCP = false;
            return 0;
        }

        /// <summary>
        /// Entries are "name\address"; the simulated controller is the only one there is.
        /// </summary>
        public string[] BroadcastGetCNC(string strLocalIP, string strBcastAddr)
        {
            if (strLocalIP != Controller.Address)
                return new string[0];
            return new string[] { new Controller().Name + "\\" + Controller.Address };
        }
    }

    /// <summary>
    /// One connection to the controller. Transfers need the connection; uploads need the
    /// permission that UnLockPermission grants for this connection.
    /// </summary>
    public class CNCInfoClass : IDisposable
    {
        private string m_strCNCIP = "";
        private Controller m_controller = null;
        private bool m_bUnlocked = false;

        public int SetConnectInfo(string strLocalIP, string strCNCIP, int iTimeout)
        {
            m_strCNCIP = strCNCIP;
            return 0;
        }

        /// <summary>
        /// -1: no controller answers at that address.
        /// </summary>
        public int Connect()
        {
            if (m_strCNCIP != Controller.Address)
                return -1;
            m_controller = new Controller();
            m_bUnlocked = false;
            return 0;
        }

        public int READ_status(ushort sPathID, ref string strCNCType, ref string strSeries, ref string strVersion,
            ref int iCNCAxes, ref int iALMNumber, ref int iEditMode, ref int iEmergencyStatus,
            ref bool bChannelBusy, ref bool bReady, ref byte byPathNum)
        {
            if (m_controller == null)
                return -1;
            strCNCType = m_controller.Name;
            strSeries = "";
            strVersion = "";
            iCNCAxes = m_controller.Axes.Count;
            iALMNumber = 0;
            iEditMode = m_controller.EditMode;
            iEmergencyStatus = 0;
            bChannelBusy = false;
            bReady = true;
            byPathNum = 1;
            return 0;
        }

        /// <summary>
        /// One path; strPathMapName[0, i] is the name of the axis in slot i (X, Y, Z, A, B, C,
        /// U, V, W) or "" where the controller has none.
        /// </summary>
        public int READ_Channel_information(ref uint ulMaskData, ref ushort[] unControlPathArray, ref ushort[] unPathMapCnt,
            ref ushort[] unPathOfPortCnt, ref string[,] strPathMapName, ref ushort[] unAxisOfPathCnt)
        {
            if (m_controller == null)
                return -1;
            ulMaskData = 0;
            strPathMapName = new string[1, 9];
            for (int i = 0; i < 9; i++)
            {
                strPathMapName[0, i] = "";
                if (m_controller.Axes.Contains(Controller.AxisNames[i]))
                {
                    strPathMapName[0, i] = Controller.AxisNames[i];
                    ulMaskData |= 1u << i;
                }
            }
            ushort nAxes = (ushort)m_controller.Axes.Count;
            unControlPathArray = new ushort[] { 1 };
            unPathMapCnt = new ushort[] { nAxes };
            unPathOfPortCnt = new ushort[] { nAxes };
            unAxisOfPathCnt = new ushort[] { nAxes };
            return 0;
        }

        public int Check_current_permission(ushort unOpMode)
        {
            return m_bUnlocked ? 0 : 1;
        }

        /// <summary>
        /// 1: the password is not the controller's.
        /// </summary>
        public int UnLockPermission(ushort unOpMode, string strPassword)
        {
            if (m_controller == null)
                return -1;
            m_bUnlocked = strPassword == m_controller.Password;
            return m_bUnlocked ? 0 : 1;
        }

        /// <summary>
        /// unAxisId 255 is the whole parameter file, 256 and 257 compensation data. 2: locked,
        /// 3: the file's header checksum is wrong, 4: unknown kind of data.
        /// </summary>
        public int UPLOAD_cnc_full_param(string strFileName, ushort unAxisId, bool bAllAxis)
        {
            if (m_controller == null)
                return -1;
            if (!m_bUnlocked)
                return 2;
            byte[] buf = File.ReadAllBytes(strFileName);
            if (buf.Length < 128 || Crc16(buf, 128) != BitConverter.ToUInt16(buf, 126))
                return 3;
            string strTarget;
            if (unAxisId == 255)
                strTarget = "param.ncp";
            else if (unAxisId == 256 || unAxisId == 257)
                strTarget = "comp_" + unAxisId + ".ncp";
            else
                return 4;
            File.WriteAllBytes(Path.Combine(Controller.Folder, strTarget), buf);
            return 0;
        }

        /// <summary>
        /// 5: the controller holds no parameter file yet.
        /// </summary>
        public int DOWNLOAD_cnc_full_param(string strFileName)
        {
            if (m_controller == null)
                return -1;
            string strSource = Path.Combine(Controller.Folder, "param.ncp");
            if (!File.Exists(strSource))
                return 5;
            File.Copy(strSource, strFileName, true);
            return 0;
        }

        /// <summary>
        /// The stored file already holds the servo sections it was uploaded with.
        /// </summary>
        public int DOWNLOAD_cnc_full_param_with_servo(string strFileName)
        {
            return DOWNLOAD_cnc_full_param(strFileName);
        }

        public void Disconnect()
        {
            m_controller = null;
            m_bUnlocked = false;
        }

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// CRC-16 (polynomial 0x8005, initial value 0) of the first n bytes, its own last two bytes
        /// counted as 0.
        /// </summary>
        private static ushort Crc16(byte[] buf, int n)
        {
            ushort crc = 0;
            for (int i = 0; i < n; i++)
            {
                crc ^= (ushort)((i < n - 2 ? buf[i] : 0) << 8);
                for (int b = 0; b < 8; b++)
                    crc = (ushort)((crc & 0x8000) != 0 ? (crc << 1) ^ 0x8005 : crc << 1);
            }
            return crc;
        }
    }

    /// <summary>
    /// The controller's settings, read from Controller.ini in its folder at every connection.
    /// </summary>
    internal class Controller
    {
        public const string Address = "127.0.0.1";
        public static readonly string[] AxisNames = { "X", "Y", "Z", "A", "B", "C", "U", "V", "W" };

        public string Name = "CNC";
        public List<string> Axes = new List<string> { "X", "Y", "Z" };
        public int EditMode = 1;
        public string Password = "0000";

        public static string Folder
        {
            get
            {
                string strFolder = Environment.GetEnvironmentVariable("PARAMEDITOR_CNC_DIR");
                if (string.IsNullOrEmpty(strFolder))
                    strFolder = Path.Combine(Path.GetTempPath(), "CNCNetLib.ParamEditor");
                Directory.CreateDirectory(strFolder);
                return strFolder;
            }
        }

        public Controller()
        {
            string strFile = Path.Combine(Folder, "Controller.ini");
            if (!File.Exists(strFile))
            {
                File.WriteAllLines(strFile, new string[] {
                    "; The simulated controller of stubs/CNCNetLib.ParamEditor.",
                    "; EditMode 0 (read off) and 2 (writing a program) allow no transfer.",
                    "Name=" + Name, "Axes=" + string.Join(",", Axes), "EditMode=" + EditMode, "Password=" + Password });
            }
            foreach (string strLine in File.ReadAllLines(strFile))
            {
                int nPos = strLine.IndexOf('=');
                if (strLine.StartsWith(";") || nPos < 0)
                    continue;
                string strValue = strLine.Substring(nPos + 1).Trim();
                switch (strLine.Substring(0, nPos).Trim())
                {
                    case "Name":
                        Name = strValue;
                        break;
                    case "Axes":
                        Axes = new List<string>(strValue.Replace(" ", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                        break;
                    case "EditMode":
                        EditMode = Convert.ToInt32(strValue);
                        break;
                    case "Password":
                        Password = strValue;
                        break;
                }
            }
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
