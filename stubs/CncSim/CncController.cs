// Stand-in for the CNC controller that 001_TelroRo talks to (no controller can be had here).
// It listens on 127.0.0.1 (port 6000), serves a folder of its own as the controller's drives
// (B:\ = CF:, D:\ = USB:) and answers TelroRo's Cmd* commands from the files it holds, with its
// own running flag and transfer permission. The protocol is TelroRo.CNCProtocol.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using TelroRo;

namespace CncSim
{
    public class CncController : IDisposable
    {
        public const int DEFAULT_PORT = 6000;

        private readonly string m_strRoot;
        private readonly TcpListener m_listener;
        private readonly List<Socket> m_listSocket = new List<Socket>();
        /// <summary>
        /// Held while a file is stored and while a folder is listed: the last chunk is answered
        /// before the file is written, and the PC lists on a new connection.
        /// </summary>
        private readonly object m_lockStore = new object();

        /// <summary>Reported by NOOP: the controller runs a program.</summary>
        public volatile bool m_bRunning = false;
        /// <summary>The controller's own rule: file transfers and changes are allowed.</summary>
        public volatile bool m_bTransferAllowed = true;
        /// <summary>Size of each drive; free space is this less what its files take.</summary>
        public long m_lCapacityB = 64L << 20;
        public long m_lCapacityD = 1L << 30;
        public Encoding m_encoding = Encoding.UTF8;
        /// <summary>The paths of the UpdateList commands received, oldest first.</summary>
        public readonly List<string> m_listUpdateList = new List<string>();

        public CncController(string strRoot, int nPort = DEFAULT_PORT)
        {
            m_strRoot = Path.GetFullPath(strRoot);
            Directory.CreateDirectory(Path.Combine(m_strRoot, "B"));
            Directory.CreateDirectory(Path.Combine(m_strRoot, "D"));
            m_listener = new TcpListener(IPAddress.Loopback, nPort);
            m_listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            m_listener.Stop();
            lock (m_listSocket)
            {
                foreach (Socket socket in m_listSocket)
                {
                    socket.Close();
                }
            }
        }

