using System;
using System.Threading;

//主数据结构-----------------------------------------------------------------------------------------------------------
namespace MLCEditor
{
    //每一个指令节点的定义
    public class Instruction
    {
        //---------------------------------------------------------
        public InstructionData InsData;

        /// <summary>
        /// Allocation must come before DataInit because Init writes into the arrays InsData owns;
        /// the buffer size is read from MainData.MachineType at this moment, so a later change to
        /// that value only affects Instructions created afterwards.
        /// </summary>
        public Instruction()
        {
            //内存初始化
            InsData = new InstructionData(MainData.MachineType);
            //数据初始化
            DataInit();
        }
        ~Instruction() 
        {
            InsData = null;
        }
        //指令数据结构初始化
        public void DataInit()
        {
            // Can be called again on an existing Instruction to reset it to all NOPs and unset
            // labels without reallocating.
            InsData.Init();
        }
    }
    //指令数据文件结构定义--------------------------------------------------------
    public class InstructionData
    {
        /// <summary>
        /// Flat byte image of the program, fixed in length at construction; Init treats it as a
        /// sequence of two-byte words.
        /// </summary>
        public byte[] MLCCode; // 一串指令集
        /// <summary>
        /// One slot per P label (LabelP_Num, 256 entries); after Init each holds -1.
        /// </summary>
        public int[] Label_P_Offset; //标签P偏移地址
        public int[] Label_I_Offset; //标签I偏移地址

        /// <summary>
        /// MachineKind indexes SysDef.MachineMemSize, which has a single entry, so only 0 is
        /// accepted and any other value throws IndexOutOfRangeException; for 0 the buffer is 20480
        /// bytes. All arrays stay zero-filled until Init runs.
        /// </summary>
        public InstructionData(int MachineKind)
        {
            MLCCode = new byte[SysDef.MachineMemSize[MachineKind]];
            Label_P_Offset= new int[SysDef.LabelP_Num];
            Label_I_Offset= new int[SysDef.LabelI_Num];
        }
        ~InstructionData()
        {
            MLCCode = null;
        }
        //初始化函数
        public void Init()
        {
            byte[] Nop = new byte[]{SysDef.NOPL,SysDef.NOPH};
            // Each step copies NOPL to the even offset and NOPH to the odd one, so 20480 bytes
            // take 10240 copies. The loop assumes an even length: with an odd length the last copy
            // would run past the end and Array.Copy would throw.
            for (int i=0;i<MLCCode.Length;i+=2)
            {
                Array.Copy(Nop, 0, MLCCode, i, 2);
            }
            //初始化标签偏移值
            for(int i=0;i<Label_P_Offset.Length;i++) Label_P_Offset[i]=-1;
            for(int i=0;i<Label_I_Offset.Length;i++) Label_I_Offset[i]=-1;
        }
    }

    /// <summary>
    /// Const members are compiled into the code that uses them, while the static fields further
    /// down can be reassigned at run time.
    /// </summary>
    static class SysDef
    {
        //设备定义---------------------------------------------------------
        //通常设备
        public const int DEV_X_BIT = 0; //X设备
        public const int DEV_Y_BIT = 1; //Y设备
        public const int DEV_M_BIT = 2; //M设备
        public const int DEV_A_BIT = 3; //PY输入设备
        public const int DEV_T_BIT = 4; //T定时器标志
        public const int DEV_T_REG = 5; //T定时器数据
        public const int DEV_C_BIT = 6; //C计数器标志
        public const int DEV_C_REG = 7; //C计数器数据
        public const int DEV_D_REG = 8; //D数据寄存器
        public const int DEV_V_REG = 10; //V数据文件寄存器
        public const int DEV_Z_REG = 11; //Z数据文件寄存器

        //字体样式
        public const byte NoStyle = 0;
        /// <summary>
        /// Each style is a separate bit, so styles combine with OR, e.g. BOLD | UNDERLINE = 1 | 4 =
        /// 5, with NoStyle as no bits set.
        /// </summary>
        public const byte BOLD = 1;
        public const byte ITALIC = 2;
        public const byte UNDERLINE = 4;
        public const byte STRIKEOUT = 8;

        //自动保存方式
        public const short NoAutoSave = 0;
        public const short SaveBeforeCompile = 1;
        public const short SaveByTime = 2;

        public const int LadEmptyLine = 5;
        public const int LadMaxLine = 10000;

        public const int MaxFileHistoryCount = 5;

