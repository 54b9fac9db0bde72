// Stand-in for the maker's controller library CNCNetLib (as 003_MLCEditor calls it): network
// look-up of this machine's addresses and of the controllers that answer a broadcast.
using System.Collections;

namespace CNCNetLib
{
    public class CNCNetClass
    {
        public ArrayList GetCurrentIPAddress()
        {
            return new ArrayList();
        }

        public int GetNetConfig(string strIP, out string strMask, out string strBroadcast,
                                out string strGateway, out bool bDhcp)
        {
            strMask = strBroadcast = strGateway = "";
            bDhcp = false;
            return -1;
        }

        public ArrayList BroadcastGetCNC(string strLocalIP, string strBroadcast)
        {
            return new ArrayList();
        }
    }
}
