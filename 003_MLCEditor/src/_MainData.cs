using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Shared editor and project settings. Marked [Serializable] so the object can be copied or
    /// stored through serialization.
    /// </summary>
    [Serializable]
    class _MainData
    {
        public int MachineType;
        public string DesignerName = "";
        public string ProgramTitle = "";
        public string LanguageFileName = "Gmc.txt";
        public string CompanyName = "";

        public int MemorySizeIndex;
        /// <summary>
        /// Program version starts at 1, not 0.
        /// </summary>
        public short MLCVersion = 1;
        public bool CompileFg;
        public bool DataChangeFg;
        public bool isSaveProject;
        public string OpenFilePath = "";
        public string FileName;
        public string SysLang;

        public ushort SizeStyle; 
        public ResourceManager rmLang;
        /// <summary>
        /// Fixed 300-byte code buffer; writers must stay within this length.
        /// </summary>
        public byte[] CodeData = new byte[300];
        public TBLStructCollection TblDataList = new TBLStructCollection();
        public Encoding MLCEncoding;
        public bool isPromptCommentEdit;                                    //提示  注釋編輯                        0: off  1: on
        public bool isCompileCompletedMessage;                              //編譯完成 信息顯示
        public uint CheckMultiOutputInst;    
        public string SystemUICulture;                                      //系統語言
        /// <summary>
        /// Selectable editor font sizes, 13 to 25 in steps of 2; an index into this must stay
        /// within 0..6.
        /// </summary>
        public int[] InstFontSize = { 13, 15, 17, 19, 21, 23, 25 };         //编辑器字体大小
        public bool InsertMode;                                             //插入模式
        public ArrayList MsgList = new ArrayList();                         //编译信息列表
        /// <summary>
        /// Twelve fixed colour slots for editor and status colours; indexes must stay within 0..11.
        /// </summary>
        public Color[] ColorList = new Color[12];                           //编辑器，状态颜色
        /// <summary>
        /// Check for -1 before using this as a list index.
        /// </summary>
        public int iSelectSectionIdx = -1;                                  //选中段下标 -1未选定，需要与Clue连动。         
        public string LadName, GmcName, LcmName;        //After compile,these file will create in test folder                                   
        public string SmtTmpName, LmtTmpName;           //Pass to LBE                                                                                
        public bool BackupOpenFg;                       //True:When open a file,Backup file will create                                              
        /// <summary>
        /// Can be smaller than the CodeData buffer length.
        /// </summary>
        public uint MLCCodeSize;                        //Actual size of MLC code                                                                    
        public bool ladderErrorfg;                      //if true,system setting will become error state.   
        public Hashtable MachinePwd = new Hashtable();  //machine name and password are stored               
        public bool bShowDevComFlag;                    //添加时是否显示设备名称 
        public bool bShowUserDefDevFlag;                //添加时是否显示用户自定义名称                                                             
        public string DefaultLocalIP;                   //Local IP Address                                                                          
        public string DefaultCNCIP;                     //Default CNC IP Address                                                                     
        public bool bMLCTransferComment;                //全トランスファ時にインタロック/非常停止信号のコメントも転送するかどうか。               
        public bool MonitorFlag;                    //在线监控            
        public bool OnlineModeFg;                   //在线模式                                
        public eMonitFormat MonitorDataFormat;      //在线数据显示格式
    }
}