        //特殊指令文件结构定义
        //特殊设备地址
        public const int SpecMDev_Max = 1983;
        /// <summary>
        /// Inclusive ranges: special M covers 1024..1983, which is 960 addresses, and special D
        /// covers 1024..1313, which is 290 addresses.
        /// </summary>
        public const int SpecMDev_Min = 1024; //1024+0*64;
        public const int SpecDDev_Max = 1313;
        public const int SpecDDev_Min = 1024;
        //指令类问题.
        public const int MaxNumCmd = 143; //指令最大数量
        //特殊指令token定义
        public const int tokenlen = 5;
        /// <summary>
        /// linesize (50) equals tokenlen times LineTokenNum, 5 × 10.
        /// </summary>
        public const int linesize = 50;
        public const int LineTokenNum = 10;
        //空指令
        public const byte NOPL = 0; //00
        /// <summary>
        /// Init writes NOPL before NOPH in every word, so an empty program repeats this byte pair
        /// from offset 0.
        /// </summary>
        public const byte NOPH = 0xe7; //E7
        //无效指令
        public const int ERROR_TYPE = -1;


        //电器类型定义---------------------
        //标签P
        public const int LabelP_Num = 256;

        //标签I
        public const int LabelI_Num = 64;
        /// <summary>
        /// Equals LabelI_Num - 1, the last valid index of Label_I_Offset; the two must stay in
        /// step.
        /// </summary>
        public const int Label_IEnd = 63;

        public const int UnKnowType = -1;

        public const byte VK_SPACE = 0x20;
        public const byte Relay_c = 1;
        public const byte Relay_d = 2;
        public const byte Relay_f = 3;
        public const byte Relay_k = 4;
        public const byte Relay_m = 5;
        public const byte Relay_a = 6;
        public const byte Relay_t = 7;
        public const byte Relay_v = 8;
        public const byte Relay_x = 9;
        public const byte Relay_y = 10;
        public const byte Relay_z = 11;
        public const byte Relay_p = 12;
        public const byte Relay_n = 13;
        public const byte Relay_i = 14;

        //一般电器数据使能位
        public const int NoSign = -1;
        public const int LdOpen = 0;
        public const int LdClose = 1;
        public const int LdPulse = 2;
        public const int LdFall = 3;
        public const int AppSign = 4;
        public const int OutSign = 5;
        public const int StlSign = 6;
        public const int HlineSign = 7;
        public const int VlineSign = 8;
        public const int InvSign = 9;
        public const int CmpSign = 10;
        public const int Lab_P_Sign = 11;
        public const int Lab_I_Sign = 12;

        //特殊电器1---
        public const byte SptkV0 = 0x20;
        public const byte SptkZ0 = 0x30;
        public const byte SptkV1 = 0x40;
        public const byte SptkZ1 = 0x50;
        public const byte SptkV2 = 0x60;
        public const byte SptkZ2 = 0x70;
        public const byte SptkV3 = 0x80;
        public const byte SptkZ3 = 0x90;
        public const byte SptkV4 = 0xa0;
        public const byte SptkZ4 = 0xb0;
        public const byte SptkV5 = 0xc0;
        public const byte SptkZ5 = 0xd0;
        public const byte SptkV6 = 0xe0;
        public const byte SptkZ6 = 0xf0;
        public const byte SptkV7 = 0x40;
        public const byte SptkZ7 = 0x80;

        public const byte SptokenK0 = 0;
        public const byte SptokenK1 = 1;
        public const byte SptokenK2 = 2;
        public const byte SptokenK3 = 3;
        public const byte SptokenK4 = 4;
        public const byte SptokenK5 = 5;
        public const byte SptokenK6 = 6;
        public const byte SptokenK7 = 7;
        public const byte SptokenK8 = 8;

        //Flag标志
        public const int InstFlag = 1;
        public const int LadFlag = 2;
        public const int LadCmtFlag = 3;
        public const int ValSetFlag = 4;
        public const int ChValFlag = 5;
        public const int DevCmtFlag = 6;
        public const int DevMoniFlag = 7;
        public const int LadSearchFlag = 8;
        public const int InstSearchFlag = 9;
        public const int LineEndFlag = 10;
        public const int PrgTitleFlag = 11;
        public const int LineCmtFlag = 12;
        public const int RegEditFlag = 13;
        public const int AddrSetFlag = 14;
        public const int SetXdevFlag = 15;
        public const int SInstSearchFlag = 19;
        public const int FileTmpFlag = 20;
        public const int BitEditFlag = 21;
        public const int SymbolDefFlag = 22;

