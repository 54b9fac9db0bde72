// Stand-in for the maker's controller library CNCNetLib (as 003_MLCEditor calls it): network
// look-up of this machine's addresses and of the controllers that answer a broadcast. The only
// local address offered is 127.0.0.1, and the only controller that answers is the simulated one
// (SimController) at 127.0.0.1; nothing is sent on the network.
using System;
using System.Collections;
using System.Net;

namespace CNCNetLib
{
    public class CNCNetClass
    {
        //本机IP
        public ArrayList GetCurrentIPAddress()
        {
            ArrayList liAddr = new ArrayList();
            liAddr.Add(SimController.Address);
            return liAddr;
        }

        /// <summary>
        /// Mask, broadcast address and gateway of a local address (the loopback network has no
        /// gateway and no DHCP). 0 = ok, ErrParam for an address that is not local.
        /// </summary>
        public int GetNetConfig(string strIP, out string strMask, out string strBroadcast,
                                out string strGateway, out bool bDhcp)
        {
            strMask = strBroadcast = strGateway = "";
            bDhcp = false;
            if (!SimController.IsLocalAddress(strIP))
            {
                return SimController.ErrParam;
            }
            byte[] Mask = { 255, 0, 0, 0 };
            byte[] Broad = IPAddress.Parse(strIP).GetAddressBytes();
            for (int i = 0; i < 4; i++)
            {
                Broad[i] |= (byte)~Mask[i];
            }
            strMask = new IPAddress(Mask).ToString();
            strBroadcast = new IPAddress(Broad).ToString();
            strGateway = IPAddress.Any.ToString();
            return 0;
        }

        //广播搜寻CNC: "名称\IP"
        public ArrayList BroadcastGetCNC(string strLocalIP, string strBroadcast)
        {
            ArrayList liCNC = new ArrayList();
            if (SimController.IsLocalAddress(strLocalIP))
            {
                liCNC.Add(SimController.Name + "\\" + SimController.Address);
            }
            return liCNC;
        }
    }
}
