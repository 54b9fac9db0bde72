// Stand-in for changing this PC's network adapter. On Windows the program sets an adapter's
// address, mask, gateway and DNS servers, or turns on DHCP, which changes the machine's network.
// Here nothing touches the machine: each request is only recorded in m_listNetConfigRequests and
// in the log. It is compiled into TelroRo because the program calls these as FormMain members.
using System.Collections.Generic;

namespace TelroRo
{
    public partial class FormMain
    {
        public static List<string> m_listNetConfigRequests = new List<string>();

        private void SetNetConfig(string strIP, string strMask, string strGateway, string strDNS1, string strDNS2, string strIndex)
        {
            RecordNetConfig("SetNetConfig " + strIndex + " " + strIP + " " + strMask + " " + strGateway + " " + strDNS1 + " " + strDNS2);
        }

        private void StartDHCP(string strIndex)
        {
            RecordNetConfig("StartDHCP " + strIndex);
        }

        private void RecordNetConfig(string strRequest)
        {
            lock (m_listNetConfigRequests)
            {
                m_listNetConfigRequests.Add(strRequest);
            }
            LogToFile("Adapter request (not applied): " + strRequest);
        }
    }
}
