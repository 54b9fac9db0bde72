using System.Collections.Generic;
using System.Text;

namespace TelroRo
{
    /// <summary>
    /// State shared with the controller: the text encoding of commands and file names, the
    /// controller addresses typed in or visited (newest first, at most 5), and whether the
    /// controller reported that it is running a program.
    /// </summary>
    public static class GlobalVar
    {
        public static Encoding StringEncoding = Encoding.Default;
        public static List<string> m_CNCIPAddress = new List<string>();
        public static bool m_bRunning = false;
    }

    /// <summary>
    /// One network adapter's settings, or one saved IP profile. An empty strIP marks an entry with
    /// no address.
    /// </summary>
    public class NET_ADAPTORS
    {
        public string strName = "";
        public string strMAC = "";
        public string strIP = "";
        public string strMask = "";
        public string strGateway = "";
        public string strDN1 = "";
        public string strDN2 = "";
        public bool bDHCPEnabled = false;
    }
}