        //电器种类标志
        public const int tokenstate = 0;
        /// <summary>
        /// tokenstate and ladstate are both 0, cornorstate and relaystate both 1, and relayvline
        /// and relayname both 2, so a value alone does not tell which of a pair was meant.
        /// </summary>
        public const int ladstate = 0;
        public const int cornorstate = 1;
        public const int relaystate = 1;
        public const int relayvline = 2;
        public const int relayname = 2;
        public const int relaylownum = 3;
        public const int relayhighnum = 4;
        //type 高5位
        public const byte OpenRy = 0x10;
        /// <summary>
        /// These type values occupy only the high nibble (0x10 to 0xF0), while the Cornor_ values
        /// below stay in the low nibble (0x1 to 0xB). A single byte can therefore carry one of each
        /// without overlapping bits, e.g. Hline | Cornor_Cros = 0x50 | 0x7 = 0x57.
        /// </summary>
        public const byte CloseRy = 0x20;
        public const byte OutRy = 0x30;
        public const byte SpecFun = 0x40;
        public const byte Hline = 0x50;
        public const byte Vline = 0x60;
        public const byte Reline = 0x70;
        public const byte Spectoken = 0x80;
        public const byte Token32bs = 0x90;
        public const byte StateRy = 0xa0;
        public const byte LdtuRy = 0xb0;
        public const byte LdtdRy = 0xc0;
        public const byte InvRy = 0xd0;
        public const byte CmpRy = 0xe0;
        public const byte TBL = 0xf0;//空格
        public const byte Cornor_vl = 0x1;
        public const byte Cornor_hl = 0x2;
        public const byte Cornor_LU = 0x3;
        public const byte Cornor_UhDv = 0x4;
        public const byte Cornor_RU = 0x5;
        public const byte Cornor_LvRh = 0x6;
        public const byte Cornor_Cros = 0x7;
        public const byte Cornor_LhRv = 0x8;
        public const byte Cornor_LD = 0x9;
        public const byte Cornor_UvDh = 0xa;
        public const byte Cornor_RD = 0xb;


        //一般电器数据格式定义token
        public const byte D_Hex = 0x10;
        public const byte Pulse = 0x20;

        //光标状态定义
        public const byte ladderState = 0;
        public const byte ladcmtState = 0x10;
        public const byte ladtblState = 0x20;

        public const byte Dcorvline = 0x10;

        //电器有效态和无效态
        public const byte tokenunvline = 0x0;
        public const byte ladpass = 0x1;
        public const byte ladunpass = 0x0;

        public const int SpecFunlownum = 3;
        public const int SpecFunhighnum = 4;

        //普通specfun token
        public const int SpecFunTkSt = 0;
        public const int SpecTkDH = 0;
        public const int SpecTk_K = 1;

        //linkfun token
        public const int SpecTokenSt = 1;
        public const int SpecTkVZ = 2;
        public const int SpecTkVZ7 = 0;
        public const int SpecTkname = 2;

        //电器指令类型.
        public const byte Sptoken32bits = 0x10;
        /// <summary>
        /// The 32-bit marker is the single bit 0x10 and the 16-bit marker is zero, so a 16-bit
        /// token is one where that bit is clear.
        /// </summary>
        public const byte Sptoken16bits = 0x0;

        //父子节点连续性
        public const int NoContinue = 0;
        public const int OnlyTailContinue = 1;
        public const int OnlyHeadContinue = 2;
        public const int Head_TailContinue = 3;
        //内存分配情况
        public const int MemError = -1;
        public const int Mem10000 = 0;

        public const int ERROR = 0;
        public const int NULLREGION = 1;
        public const int SIMPLEREGION = 2;
        public const int COMPLEXREGION = 3;
        public const int OOK = 1;
        //器件组件状态

        public const int enable = 1;
        public const int disable = 0;


        //文件格式头
        public const int OEMNAME = 1;
        //Monitor Data
        public const string TestCode = "NOP";
        public const int TestCodeLen = 2;
        public const ushort FrameSize=64;
        public const int NoAction = 0;
        public const int LadMonitor = 0x01;
        public const int DeviceMonitor =0x03;
        public const int WriteToPLC = 0x04;
        public const int ReadFromPLC = 0x05;
        public const int DevValEdit =0x09;
        public const int SingleDevEdit = 0x0B;
        public const int SingleCoilEdit = 0x0A;
        public const int CoilComm = 0x17;
        public const int OnlineState=0x1C;
        //******************************************
        //Download Function
        //******************************************
        //功能
        public const int ClearPLCMem = 0x04;
        public const int ChangeBaudRate = 0x05;
        public const int BaudRateTest = 0x06;
        public const int BaudRateTestOver = 0x07;
        public const int AutoSetBaudRate = 0x08;
        public const int BaudVerification = 0x09;

        public const int ReadPLCType = 0xFF;

