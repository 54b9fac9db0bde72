// Stand-in for the maker's controller library CNCNetLib (as 003_MLCEditor calls it): one
// connection to a controller for program transfer and its write permission.
using System;

namespace CNCNetLib
{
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

        public void Disconnect()
        {
        }

        public void Dispose()
        {
        }

        public int UPLOAD_MLC(string strGmcFile, string strLadFile, string strLcmFile)
        {
            return -1;
        }

        public int DOWNLOAD_MLC(string strGmcFile, string strLadFile, string strLcmFile)
        {
            return -1;
        }

        public int Check_current_permission(ushort usMode)
        {
            return -1;
        }
    }
}
