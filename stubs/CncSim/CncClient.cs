// Stand-in for the CNC controller in its client role: it dials the PC's N: share server
// (TelroRo's ShareFileThread, on 127.0.0.1) and lists, opens, seeks, reads and writes N: files,
// copies and removes them, and feeds a file line by line (DNC) as a controller does.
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
    public class CncClient : IDisposable
    {
        private readonly TcpClient m_client;
        private readonly Socket m_socket;
        public Encoding m_encoding = Encoding.UTF8;
        /// <summary>The last reply: its command ("ACK", "ERR" or the echoed command).</summary>
        public string m_strLastReply = "";

        public CncClient(int nPCPort)
        {
            m_client = new TcpClient();
            m_client.Connect(IPAddress.Loopback, nPCPort);
            m_client.ReceiveTimeout = 10000;
            m_socket = m_client.Client;
        }

        public void Dispose()
        {
            m_client.Close();
        }

        /// <summary>
        /// Sends a command and returns the reply's text; null unless the reply is ACK or the
        /// echoed command.
        /// </summary>
        public string Ask(string strCmd, string strArg)
        {
            CNCProtocol.Packet reply = CNCProtocol.Ask(m_socket, m_encoding, strCmd, strArg);
            m_strLastReply = reply == null ? "" : reply.m_strCmd;
            return reply != null && (reply.m_strCmd == "ACK" || reply.m_strCmd == strCmd) ? reply.GetText(m_encoding) : null;
        }

        /// <summary>NetFindFirst, NetFindNext until ERR, NetFindClose.</summary>
        public List<string> FindAll(string strPattern)
        {
            List<string> listEntry = new List<string>();
            string strEntry = Ask("NetFindFirst", strPattern);
            while (!string.IsNullOrEmpty(strEntry))
            {
                listEntry.Add(strEntry);
                strEntry = Ask("NetFindNext", "");
            }
            Ask("NetFindClose", "");
            return listEntry;
        }

        /// <summary>Opens an N: file; its handle, or -1.</summary>
        public int Open(string strName)
        {
            string strHandle = Ask("NetFileOpen", strName);
            return m_strLastReply == "ACK" ? Convert.ToInt32(strHandle) : -1;
        }

        public bool Close(int nHandle)
        {
            return Ask("NetFileClose", nHandle.ToString()) != null;
        }

        public bool Seek(int nHandle, long lOffset, int nOrigin)
        {
            return Ask("NetFileSeek", nHandle + "," + lOffset + "," + nOrigin) != null;
        }

        /// <summary>Reads up to nCount bytes at the file's position; null on ERR.</summary>
        public byte[] Read(int nHandle, int nCount)
        {
            CNCProtocol.Packet reply = CNCProtocol.Ask(m_socket, m_encoding, "NetFileRead", nHandle + "," + nCount);
            m_strLastReply = reply == null ? "" : reply.m_strCmd;
            return m_strLastReply == "NetFileRead" ? reply.m_data : null;
        }

        public long Length(int nHandle)
        {
            string strLength = Ask("NetFileLength", nHandle.ToString());
            return strLength == null ? -1 : Convert.ToInt64(strLength);
        }

        /// <summary>Writes data at the file's position.</summary>
        public bool Write(int nHandle, byte[] data)
        {
            byte[] head = m_encoding.GetBytes(nHandle + ",");
            byte[] packet = new byte[head.Length + data.Length];
            head.CopyTo(packet, 0);
            data.CopyTo(packet, head.Length);
            CNCProtocol.Send(m_socket, m_encoding, "NetFileWrite", packet, packet.Length, (uint)packet.Length, 0);
            CNCProtocol.Packet reply = CNCProtocol.Receive(m_socket, m_encoding);
            m_strLastReply = reply == null ? "" : reply.m_strCmd;
            return m_strLastReply == "ACK";
        }

        /// <summary>Reads a whole N: file through Open, Length, Seek and Read.</summary>
        public byte[] ReadAll(string strName)
        {
            int nHandle = Open(strName);
            if (nHandle < 0)
            {
                return null;
            }
            MemoryStream content = new MemoryStream();
            long lLength = Length(nHandle);
            Seek(nHandle, 0, 0);
            byte[] block;
            while (content.Length < lLength && (block = Read(nHandle, CNCProtocol.CHUNK_SIZE)) != null && block.Length > 0)
            {
                content.Write(block, 0, block.Length);
            }
            Close(nHandle);
            return content.ToArray();
        }

        public bool CopyFile(string strSrc, string strDst)
        {
            return Ask("CopyFile", strSrc + "," + strDst) != null;
        }

        public bool Remove(string strName)
        {
            return Ask("NetFileRemove", strName) != null;
        }

        /// <summary>Free space of the PC's shared root in KiB, or -1.</summary>
        public long DiskFree()
        {
            string strFree = Ask("NetGetDiskFreeSpace", "");
            return strFree == null ? -1 : Convert.ToInt64(strFree);
        }

        /// <summary>Fetches an N: file with STOR (the PC sends it); null when refused.</summary>
        public byte[] Get(string strName)
        {
            MemoryStream content = new MemoryStream();
            return CNCProtocol.GetFile(m_socket, m_encoding, "STOR", strName, () => content, null) ? content.ToArray() : null;
        }

        /// <summary>Sends a file to N: with RETR "src,dst" (the PC takes it).</summary>
        public bool Put(byte[] content, string strSrc, string strDst)
        {
            return CNCProtocol.PutFile(m_socket, m_encoding, "RETR", strSrc + "," + strDst, new MemoryStream(content), content.Length, null);
        }

        /// <summary>
        /// DNC: opens an N: file, announces it (NetInitialDNC), then runs it line by line,
        /// reading each block at its own offset and reporting every line (NetDNCStatus, line
        /// numbers from 0) after nLineMs ms; finally NetUninitialDNC and close. Returns the bytes
        /// fed, or null when the file can't be opened.
        /// </summary>
        public byte[] Feed(string strName, int nLineMs, Action<int> onLine)
        {
            int nHandle = Open(strName);
            if (nHandle < 0)
            {
                return null;
            }
            long lLength = Length(nHandle);
            Ask("NetInitialDNC", strName + ",0," + nHandle);
            MemoryStream fed = new MemoryStream();
            int nLine = 0;
            while (fed.Length < lLength)
            {
                Seek(nHandle, fed.Length, 0);
                byte[] block = Read(nHandle, CNCProtocol.CHUNK_SIZE);
                if (block == null || block.Length == 0)
                {
                    break;
                }
                int nStart = 0;
                for (int i = 0; i < block.Length; i++)
                {
                    // a line ends at LF; a last line without one ends with the file
                    if (block[i] == '\n' || fed.Length + i + 1 == lLength)
                    {
                        Thread.Sleep(nLineMs);
                        Ask("NetDNCStatus", strName + "," + nLine + "," + nHandle);
                        if (onLine != null)
                        {
                            onLine(nLine);
                        }
                        nLine++;
                        nStart = i + 1;
                    }
                }
                // an unfinished line is read again with the next block
                fed.Write(block, 0, nStart > 0 ? nStart : block.Length);
            }
            Ask("NetUninitialDNC", strName + "," + nHandle);
            Close(nHandle);
            return fed.ToArray();
        }
    }
}