        public const int WriteHeaderInPLC = 0x03;
        public const int WritePITableInPLC = 0x04;
        public const int WriteCodeInPLC = 0x05;
        

        public const int ReadHeaderOutPLC = 0xFE;
        public const int ReadPITableOutPLC = 0xFD;
        public const int ReadOutPLCLength = 0xFC;
        public const int ReadCodeOutPLC= 0x07;
        //设备数据操作
        public const int DevsValSend = 11;
        public const int DevsValGet = 12;
        public const int DevSingleBitGet = 13;
        public const int DevSingleBitSend = 14;
        public const int BitDevMonitSend = 15;
        public const int BitDevMonitGet = 16;
        public const int RegDevMonitSend = 17;
        public const int RegDevMonitGet = 18;
        public const int MonitorStart = 19;
        public const int MonitorEnd = 20;
        //光标操作字
        public const int CoilSender = 0x48;
        public const int CoilReceiver = 0x49;

        //光标操作
        public const ushort CoilRead = 0x1005; //读取
        //寄存器操作
        public const ushort RegRead = 0x1005;
        //监控操作
        public const ushort MonitWrite = 0x200A;
        public const ushort MonitRead = 0x1006;
        //光标操作
        public const ushort CoilWrite = 0x2009;
        //寄存器操作
        public const ushort RegWrit = 0x2009;
        //写操作
        public const ushort CodeWrit = 0x2002;
        /// <summary>
        /// Each read code has 0x10 as its high byte and each write code has 0x20, e.g. CodeRead
        /// 0x1002 against CodeWrit 0x2002. CoilRead and RegRead share 0x1005, and CoilWrite and
        /// RegWrit share 0x2009, so those pairs cannot be told apart by value.
        /// </summary>
        public const ushort CodeRead = 0x1002;

        //测试类型
        public const short PLCUnKnow = -1; //未知
        /// <summary>
        /// PLCUnKnow (-1) sits below the reported states 0 to 3, so it cannot collide with any of
        /// them.
        /// </summary>
        public const short PLCSTOP = 0;
        public const short PLCRUN = 1;
        public const short PLCHALT = 2;
        public const short PLCERROR = 3;

        //写模式
        public const ushort WriteinSeqMode = 0;
        public const ushort WriteBeginMode = 1;
        public const ushort WriteEndMode = 2;
        //在线监视设备最大数目
        public const int MonitBitDevNum = 256;
        public const int MonitRegDevNum = 256;

        //文件格式版本控制
        public const int ScanHaltEnable = 22;
        public const int ScanRunEnable = 21;
        public const int ScanTimeEnable = 20;
        public const int ScanTimeDisable = 00;

        //在线监视执行读取设备数------
        public const int MonitDevNum = 256;
        //----------------------------------------------
        //块编辑方向
        //----------------------------------------------
        public const int Block_MouseDown = 1;
        public const int Block_MouseMove = 2;
        public const int Block_MouseUp = 3;

        /// <summary>
        /// Looked up by position: LD, LDI, LDP and LDF sit at indexes 0 to 3 and OUT at index 6,
        /// and the remaining slots hold empty strings.
        /// </summary>
        public static string[] BtnCmd = new string[] { "LD", "LDI", "LDP", "LDF", "", "", "OUT", "", "", "", "" };
        public static string[] MachineTypeString = new string[] { "NC300A-MI-A" };
        /// <summary>
        /// Parallel to MachineTypeString by index: entry 0 pairs the only listed model with 20480
        /// bytes, the size InstructionData allocates. A new model needs entries at the same index
        /// in both arrays.
        /// </summary>
        public static uint[] MachineMemSize = new uint[] { 20480 };
        public static int TblMaxSize = 64;
        /// <summary>
        /// 0xFFFF is ushort.MaxValue, 65535.
        /// </summary>
        public static ushort VRTEmptyValue = 0xFFFF;
        /// <summary>
        /// float.MaxValue lies far above MaxFloatValue (100000), so it cannot equal any value kept
        /// inside the MinFloatValue..MaxFloatValue range.
        /// </summary>
        public static float DVRTEmptyValue = float.MaxValue;
        public static float MaxFloatValue = 100000f;
        public static float MinFloatValue = -100000f;

        //CRC计算公式 x**16+x**15+x**2+1
        public static ushort cnCRC_16 = 0x8005;

        public static string MLCAppDBPwd = "<APP_DB_PASSWORD>";

        public static string IniFileName = "Gmc.ini";
        public static string iniDeviceRagne = "DeviceRange.ini";

        public static uint API_VER_BASE = 38;
        public static ushort MLC_RUNSTOP_M_BIT = 2978;
    }
}
