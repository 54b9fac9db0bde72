using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TelroRo
{
    /// <summary>
    /// The controller protocol, used on both sides: by this PC (the Cmd* client and the N: file
    /// server in ShareFileThread) and by the controller stand-in (stubs/CncSim).
    ///
    /// A packet is a 14-byte header, then the command bytes, then the data bytes. Every header
    /// field is little-endian:
    ///   offset  0  u16  cmdLen       length of the command text
    ///   offset  2  u32  totalSize    size of the whole transfer (file length, entry count)
    ///   offset  6  u32  packetIndex  number of this chunk in a transfer, from 0
    ///   offset 10  u16  dataLen      length of the data
    ///   offset 12  u8   flag1, offset 13 u8 flag2: reserved, sent as 0
    /// Commands, replies and text data are strings in GlobalVar.StringEncoding. A reply is ACK,
    /// ERR or the command echoed with its data. Files travel in chunks of CHUNK_SIZE bytes, each
    /// answered ACK; the side that gives up sends ERR in place of the next chunk or ACK.
    ///
    /// Commands the controller answers on port 6000 (drives B:\ = CF: and D:\ = USB:):
    ///   NOOP              ACK, data "1" while it runs a program, else "0"
    ///   GetEncoding       ACK, data = the name of its text encoding
    ///   CheckPerm         ACK while file transfers are allowed, else ERR
    ///   LIST pattern      ACK with totalSize = n, then n LIST packets "name,size,attr,date,time"
    ///                     (attr 16 folder, 32 file; FAT date and time); ERR for a missing folder
    ///   STOR path         ACK, then the PC sends STOR chunks (totalSize = file length)
    ///   RETR path         ACK with totalSize = file length, the PC answers ACK with totalSize 0,
    ///                     then the controller sends RETR chunks
    ///   MKD, RMD, DELE path; RENAME old,new; UpdateList N:\     ACK or ERR
    ///   DISKAVAI drive    ACK, data = free space: KiB on D, 512-byte blocks on B
    /// </summary>
    public static class CNCProtocol
    {
        public const int HEADER_SIZE = 14;
        public const int PACKET_SIZE = 4000;
        public const int CHUNK_SIZE = 3000;

        /// <summary>
        /// One packet as read by Receive.
        /// </summary>
        public class Packet
        {
            public string m_strCmd;
            public byte[] m_data;
            public uint m_uTotal;
            public uint m_uIndex;

            public string GetText(Encoding encoding)
            {
                return encoding.GetString(m_data);
            }
        }

        public static int MakePacket(byte[] pkt, byte[] cmd, ushort cmdLen, byte[] data, uint total, uint index, ushort dataLen)
        {
            PutNumber(pkt, 0, cmdLen, 2);
            PutNumber(pkt, 2, total, 4);
            PutNumber(pkt, 6, index, 4);
            PutNumber(pkt, 10, dataLen, 2);
            pkt[12] = 0;
            pkt[13] = 0;
            Array.Copy(cmd, 0, pkt, HEADER_SIZE, cmdLen);
            Array.Copy(data, 0, pkt, HEADER_SIZE + cmdLen, dataLen);
            return HEADER_SIZE + cmdLen + dataLen;
        }

        public static void ParsePacket(byte[] pkt, byte[] cmd, ref ushort cmdLen, byte[] data, ref uint total, ref uint index, ref ushort dataLen, out byte flag1, out byte flag2)
        {
            cmdLen = (ushort)GetNumber(pkt, 0, 2);
            total = GetNumber(pkt, 2, 4);
            index = GetNumber(pkt, 6, 4);
            dataLen = (ushort)GetNumber(pkt, 10, 2);
            flag1 = pkt[12];
            flag2 = pkt[13];
            Array.Copy(pkt, HEADER_SIZE, cmd, 0, cmdLen);
            Array.Copy(pkt, HEADER_SIZE + cmdLen, data, 0, dataLen);
        }

        /// <summary>
        /// Reads exactly one packet into pkt and returns its length: 0 when the peer has closed,
        /// -1 when the header announces more than pkt holds.
        /// </summary>
        public static int ReceivePacket(Socket socket, byte[] pkt)
        {
            if (!ReceiveAll(socket, pkt, 0, HEADER_SIZE))
            {
                return 0;
            }
            int nLength = HEADER_SIZE + (int)GetNumber(pkt, 0, 2) + (int)GetNumber(pkt, 10, 2);
            if (nLength > pkt.Length)
            {
                return -1;
            }
            return ReceiveAll(socket, pkt, HEADER_SIZE, nLength - HEADER_SIZE) ? nLength : 0;
        }

        private static bool ReceiveAll(Socket socket, byte[] buffer, int nOffset, int nCount)
        {
            while (nCount > 0)
            {
                int nRead = socket.Receive(buffer, nOffset, nCount, SocketFlags.None);
                if (nRead <= 0)
                {
                    return false;
                }
                nOffset += nRead;
                nCount -= nRead;
            }
            return true;
        }

        private static void PutNumber(byte[] pkt, int nOffset, uint uValue, int nBytes)
        {
            for (int i = 0; i < nBytes; i++)
            {
                pkt[nOffset + i] = (byte)(uValue >> (8 * i));
            }
        }

        private static uint GetNumber(byte[] pkt, int nOffset, int nBytes)
        {
            uint uValue = 0;
            for (int i = nBytes - 1; i >= 0; i--)
            {
                uValue = (uValue << 8) | pkt[nOffset + i];
            }
            return uValue;
        }

        public static void Send(Socket socket, Encoding encoding, string strCmd, byte[] data, int nDataLen, uint total, uint index)
        {
            byte[] pkt = new byte[HEADER_SIZE + encoding.GetByteCount(strCmd) + nDataLen];
            byte[] cmd = encoding.GetBytes(strCmd);
            socket.Send(pkt, MakePacket(pkt, cmd, (ushort)cmd.Length, data, total, index, (ushort)nDataLen), SocketFlags.None);
        }

        /// <summary>
        /// Sends a command or reply with text data; totalSize is the data length.
        /// </summary>
        public static void Send(Socket socket, Encoding encoding, string strCmd, string strText)
        {
            byte[] data = encoding.GetBytes(strText);
            Send(socket, encoding, strCmd, data, data.Length, (uint)data.Length, 0);
        }

        /// <summary>
        /// Reads one packet; null when the peer has closed or sent a packet too long.
        /// </summary>
        public static Packet Receive(Socket socket, Encoding encoding)
        {
            byte[] pkt = new byte[PACKET_SIZE];
            if (ReceivePacket(socket, pkt) <= 0)
            {
                return null;
            }
            byte[] cmd = new byte[PACKET_SIZE];
            byte flag1, flag2;
            ushort cmdLen = 0, dataLen = 0;
            Packet packet = new Packet();
            packet.m_data = new byte[PACKET_SIZE];
            ParsePacket(pkt, cmd, ref cmdLen, packet.m_data, ref packet.m_uTotal, ref packet.m_uIndex, ref dataLen, out flag1, out flag2);
            packet.m_strCmd = encoding.GetString(cmd, 0, cmdLen);
            Array.Resize(ref packet.m_data, dataLen);
            return packet;
        }

        public static Packet Ask(Socket socket, Encoding encoding, string strCmd, string strText)
        {
            Send(socket, encoding, strCmd, strText);
            return Receive(socket, encoding);
        }

        public static bool IsReply(Packet packet, string strCmd)
        {
            return packet != null && packet.m_strCmd == strCmd;
        }

        /// <summary>
        /// Sends lLength bytes of src as chunks named strCmd (totalSize = lLength, packetIndex =
        /// chunk number), waiting for ACK after each; an empty file is one empty chunk. When
        /// bCancel turns true, ERR goes in place of the next chunk.
        /// </summary>
        public static bool SendFile(Socket socket, Encoding encoding, string strCmd, Stream src, long lLength, Func<bool> bCancel)
        {
            byte[] chunk = new byte[CHUNK_SIZE];
            long lSent = 0;
            uint uIndex = 0;
            do
            {
                if (bCancel != null && bCancel())
                {
                    Send(socket, encoding, "ERR", "");
                    Receive(socket, encoding);
                    return false;
                }
                int nRead = src.Read(chunk, 0, (int)Math.Min(CHUNK_SIZE, lLength - lSent));
                if (nRead <= 0 && lLength > 0)
                {
                    return false;
                }
                Send(socket, encoding, strCmd, chunk, nRead, (uint)lLength, uIndex++);
                lSent += nRead;
                if (!IsReply(Receive(socket, encoding), "ACK"))
                {
                    return false;
                }
            } while (lSent < lLength);
            return true;
        }

        /// <summary>
        /// The other end of SendFile: writes chunks named strCmd to dst until lLength bytes (when
        /// lLength is -1, the chunks' totalSize) are in, answering ACK to each, or ERR when
        /// bCancel turns true or a packet is not a chunk.
        /// </summary>
        public static bool ReceiveFile(Socket socket, Encoding encoding, string strCmd, Stream dst, long lLength, Func<bool> bCancel)
        {
            long lReceived = 0;
            do
            {
                Packet packet = Receive(socket, encoding);
                if (packet == null)
                {
                    return false;
                }
                if (packet.m_strCmd != strCmd || (bCancel != null && bCancel()))
                {
                    Send(socket, encoding, "ERR", "");
                    return false;
                }
                if (lLength < 0)
                {
                    lLength = packet.m_uTotal;
                }
                dst.Write(packet.m_data, 0, packet.m_data.Length);
                lReceived += packet.m_data.Length;
                Send(socket, encoding, "ACK", "");
            } while (lReceived < lLength);
            return true;
        }

        /// <summary>
        /// Asks the peer to take a file (strCmd strArg, ACK), then sends it with SendFile.
        /// </summary>
        public static bool PutFile(Socket socket, Encoding encoding, string strCmd, string strArg, Stream src, long lLength, Func<bool> bCancel)
        {
            return IsReply(Ask(socket, encoding, strCmd, strArg), "ACK") && SendFile(socket, encoding, strCmd, src, lLength, bCancel);
        }

        /// <summary>
        /// Asks the peer for a file (strCmd strArg, answered ACK with totalSize = its length),
        /// answers ACK with totalSize 0, then opens the target and receives it with ReceiveFile.
        /// </summary>
        public static bool GetFile(Socket socket, Encoding encoding, string strCmd, string strArg, Func<Stream> openTarget, Func<bool> bCancel)
        {
            Packet reply = Ask(socket, encoding, strCmd, strArg);
            if (!IsReply(reply, "ACK"))
            {
                return false;
            }
            Send(socket, encoding, "ACK", new byte[0], 0, 0, 0);
            using (Stream dst = openTarget())
            {
                return ReceiveFile(socket, encoding, strCmd, dst, reply.m_uTotal, bCancel);
            }
        }

        /// <summary>
        /// A list entry "name,size,attr,date,time": attr 16 for a folder (size 0) and 32 for a
        /// file; date and time packed as on FAT (years since 1980, month, day / hour, minute,
        /// seconds/2).
        /// </summary>
        public static string MakeListEntry(FileSystemInfo info)
        {
            DateTime t = info.LastWriteTime;
            int nDate = ((t.Year - 1980) << 9) | (t.Month << 5) | t.Day;
            int nTime = (t.Hour << 11) | (t.Minute << 5) | (t.Second / 2);
            bool bDir = (info.Attributes & FileAttributes.Directory) == FileAttributes.Directory;
            return info.Name + "," + (bDir ? "0,16," : ((FileInfo)info).Length + ",32,") + nDate + "," + nTime;
        }

        /// <summary>
        /// Matches a name against a pattern with * and ?, ignoring case; "*.*" matches every
        /// name, with or without a dot.
        /// </summary>
        public static bool MatchName(string strName, string strPattern)
        {
            if (strPattern == "*.*")
            {
                return true;
            }
            string strRegex = "^" + Regex.Escape(strPattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return Regex.IsMatch(strName, strRegex, RegexOptions.IgnoreCase);
        }
    }

    public partial class FormMain : Form
    {
        // The controller's port and how long (ms) to wait for it to connect and to answer.
        private const int CNC_PORT = 6000;
        private const int CNC_CONNECT_TIMEOUT = 3000;
        private const int CNC_REPLY_TIMEOUT = 10000;

        // Connection to the controller used by the Cmd* methods, opened by ConnectTo.
        private TcpClient m_TcpClient = null;

        // The "\ip" entry in comboBoxDNCHosts of each connection that announced a DNC feed.
        private readonly Dictionary<Socket, string> m_dictDNCHost = new Dictionary<Socket, string>();

        #region Packets
        private int MakePacket(byte[] pkt, byte[] cmd, ushort cmdLen, byte[] data, uint total, uint index, ushort dataLen)
        {
            return CNCProtocol.MakePacket(pkt, cmd, cmdLen, data, total, index, dataLen);
        }

        private void ParsePacket(byte[] pkt, byte[] cmd, ref ushort cmdLen, byte[] data, ref uint total, ref uint index, ref ushort dataLen, out byte flag1, out byte flag2)
        {
            CNCProtocol.ParsePacket(pkt, cmd, ref cmdLen, data, ref total, ref index, ref dataLen, out flag1, out flag2);
        }

        private int ReceivePacket(Socket socket, byte[] pkt)
        {
            return CNCProtocol.ReceivePacket(socket, pkt);
        }

        private void CmdACK(Socket socket)
        {
            CNCProtocol.Send(socket, GlobalVar.StringEncoding, "ACK", new byte[0], 0, 0, 0);
        }
        #endregion

        #region Controller commands
        /// <summary>
        /// Opens m_TcpClient to "ip:port", closing the one open before.
        /// </summary>
        private bool ConnectTo(string strIPPort, bool bShowError)
        {
            CloseConnect();
            try
            {
                m_TcpClient = OpenCNC(strIPPort);
                return true;
            }
            catch (Exception ex)
            {
                LogToFile("ConnectTo " + strIPPort + " " + ex.Message);
                if (bShowError)
                {
                    MessageBox.Show(ex.Message);
                }
                return false;
            }
        }

        private static TcpClient OpenCNC(string strIPPort)
        {
            string[] strSplit = strIPPort.Split(':');
            TcpClient client = new TcpClient();
            try
            {
                if (!client.ConnectAsync(IPAddress.Parse(strSplit[0]), Convert.ToInt32(strSplit[1])).Wait(CNC_CONNECT_TIMEOUT))
                {
                    throw new TimeoutException(strIPPort);
                }
            }
            catch
            {
                client.Close();
                throw;
            }
            client.ReceiveTimeout = CNC_REPLY_TIMEOUT;
            client.SendTimeout = CNC_REPLY_TIMEOUT;
            return client;
        }

        private void CloseConnect()
        {
            if (m_TcpClient != null)
            {
                m_TcpClient.Close();
                m_TcpClient = null;
            }
        }

        /// <summary>
        /// Sends one command on m_TcpClient and returns the reply, or null when the exchange
        /// failed; a failed exchange leaves the stream out of step, so the connection is closed.
        /// </summary>
        private CNCProtocol.Packet CmdAsk(string strCmd, string strArg)
        {
            try
            {
                CNCProtocol.Packet reply = CNCProtocol.Ask(m_TcpClient.Client, GlobalVar.StringEncoding, strCmd, strArg);
                if (reply != null)
                {
                    return reply;
                }
            }
            catch (Exception ex)
            {
                LogToFile(strCmd + " " + ex.Message);
            }
            CloseConnect();
            return null;
        }

        private bool CmdIsACK(string strCmd, string strArg)
        {
            return CNCProtocol.IsReply(CmdAsk(strCmd, strArg), "ACK");
        }

        /// <summary>
        /// Asks the controller whether it runs a program and keeps the answer in
        /// GlobalVar.m_bRunning.
        /// </summary>
        private bool CmdNOOP(TcpClient client)
        {
            try
            {
                client.ReceiveTimeout = CNC_REPLY_TIMEOUT;
                CNCProtocol.Packet reply = CNCProtocol.Ask(client.Client, GlobalVar.StringEncoding, "NOOP", "");
                if (CNCProtocol.IsReply(reply, "ACK"))
                {
                    GlobalVar.m_bRunning = reply.GetText(GlobalVar.StringEncoding) == "1";
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogToFile("NOOP " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Lists a controller folder ("B:\dir\*.*") or one entry ("B:\dir\name") as
        /// "name,size,attr,date,time" lines.
        /// </summary>
        private bool CmdList(string strPath, List<string> listResult)
        {
            CNCProtocol.Packet reply = CmdAsk("LIST", strPath);
            if (!CNCProtocol.IsReply(reply, "ACK"))
            {
                return false;
            }
            try
            {
                for (uint i = 0; i < reply.m_uTotal; i++)
                {
                    CNCProtocol.Packet entry = CNCProtocol.Receive(m_TcpClient.Client, GlobalVar.StringEncoding);
                    if (!CNCProtocol.IsReply(entry, "LIST"))
                    {
                        CloseConnect();
                        return false;
                    }
                    listResult.Add(entry.GetText(GlobalVar.StringEncoding));
                }
                return true;
            }
            catch (Exception ex)
            {
                LogToFile("LIST " + ex.Message);
                CloseConnect();
                return false;
            }
        }

        /// <summary>
        /// Uploads a local file to the controller; Cancel in the progress dialog stops it.
        /// </summary>
        private bool CmdSTOR(string strLocal, string strRemote)
        {
            try
            {
                using (FileStream fs = new FileStream(strLocal, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return CNCProtocol.PutFile(m_TcpClient.Client, GlobalVar.StringEncoding, "STOR", strRemote, fs, fs.Length, () => CProgressGlobal.m_bBreak);
                }
            }
            catch (Exception ex)
            {
                LogToFile("STOR " + ex.Message);
                CloseConnect();
                return false;
            }
        }

        /// <summary>
        /// Downloads a controller file; Cancel in the progress dialog stops it. A file that did
        /// not arrive whole is removed, so no cut NC program is left behind.
        /// </summary>
        private bool CmdRETR(string strRemote, string strLocal)
        {
            bool bRet = false;
            bool bOpened = false;
            try
            {
                bRet = CNCProtocol.GetFile(m_TcpClient.Client, GlobalVar.StringEncoding, "RETR", strRemote,
                    () => { bOpened = true; return new FileStream(strLocal, FileMode.Create); }, () => CProgressGlobal.m_bBreak);
            }
            catch (Exception ex)
            {
                LogToFile("RETR " + ex.Message);
                CloseConnect();
            }
            if (!bRet && bOpened)
            {
                try
                {
                    File.Delete(strLocal);
                }
                catch (IOException)
                {
                }
            }
            return bRet;
        }

        private bool CmdMKD(string strRemote)
        {
            return CmdIsACK("MKD", strRemote);
        }

        private bool CmdRMD(string strRemote)
        {
            return CmdIsACK("RMD", strRemote);
        }

        private bool CmdDELE(string strRemote)
        {
            return CmdIsACK("DELE", strRemote);
        }

        private bool CmdRENAME(string strOld, string strNew)
        {
            return CmdIsACK("RENAME", strOld + "," + strNew);
        }

        /// <summary>
        /// Free space of a controller drive: KiB on D, 512-byte blocks on B; 0 when unknown.
        /// </summary>
        private long CmdDISKAVAI(string strDrive)
        {
            CNCProtocol.Packet reply = CmdAsk("DISKAVAI", strDrive);
            long lFree;
            if (CNCProtocol.IsReply(reply, "ACK") && long.TryParse(reply.GetText(GlobalVar.StringEncoding), out lFree))
            {
                return lFree;
            }
            return 0;
        }

        /// <summary>
        /// Tells the connected controller that the shared list of strPath ("N:\") changed.
        /// </summary>
        private bool CmdUpdateList(string strPath)
        {
            return CmdIsACK("UpdateList", strPath);
        }

        /// <summary>
        /// The text encoding the connected controller uses; the one in use when it can't say.
        /// </summary>
        private Encoding GetCNCEncoding()
        {
            CNCProtocol.Packet reply = CmdAsk("GetEncoding", "");
            if (CNCProtocol.IsReply(reply, "ACK"))
            {
                try
                {
                    return Encoding.GetEncoding(reply.GetText(GlobalVar.StringEncoding));
                }
                catch (ArgumentException ex)
                {
                    LogToFile("GetEncoding " + ex.Message);
                }
            }
            return GlobalVar.StringEncoding;
        }

        /// <summary>
        /// Returns 1 when the chosen controller allows file transfers, else says so and returns
        /// 0. With no controller chosen or reachable there is nothing to guard: the job's own
        /// checks report that.
        /// </summary>
        private int CheckPerm()
        {
            if (m_strRemoteIPPort == "" || !ConnectTo(m_strRemoteIPPort, false))
            {
                return 1;
            }
            bool bAllowed = CmdIsACK("CheckPerm", "");
            CloseConnect();
            if (!bAllowed)
            {
                MessageBox.Show(CLangGlobal.m_dictLanguage["43"], "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Sends "strCmd strPath" to every known controller on its own connection; controllers
        /// that don't answer are skipped.
        /// </summary>
        private void BroadcastUpdateList(string strCmd, string strPath)
        {
            foreach (string strIP in GlobalVar.m_CNCIPAddress.ToArray())
            {
                try
                {
                    using (TcpClient client = OpenCNC(strIP + ":" + CNC_PORT))
                    {
                        CNCProtocol.Ask(client.Client, GlobalVar.StringEncoding, strCmd, strPath);
                    }
                }
                catch (Exception ex)
                {
                    LogToFile(strCmd + " " + strIP + " " + ex.Message);
                }
            }
        }
        #endregion

        #region Controller hosts
        /// <summary>
        /// Shows the controller hosts (the addresses typed in or visited) as "\ip" at the top of
        /// the CNC view.
        /// </summary>
        private void RefreshRemoteHostListView()
        {
            m_strCurRemoteDir = "";
            listView2.BeginUpdate();
            listView2.Items.Clear();
            foreach (string strIP in GlobalVar.m_CNCIPAddress)
            {
                listView2.Items.Add("\\" + strIP, 0);
            }
            listView2.EndUpdate();
        }

        /// <summary>
        /// Drops listing lines that name no entry: empty, "." and "..", or with fewer than the
        /// five fields the CNC view reads.
        /// </summary>
        private void TrimOFile(List<string> listFile)
        {
            listFile.RemoveAll(delegate(string strLine)
            {
                string[] strSplit = strLine.Split(',');
                return strSplit.Length < 5 || strSplit[0].Trim() == "" || strSplit[0] == "." || strSplit[0] == "..";
            });
        }

        /// <summary>
        /// A controller feeding a file (DNC) appears in comboBoxDNCHosts as "\ip" until the last
        /// of its connections that announced a feed ends.
        /// </summary>
        private void AddDNCHost(Socket socket)
        {
            string strHost = "\\" + ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
            lock (m_dictDNCHost)
            {
                m_dictDNCHost[socket] = strHost;
            }
            RunOnUI(delegate
            {
                if (!comboBoxDNCHosts.Items.Contains(strHost))
                {
                    comboBoxDNCHosts.Items.Add(strHost);
                }
            });
        }

        private void RemoveDNCHost(Socket socket)
        {
            string strHost;
            lock (m_dictDNCHost)
            {
                if (!m_dictDNCHost.TryGetValue(socket, out strHost))
                {
                    return;
                }
                m_dictDNCHost.Remove(socket);
                if (m_dictDNCHost.ContainsValue(strHost))
                {
                    return;
                }
            }
            RunOnUI(delegate { comboBoxDNCHosts.Items.Remove(strHost); });
        }
        #endregion

        #region Shared drive N:
        /// <summary>
        /// The local path of an N: name ("N:\name", "N:\folder\sub\name" or a bare name): the
        /// shared entry's path (field 5) plus the part below a shared folder. The entry is looked
        /// up in listShare, then in m_listShare. "" for an unknown name or one with "." or "..".
        /// </summary>
        private string GetShareFileFullName(string strName, List<string> listShare)
        {
            return ResolveShareName(strName, listShare, false);
        }

        /// <summary>
        /// The local target of a file the controller copies or sends to N:: an entry as in
        /// GetShareFileFullName, or, for a new name at the top of N:, the shared root.
        /// </summary>
        private string GetNetToNetDstFileFullName(string strName, List<string> listShare)
        {
            return ResolveShareName(strName, listShare, true);
        }

        /// <summary>
        /// The local target of "src,dst" sent with RETR, as GetNetToNetDstFileFullName of dst.
        /// </summary>
        private string GetRETRFileFullName(string strArgument, List<string> listShare)
        {
            string[] strSplit = strArgument.Split(',');
            return strSplit.Length == 2 ? ResolveShareName(strSplit[1], listShare, true) : "";
        }

        private string ResolveShareName(string strName, List<string> listShare, bool bNewAtRoot)
        {
            List<string> listPart = new List<string>(strName.Split('\\'));
            if (listPart.Count > 0 && listPart[0].ToUpper() == "N:")
            {
                listPart.RemoveAt(0);
            }
            listPart.RemoveAll(delegate(string s) { return s == ""; });
            if (listPart.Count == 0 || listPart.Contains(".") || listPart.Contains(".."))
            {
                return "";
            }
            string strRest = String.Join("\\", listPart.GetRange(1, listPart.Count - 1).ToArray());
            foreach (List<string> list in new List<string>[] { listShare, m_listShare })
            {
                foreach (string strEntry in list.ToArray())
                {
                    string[] strSplit = strEntry.Split(',');
                    if (strSplit.Length == 6 && String.Compare(strSplit[0], listPart[0], true) == 0)
                    {
                        if (strRest == "")
                        {
                            return strSplit[5];
                        }
                        if (strSplit[2] == "16")
                        {
                            return strSplit[5].TrimEnd('\\') + "\\" + strRest;
                        }
                    }
                }
            }
            if (bNewAtRoot && strRest == "" && m_strSharedRoot != "")
            {
                return m_strSharedRoot.TrimEnd('\\') + "\\" + listPart[0];
            }
            return "";
        }

        /// <summary>
        /// The N: entries matching strPattern ("N:\*.*", "N:\folder\*.*", "N:\name"), as
        /// "name,size,attr,date,time,fullpath": the shared list itself at the top, the folder's
        /// own entries (hidden and system ones left out) below a shared folder.
        /// </summary>
        private void GetShareFileListSnap(string strPattern, List<string> listResult)
        {
            int nSplit = strPattern.LastIndexOf('\\');
            string strDir = nSplit < 0 ? "" : strPattern.Substring(0, nSplit);
            string strMask = strPattern.Substring(nSplit + 1);
            if (strDir.Trim('\\').ToUpper() == "N:" || strDir == "")
            {
                lock (m_objShareListSync)
                {
                    while (m_bShareListLock) ;
                    m_bShareListLock = true;
                }
                foreach (string strEntry in m_listShare)
                {
                    if (CNCProtocol.MatchName(strEntry.Split(',')[0], strMask))
                    {
                        listResult.Add(strEntry);
                    }
                }
                m_bShareListLock = false;
                return;
            }
            string strLocalDir = GetShareFileFullName(strDir, m_listShare);
            if (strLocalDir == "" || !Directory.Exists(strLocalDir))
            {
                return;
            }
            List<FileSystemInfo> listInfo = new List<FileSystemInfo>(new DirectoryInfo(strLocalDir).GetDirectories());
            listInfo.AddRange(new DirectoryInfo(strLocalDir).GetFiles());
            foreach (FileSystemInfo info in listInfo)
            {
                if ((info.Attributes & (FileAttributes.Hidden | FileAttributes.System)) == 0 && CNCProtocol.MatchName(info.Name, strMask))
                {
                    listResult.Add(CNCProtocol.MakeListEntry(info) + "," + info.FullName);
                }
            }
        }
        #endregion
    }
}