        /// <summary>
        /// The local path of a controller path ("B:\dir\name"); null for another drive or a path
        /// with "." or "..".
        /// </summary>
        public string LocalPath(string strPath)
        {
            string[] strPart = strPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (strPart.Length == 0 || (strPart[0].ToUpper() != "B:" && strPart[0].ToUpper() != "D:"))
            {
                return null;
            }
            string strLocal = Path.Combine(m_strRoot, strPart[0].Substring(0, 1).ToUpper());
            for (int i = 1; i < strPart.Length; i++)
            {
                if (strPart[i] == "." || strPart[i] == ".." || strPart[i].IndexOf('/') >= 0)
                {
                    return null;
                }
                strLocal = Path.Combine(strLocal, strPart[i]);
            }
            return strLocal;
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    Socket socket = m_listener.AcceptSocket();
                    lock (m_listSocket)
                    {
                        m_listSocket.Add(socket);
                    }
                    new Thread(Serve) { IsBackground = true }.Start(socket);
                }
            }
            catch (SocketException)
            {
                // stopped
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(object objSocket)
        {
            Socket socket = (Socket)objSocket;
            try
            {
                CNCProtocol.Packet packet;
                while ((packet = CNCProtocol.Receive(socket, m_encoding)) != null)
                {
                    if (!Answer(socket, packet.m_strCmd, packet.GetText(m_encoding)))
                    {
                        CNCProtocol.Send(socket, m_encoding, "ERR", "");
                    }
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                socket.Close();
                lock (m_listSocket)
                {
                    m_listSocket.Remove(socket);
                }
            }
        }

        /// <summary>
        /// Carries out one command and sends its reply; false when the reply is ERR and is still
        /// to be sent.
        /// </summary>
        private bool Answer(Socket socket, string strCmd, string strArg)
        {
            switch (strCmd)
            {
                case "NOOP":
                    return Reply(socket, m_bRunning ? "1" : "0");
                case "GetEncoding":
                    return Reply(socket, m_encoding.WebName);
                case "CheckPerm":
                    return m_bTransferAllowed && Reply(socket, "");
                case "LIST":
                    lock (m_lockStore)
                    {
                        return List(socket, strArg);
                    }
                case "DISKAVAI":
                    return DiskFree(socket, strArg);
                case "UpdateList":
                    lock (m_listUpdateList)
                    {
                        m_listUpdateList.Add(strArg);
                    }
                    return Reply(socket, "");
            }
            if (!m_bTransferAllowed)
            {
                return false;
            }
            string strLocal = LocalPath(strArg.Split(',')[0]);
            if (strLocal == null)
            {
                return false;
            }
            switch (strCmd)
            {
                case "STOR":
                    return Directory.Exists(Path.GetDirectoryName(strLocal)) && !Directory.Exists(strLocal) && Store(socket, strLocal);
                case "RETR":
                    return File.Exists(strLocal) && Retrieve(socket, strLocal);
                case "MKD":
                    if (Directory.Exists(Path.GetDirectoryName(strLocal)) && !Directory.Exists(strLocal) && !File.Exists(strLocal))
                    {
                        Directory.CreateDirectory(strLocal);
                        return Reply(socket, "");
                    }
                    return false;
                case "RMD":
                    if (Directory.Exists(strLocal) && strLocal.Length > Path.Combine(m_strRoot, "B").Length)
                    {
                        Directory.Delete(strLocal, true);
                        return Reply(socket, "");
                    }
                    return false;
                case "DELE":
                    if (File.Exists(strLocal))
                    {
                        File.Delete(strLocal);
                        return Reply(socket, "");
                    }
                    return false;
                case "RENAME":
                    string[] strSplit = strArg.Split(',');
                    string strNew = strSplit.Length == 2 ? LocalPath(strSplit[1]) : null;
                    if (strNew == null || File.Exists(strNew) || Directory.Exists(strNew) || !Directory.Exists(Path.GetDirectoryName(strNew)))
                    {
                        return false;
                    }
                    if (File.Exists(strLocal))
                    {
                        File.Move(strLocal, strNew);
                    }
                    else if (Directory.Exists(strLocal) && strLocal.Length > Path.Combine(m_strRoot, "B").Length)
                    {
                        Directory.Move(strLocal, strNew);
                    }
                    else
                    {
                        return false;
                    }
                    return Reply(socket, "");
            }
            return false;
        }

        private bool Reply(Socket socket, string strText)
        {
            CNCProtocol.Send(socket, m_encoding, "ACK", strText);
            return true;
        }

        /// <summary>
        /// LIST "B:\dir\*.*" or "B:\dir\name": the matching folders and files of the folder.
        /// </summary>
        private bool List(Socket socket, string strPattern)
        {
            int nSplit = strPattern.LastIndexOf('\\');
            string strDir = nSplit < 0 ? null : LocalPath(strPattern.Substring(0, nSplit + 1));
            if (strDir == null || !Directory.Exists(strDir))
            {
                return false;
            }
            string strMask = strPattern.Substring(nSplit + 1);
            List<string> listEntry = new List<string>();
            DirectoryInfo dir = new DirectoryInfo(strDir);
            List<FileSystemInfo> listInfo = new List<FileSystemInfo>(dir.GetDirectories());
            listInfo.AddRange(dir.GetFiles());
            foreach (FileSystemInfo info in listInfo)
            {
                if (CNCProtocol.MatchName(info.Name, strMask))
                {
                    listEntry.Add(CNCProtocol.MakeListEntry(info));
                }
            }
            CNCProtocol.Send(socket, m_encoding, "ACK", new byte[0], 0, (uint)listEntry.Count, 0);
            for (int i = 0; i < listEntry.Count; i++)
            {
                byte[] data = m_encoding.GetBytes(listEntry[i]);
                CNCProtocol.Send(socket, m_encoding, "LIST", data, data.Length, (uint)listEntry.Count, (uint)i);
            }
            return true;
        }

        /// <summary>
        /// Free space of drive B in 512-byte blocks or of drive D in KiB.
        /// </summary>
        private bool DiskFree(Socket socket, string strDrive)
        {
            string strLetter = strDrive.Trim().Length > 0 ? strDrive.Trim().Substring(0, 1).ToUpper() : "";
            if (strLetter != "B" && strLetter != "D")
            {
                return false;
            }
            long lUsed = 0;
            foreach (FileInfo file in new DirectoryInfo(Path.Combine(m_strRoot, strLetter)).GetFiles("*", SearchOption.AllDirectories))
            {
                lUsed += file.Length;
            }
            long lFree = Math.Max(0, (strLetter == "B" ? m_lCapacityB : m_lCapacityD) - lUsed);
            return Reply(socket, (lFree / (strLetter == "B" ? 512 : 1024)).ToString());
        }

        /// <summary>
        /// STOR: takes the file in chunks; a file that did not arrive whole is not kept.
        /// </summary>
        private bool Store(Socket socket, string strLocal)
        {
            lock (m_lockStore)
            {
                Reply(socket, "");
                MemoryStream received = new MemoryStream();
                if (CNCProtocol.ReceiveFile(socket, m_encoding, "STOR", received, -1, null))
                {
                    File.WriteAllBytes(strLocal, received.ToArray());
                }
            }
            return true;
        }

        /// <summary>
        /// RETR: ACK with the length, then, once the PC has answered ACK, the file in chunks.
        /// </summary>
        private bool Retrieve(Socket socket, string strLocal)
        {
            byte[] content = File.ReadAllBytes(strLocal);
            byte[] length = m_encoding.GetBytes(content.Length.ToString());
            CNCProtocol.Send(socket, m_encoding, "ACK", length, length.Length, (uint)content.Length, 0);
            if (CNCProtocol.IsReply(CNCProtocol.Receive(socket, m_encoding), "ACK"))
            {
                CNCProtocol.SendFile(socket, m_encoding, "RETR", new MemoryStream(content), content.Length, null);
            }
            return true;
        }
    }
}
