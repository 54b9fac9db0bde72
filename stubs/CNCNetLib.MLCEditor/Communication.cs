// Stand-in for the maker's controller library CNCNetLib (as 003_MLCEditor calls it): the
// online connection used by the ladder monitor (device memory, RUN/STOP, monitor buffer).
namespace CNCNetLib
{
    public enum Permission
    {
        IO_MONITOR = 1
    }

    public class Communication
    {
        public bool isComm_Connect()
        {
            return false;
        }

        public int Comm_Connect(string strLocalIP, string strCNCIP, int iTimeout)
        {
            return -1;
        }

        public void Comm_Disconnect()
        {
        }

        public bool CheckUserPermission(Permission ePermission)
        {
            return false;
        }

        public int Read_MLCInfo(out bool bDevFg, out bool bM02, out string strMLCCode)
        {
            bDevFg = bM02 = false;
            strMLCCode = "";
            return -1;
        }

        public int Get_MLCDevice_Size(uint uiType, uint uiStart, uint uiNum)
        {
            return -1;
        }

        public int Read_MLCDeviceData(uint uiType, uint uiStart, uint uiNum, out byte[] Data)
        {
            Data = new byte[0];
            return -1;
        }

        public int Write_MLCDeviceStatus(uint uiType, uint uiStart, uint uiNum, byte[] Data)
        {
            return -1;
        }

        public int Monitor_Start(string strDevNames)
        {
            return -1;
        }

        public int Monitor_End()
        {
            return -1;
        }

        public int Read_Monitor_BufferSize(out int iSize)
        {
            iSize = 0;
            return -1;
        }

        public int Read_Monitor_Buffer(int iSize, out byte[] Buffer)
        {
            Buffer = new byte[0];
            return -1;
        }
    }
}
