using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace TelroRo
{
    public partial class FormMain : Form
    {
        // Connection to the controller (port 6000) used by the Cmd* methods.
        private TcpClient m_TcpClient = null;

        // The bodies below are placeholders so the other pieces compile; the real ones follow.
        private int MakePacket(byte[] pkt, byte[] cmd, ushort cmdLen, byte[] data, uint total, uint index, ushort dataLen) { return 0; }
        private void ParsePacket(byte[] pkt, byte[] cmd, ref ushort cmdLen, byte[] data, ref uint total, ref uint index, ref ushort dataLen, out byte flag1, out byte flag2) { flag1 = 0; flag2 = 0; }
        private int ReceivePacket(Socket socket, byte[] pkt) { return 0; }
        private void CmdACK(Socket socket) { }
        private bool ConnectTo(string strIPPort, bool bShowError) { return false; }
        private void CloseConnect() { }
        private bool CmdNOOP(TcpClient client) { return false; }
        private bool CmdList(string strPath, List<string> listResult) { return false; }
        private bool CmdSTOR(string strLocal, string strRemote) { return false; }
        private bool CmdRETR(string strRemote, string strLocal) { return false; }
        private bool CmdMKD(string strRemote) { return false; }
        private bool CmdRMD(string strRemote) { return false; }
        private bool CmdDELE(string strRemote) { return false; }
        private bool CmdRENAME(string strOld, string strNew) { return false; }
        private long CmdDISKAVAI(string strDrive) { return 0; }
        private bool CmdUpdateList(string strPath) { return false; }
        private Encoding GetCNCEncoding() { return GlobalVar.StringEncoding; }
        private int CheckPerm() { return 0; }
        private void BroadcastUpdateList(string strCmd, string strPath) { }
        private void RefreshRemoteHostListView() { }
        private void TrimOFile(List<string> listFile) { }
        private void AddDNCHost(Socket socket) { }
        private void RemoveDNCHost(Socket socket) { }
        private string GetShareFileFullName(string strName, List<string> listShare) { return ""; }
        private void GetShareFileListSnap(string strPattern, List<string> listResult) { }
        private string GetNetToNetDstFileFullName(string strName, List<string> listShare) { return ""; }
        private string GetRETRFileFullName(string strArgument, List<string> listShare) { return ""; }
    }
}
