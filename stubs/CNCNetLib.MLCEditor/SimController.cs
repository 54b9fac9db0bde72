// Stand-in for the maker's controller library CNCNetLib (as 003_MLCEditor calls it): the one
// simulated controller that every CNCNetClass, CNCInfoClass and Communication object of a process
// talks to. It answers at 127.0.0.1 only and sends nothing on the network; it runs no ladder
// program. Its state lives in a folder of its own (environment variable MLC_SIM_DIR, default
// <temp>/CNCNetLib.MLCEditor): the device memory (Dev<type code>.mem), the stored program
// (Program/<name>.gmc, .LAD, .LCM) and the settings file Controller.ini (granted permissions and
// the password that unlocks more). It serves one program-transfer connection at a time.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace CNCNetLib
{
    internal static class SimController
    {
        //返回值
        public const int OK = 0;
        public const int ErrConnect = -1;       //不可到达 / 未连接
        public const int ErrFile = -2;          //文件读写失败
        public const int ErrPermission = -3;    //权限不足
        public const int ErrNoProgram = -4;     //控制器没有程序
        public const int ErrParam = -5;         //参数错误 (设备类型, 范围, 地址)
        public const int ErrBusy = -6;          //已有另一个传送连接

        public const string Address = "127.0.0.1";
        public const string Name = "SIMCNC";
        /// <summary>
        /// Permission bit of Check_current_permission (the editor's "CNC write permission") that
        /// reading the program from the controller needs; Permission values share this bit space.
        /// </summary>
        public const int WritePermission = 16;
        public const int RunStopMBit = 2978;

        /// <summary>
        /// Devices per type code (X Y M A Tbit Treg Cbit Creg D - V Z) and bytes per device: bit
        /// devices one byte (0/1), word devices two bytes. Code 9 is not a device.
        /// </summary>
        private static readonly int[] DevCount = { 1024, 1024, 4096, 1024, 512, 512, 512, 512, 10000, 0, 256, 256 };
        private static readonly int[] DevBytes = { 1, 1, 1, 1, 1, 2, 1, 2, 2, 0, 2, 2 };
        private static readonly string[] ProgramExt = { ".gmc", ".LAD", ".LCM" };
        private const string SettingsFile = "Controller.ini";
        private const string DefaultSettings =
            "; Simulated controller of the CNCNetLib stand-in for 003_MLCEditor (stubs/CNCNetLib.MLCEditor).\r\n" +
            "; Permission: rights granted to a new connection, added up: 1 = I/O monitor, 16 = read the program (download).\r\n" +
            "; Password: unlocks further rights for one connection (CNCInfoClass.UnLockPermission).\r\n" +
            "Permission=1\r\nPassword=0000\r\n";

        private static readonly object m_Sync = new object();
        private static string m_strLoadedFolder = null;
        private static byte[][] m_DevMem;
        private static object m_TransferOwner = null;

        public static string Folder
        {
            get
            {
                string strDir = Environment.GetEnvironmentVariable("MLC_SIM_DIR");
                return String.IsNullOrEmpty(strDir) ? Path.Combine(Path.GetTempPath(), "CNCNetLib.MLCEditor") : strDir;
            }
        }

        //本机地址 (控制器只在回环地址上)
        public static bool IsLocalAddress(string strIP)
        {
            IPAddress ip;
            return strIP != null && IPAddress.TryParse(strIP, out ip) && ip.Equals(IPAddress.Parse(Address));
        }

        /// <summary>
        /// Connects from a local address to the controller; any other controller address is
        /// unreachable. A new connection gets the permissions of the settings file.
        /// </summary>
        public static int Connect(string strLocalIP, string strCNCIP, out int iPermission)
        {
            iPermission = 0;
            if (!IsLocalAddress(strLocalIP) || !IsLocalAddress(strCNCIP))
            {
                return ErrConnect;
            }
            string strPermission;
            int iErr = Setting("Permission", out strPermission);
            int.TryParse(strPermission, out iPermission);
            return iErr;
        }

        /// <summary>
        /// A value of the settings file ("" if it has none); the file is written with the
        /// defaults when missing.
        /// </summary>
        public static int Setting(string strKey, out string strValue)
        {
            strValue = "";
            lock (m_Sync)
            {
                try
                {
                    string strFile = Path.Combine(Folder, SettingsFile);
                    if (!File.Exists(strFile))
                    {
                        Directory.CreateDirectory(Folder);
                        File.WriteAllText(strFile, DefaultSettings);
                    }
                    foreach (string strLine in File.ReadAllLines(strFile))
                    {
                        string[] strPair = strLine.Split('=');
                        if (strPair.Length == 2 && strPair[0].Trim() == strKey)
                        {
                            strValue = strPair[1].Trim();
                        }
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    return ErrFile;
                }
            }
            return OK;
        }

        /// <summary>
        /// Takes the program-transfer channel for a connection; ErrBusy while another connection
        /// holds it.
        /// </summary>
        public static int OpenTransfer(object Owner)
        {
            lock (m_Sync)
            {
                if (m_TransferOwner != null && m_TransferOwner != Owner)
                {
                    return ErrBusy;
                }
                m_TransferOwner = Owner;
            }
            return OK;
        }

        public static void CloseTransfer(object Owner)
        {
            lock (m_Sync)
            {
                if (m_TransferOwner == Owner)
                {
                    m_TransferOwner = null;
                }
            }
        }

        //设备数据大小 (字节), <0 = 错误
        public static int DeviceSize(uint uiType, uint uiStart, uint uiNum)
        {
            if (uiType >= DevCount.Length || (ulong)uiStart + uiNum > (ulong)DevCount[uiType])
            {
                return ErrParam;
            }
            return (int)uiNum * DevBytes[uiType];
        }

        public static int ReadDevice(uint uiType, uint uiStart, uint uiNum, out byte[] Data)
        {
            Data = new byte[0];
            int iSize = DeviceSize(uiType, uiStart, uiNum);
            if (iSize < 0)
            {
                return iSize;
            }
            lock (m_Sync)
            {
                Data = new byte[iSize];
                Array.Copy(Memory(uiType), uiStart * DevBytes[uiType], Data, 0, iSize);
            }
            return OK;
        }

        /// <summary>
        /// Writes the devices and keeps the device type's memory file; a bit device stores 1 for
        /// any nonzero byte.
        /// </summary>
        public static int WriteDevice(uint uiType, uint uiStart, uint uiNum, byte[] Data)
        {
            int iSize = DeviceSize(uiType, uiStart, uiNum);
            if (iSize < 0 || Data == null || Data.Length < iSize)
            {
                return ErrParam;
            }
            lock (m_Sync)
            {
                byte[] Mem = Memory(uiType);
                for (int i = 0; i < iSize; i++)
                {
                    Mem[uiStart * DevBytes[uiType] + i] = (DevBytes[uiType] == 1 && Data[i] != 0) ? (byte)1 : Data[i];
                }
                try
                {
                    Directory.CreateDirectory(m_strLoadedFolder);
                    File.WriteAllBytes(MemoryFile(m_strLoadedFolder, uiType), Mem);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    return ErrFile;
                }
            }
            return OK;
        }

        /// <summary>
        /// One 16-byte monitor record: the name (8 bytes, NUL-padded, Encoding.Default as the
        /// editor decodes it), the mode at +8 (1 = has a bit state, 2 = has a value, 3 = both, 0 =
        /// no such device), the bit state at +10 and the value at +12 (the device and the next
        /// one, for 32-bit values).
        /// </summary>
        public static void MonitorRecord(string strName, byte[] Buffer, int iIndex)
        {
            byte[] NameBytes = Encoding.Default.GetBytes(strName);
            Array.Copy(NameBytes, 0, Buffer, iIndex, Math.Min(8, NameBytes.Length));

            int iBitType, iRegType;
            uint uiNum;
            if (!ParseDevName(strName, out iBitType, out iRegType, out uiNum))
            {
                return;
            }
            ushort usMode = 0;
            byte[] Data;
            if (iBitType >= 0 && ReadDevice((uint)iBitType, uiNum, 1, out Data) == OK)
            {
                usMode |= 1;
                Buffer[iIndex + 10] = Data[0];
                if (iRegType < 0)
                {
                    Buffer[iIndex + 12] = Data[0];
                }
            }
            if (iRegType >= 0 && ReadDevice((uint)iRegType, uiNum, 1, out Data) == OK)
            {
                usMode |= 2;
                Array.Copy(Data, 0, Buffer, iIndex + 12, 2);
                if (ReadDevice((uint)iRegType, uiNum + 1, 1, out Data) == OK)
                {
                    Array.Copy(Data, 0, Buffer, iIndex + 14, 2);
                }
            }
            Array.Copy(BitConverter.GetBytes(usMode), 0, Buffer, iIndex + 8, 2);
        }

        //设备名称 -> 位类型, 数据类型 (-1 = 无), 编号; 例如 "T5" = 4, 5, 5
        private static bool ParseDevName(string strName, out int iBitType, out int iRegType, out uint uiNum)
        {
            int iLetter = strName.Length > 1 ? "XYMATCDVZ".IndexOf(strName[0]) : -1;
            iBitType = iLetter < 0 ? -1 : new int[] { 0, 1, 2, 3, 4, 6, -1, -1, -1 }[iLetter];
            iRegType = iLetter < 0 ? -1 : new int[] { -1, -1, -1, -1, 5, 7, 8, 10, 11 }[iLetter];
            uiNum = 0;
            for (int i = 1; i < strName.Length; i++)
            {
                if (strName[i] < '0' || strName[i] > '9')
                {
                    return false;
                }
            }
            return iLetter >= 0 && uint.TryParse(strName.Substring(1), out uiNum);
        }

        /// <summary>
        /// Replaces the stored program with the given files (gmc, LAD, LCM; an empty path leaves
        /// that part out). The program keeps the gmc file's name.
        /// </summary>
        public static int StoreProgram(params string[] strFiles)
        {
            for (int i = 0; i < strFiles.Length; i++)
            {
                if ((i == 0 || !String.IsNullOrEmpty(strFiles[i])) && !File.Exists(strFiles[i]))
                {
                    return ErrFile;
                }
            }
            lock (m_Sync)
            {
                try
                {
                    string strDir = Path.Combine(Folder, "Program");
                    Directory.CreateDirectory(strDir);
                    foreach (string strOld in Directory.GetFiles(strDir))
                    {
                        File.Delete(strOld);
                    }
                    string strName = Path.GetFileNameWithoutExtension(strFiles[0]);
                    for (int i = 0; i < strFiles.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(strFiles[i]))
                        {
                            File.Copy(strFiles[i], Path.Combine(strDir, strName + ProgramExt[i]));
                        }
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    return ErrFile;
                }
            }
            return OK;
        }

        /// <summary>
        /// Writes the stored program to the given paths (gmc, LAD, LCM; an empty path is skipped,
        /// as is a part the controller does not hold).
        /// </summary>
        public static int FetchProgram(params string[] strFiles)
        {
            if (strFiles.Length == 0 || String.IsNullOrEmpty(strFiles[0]))
            {
                return ErrParam;
            }
            lock (m_Sync)
            {
                try
                {
                    string strGmc = StoredProgram();
                    if (strGmc == null)
                    {
                        return ErrNoProgram;
                    }
                    for (int i = 0; i < strFiles.Length; i++)
                    {
                        string strStored = Path.ChangeExtension(strGmc, ProgramExt[i]);
                        if (!String.IsNullOrEmpty(strFiles[i]) && File.Exists(strStored))
                        {
                            File.Copy(strStored, strFiles[i], true);
                        }
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    return ErrFile;
                }
            }
            return OK;
        }

        //存储的程序 (gmc 路径), null = 没有
        public static string StoredProgram()
        {
            string strDir = Path.Combine(Folder, "Program");
            string[] strGmc = Directory.Exists(strDir) ? Directory.GetFiles(strDir, "*" + ProgramExt[0]) : new string[0];
            return strGmc.Length > 0 ? strGmc[0] : null;
        }

        /// <summary>
        /// The memory of one device type, loaded from the state folder; a change of folder
        /// (MLC_SIM_DIR) loads that folder's memory. Callers hold m_Sync.
        /// </summary>
        private static byte[] Memory(uint uiType)
        {
            string strFolder = Folder;
            if (strFolder != m_strLoadedFolder)
            {
                m_DevMem = new byte[DevCount.Length][];
                for (uint i = 0; i < DevCount.Length; i++)
                {
                    string strFile = MemoryFile(strFolder, i);
                    m_DevMem[i] = new byte[DevCount[i] * DevBytes[i]];
                    if (File.Exists(strFile) && new FileInfo(strFile).Length == m_DevMem[i].Length)
                    {
                        m_DevMem[i] = File.ReadAllBytes(strFile);
                    }
                }
                m_strLoadedFolder = strFolder;
            }
            return m_DevMem[uiType];
        }

        private static string MemoryFile(string strFolder, uint uiType)
        {
            return Path.Combine(strFolder, "Dev" + uiType.ToString("00") + ".mem");
        }
    }
}
