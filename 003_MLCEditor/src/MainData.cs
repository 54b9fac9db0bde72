/*
 * Holds the editor's shared state and its in-memory data. LadderDataStruct keeps a ladder byte
 * buffer with its used length and two label tables that map a label number to a line. MainData is
 * a set of static settings and flags, such as rmLang, which AboutBox reads. TBLStructCollection
 * stores TblDataStruct tables keyed by either a ladder line or an instruction line, the key chosen
 * by a LadFg flag, so adding, finding and reading one entry must use the same flag. Each
 * TblDataStruct holds either ushort or float values, chosen by DVrtFg, and GetTableData turns the
 * chosen array into raw bytes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CNCNetLib;
using System.Collections;
using System.Resources;
using System.Threading;
using System.Text;
using System.Data;

namespace MLCEditor
{
    [Serializable]
    public class LadderDataStruct
    {
        /// <summary>
        /// Fixed 500000-byte buffer; LdMemLen records how many of its bytes are in use and is reset
        /// to 0 by Init.
        /// </summary>
        public byte[] LdMem = new byte[500000];
        public uint LdMemLen;
        public int[] Ladder_LABEL_P = new int[256];	//support MAX=256
        public int[] Ladder_LABEL_I = new int[64];	//support MAX=64

        public LadderDataStruct()
        {

        }
        ~LadderDataStruct()
        {
            LdMem = null;
            Ladder_LABEL_P = null;
            Ladder_LABEL_I = null;
            LdMemLen = 0;
        }

        public void Init()
        {
            Array.Clear(LdMem, 0, LdMem.Length);
            LdMemLen = 0;
            // -1 marks a label with no line; since GetLabelNum rejects negative lines, these slots
            // never match.
            for (int i = 0; i < Ladder_LABEL_P.Length; i++)
            {
                Ladder_LABEL_P[i] = -1;
            }
            for (int i = 0; i < Ladder_LABEL_I.Length; i++)
            {
                Ladder_LABEL_I[i] = -1;
            }
        }

        public int GetLabelNum(int line, TDevType label)
        {
            int idx = -1;
            if (line < 0) return idx;

            if (label == TDevType.P)
            {
                for (int j = 0; j < Ladder_LABEL_P.Length; j++)
                {
                    if (Ladder_LABEL_P[j] == line)
                    {
                        idx = j;
                        break;
                    }
                }
            }
            else if (label == TDevType.I)
            {
                for (int j = 0; j < Ladder_LABEL_I.Length; j++)
                {
                    if (Ladder_LABEL_I[j] == line)
                    {
                        idx = j;
                        break;
                    }
                }
            }
            return idx;
        }
    }

    static class MainData
    {
        public static string DesignerName = "";
        public static string ProgramTitle = "";
        public static string LanguageFileName = "Gmc.txt";
        public static string CompanyName = "";
        public static int MachineType = 0;
        public static int MemorySizeIndex = 0;
        public static string OpenFilePath = "";
        public static Int16 MLCVersion = 1;
        public static Boolean CompileFg = false;
        public static bool DataChangeFg = false;
        public static bool isSaveProject = false;
        public static string FileName;
        public static string SysLang;
        public static ushort SizeStyle = 0;
        public static ArrayList MsgList = new ArrayList();
        /// <summary>
        /// Null until assigned; AboutBox's constructor calls GetString on it, so it has to be set
        /// before that dialog is created.
        /// </summary>
        public static ResourceManager rmLang = null;
        public static Encoding MLCEncoding;						// 2010.09.09	<L.118>
        public static bool isPromptCommentEdit = false;
        public static bool isCompileCompletedMessage = false;	//2011.02.24<L.124>
        public static uint CheckMultiOutputInst = 0;			//2011.02.28	<L.124>
        public static int[] InstFontSize = new int[] { 13, 15, 17, 19, 21, 23, 25 };	//Instruct 입력창 폰트 크기 지정. 사용자별로 다른 사이즈 적용할수 있도록 추가

        public static byte[] CodeData = new byte[300];
        public static TBLStructCollection TblDataList = new TBLStructCollection();
        public static String SystemUICulture;		//Language Set
        public static Boolean InsertMode;
        /// <summary>
        /// Twelve slots, each Color.Empty until assigned.
        /// </summary>
        public static Color[] ColorList = new Color[12];
        public static string LadName;															// for 288 Channel
        public static string GmcName;															// for 288 Channel
        public static string LcmName;															// for 288 Channel
        public static string SmtTmpName;														// for 288 Channel
        public static string LmtTmpName;														// for 288 Channel
        public static bool BackupOpenFg = false;													// for 288 Channel
        public static uint MLCCodeSize = 0;															// for 288 Channel
        public static bool ladderErrorfg = false;													// for Save

        public static Hashtable MachinePwd = new Hashtable();		// for -X Pwd Lock
        public static bool bShowDevComFlag;
        public static bool bShowUserDefDevFlag;

        public static string DefaultLocalIP;
        public static string DefaultCNCIP;

        public static bool bMLCTransferComment;                 // for 288ch Device Com Number.

        public static bool MonitorFlag;
        public static bool OnlineModeFg;
        public static eMonitFormat MonitorDataFormat;

        /// <summary>
        /// Starts at -1, outside any valid array index.
        /// </summary>
        public static int iSelectSectionIdx = -1;

    }

    /// <summary>
    /// TBLStruct를 이용하여 List를 작성 할 수 있는 Class. 
    /// </summary>
    [Serializable]
    // Undo snapshots copy the list through a DataContractSerializer, which must know its items.
    [System.Runtime.Serialization.KnownType(typeof(TblDataStruct))]
    public class TBLStructCollection : System.Collections.CollectionBase
    {
        public TBLStructCollection()
        {
        }

        public TblDataStruct this[int index]
        {
            get
            {
                // Entries are stored as object, so this cast relies on only TblDataStruct items
                // having been inserted.
                return (TblDataStruct)this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }

        /// <summary>
        /// Replaces the entry for a line. The new item carries line in the ladder slot when LadFg
        /// is set, otherwise in the instruction slot, with -1 in the other. The first existing
        /// entry with the same key is removed and the new one is appended at the end, so a replaced
        /// entry changes position; any further duplicates stay.
        /// </summary>
        public void AddafterDelete<TableType>(int line, TableType[] table, bool LadFg)
        {
            TblDataStruct item = new TblDataStruct();
            if (LadFg)
            {
                item.SetData(table, line, -1);
            }
            else
            {
                item.SetData(table, -1, line);
            }
            int no;
            if ((no = this.IndexOf(line, LadFg)) != -1)
            {
                this.InnerList.RemoveAt(no);
            }
            this.InnerList.Add(item);
        }

        /// <summary>
        ///  요소를 추가합니다.
        /// </summary>
        public void Add<TableType>(int Ladline, int Instline, TableType[] table)
        {
            // Appends without checking for an entry with the same line, so duplicates are possible
            // here; AddafterDelete replaces instead.
            TblDataStruct item = new TblDataStruct();
            item.SetData<TableType>(table, Ladline, Instline);
            this.InnerList.Add(item);
        }

        public void Add(TblDataStruct tbl)
        {
            this.InnerList.Add(tbl);
        }

        /// <summary>
        /// TBLStruct 요소를 삭제합니다.
        /// </summary>
        public void Remove(TblDataStruct tbl)
        {
            // Removes by reference equality, as TblDataStruct does not override Equals, so a
            // separate object with the same data is not removed.
            this.InnerList.Remove(tbl);
        }

        /// <summary>
        /// index를 취득합니다.
        /// </summary>
        /// <param name="num">Index num</param>
        public int IndexOf(int num, bool LadFg)
        {
            // Linear scan returning the first match, comparing LadNum when LadFg is set and
            // InstNum otherwise. Entries added with one key carry -1 in the other slot, so looking
            // up -1 matches any entry stored under the opposite key.
            for (int i = 0; i < this.Count; i++)
            {
                TblDataStruct item = (TblDataStruct)(this.InnerList[i]);
                if (LadFg && item.LadNum == num) return i;
                if (!LadFg && item.InstNum == num) return i;
            }
            return -1;
        }

        /// <summary>
        /// TBLData를 취득합니다.
        /// </summary>
        public TblDataStruct GetItem(int num, bool LadFg)
        {
            int idx;
            // Gives null rather than throwing when no entry has that line.
            if ((idx = this.IndexOf(num, LadFg)) != -1)
            {
                return (TblDataStruct)this.InnerList[idx];
            }
            return null;
        }

        /// <summary>
        /// 추가할 수 있는지 확인한다
        /// </summary>
        public bool Contain(TblDataStruct tbl, bool LadFg)
        {
            // Compares only the selected line number, not the table contents, so true means an
            // entry for that line already exists.
            foreach (TblDataStruct item in this.InnerList)
            {
                if (LadFg && item.LadNum == tbl.LadNum) return true;
                if (!LadFg && item.InstNum == tbl.InstNum) return true;
            }
            return false;
        }

        public byte[] GetTableData(int line, bool LadFg)
        {
            // Null when the line has no entry; otherwise the bytes of whichever array DVrtFg
            // selects.
            TblDataStruct item = GetItem(line, LadFg);
            if (item == null) return null;
            byte[] table;
            if (item.DVrtFg)
            {
                table = ConverttoByteArray(item.ftable);
            }
            else
            {
                table = ConverttoByteArray(item.table);
            }
            return table;
        }

        private byte[] ConverttoByteArray(float[] ary)
        {
            // float 型は1要素当たり4byteのサイズです
            byte[] tmp = new byte[ary.Length * 4];

            // Each float becomes its four BitConverter bytes in machine byte order, element i
            // starting at byte i * 4; three floats give 12 bytes.
            for (int i = 0; i < ary.Length; i++)
            {
                Array.Copy(BitConverter.GetBytes(ary[i]), 0, tmp, i * 4, 4);
            }

            return tmp;
        }

        private byte[] ConverttoByteArray(ushort[] ary)
        {
            // ushort 型は1要素当たり2byteのサイズです
            byte[] tmp = new byte[ary.Length * 2];

            // Each ushort becomes two bytes in machine byte order; on little-endian Windows 0x1234
            // is written as 0x34 then 0x12.
            for (int i = 0; i < ary.Length; i++)
            {
                Array.Copy(BitConverter.GetBytes(ary[i]), 0, tmp, i * 2, 2);
            }

            return tmp;
        }
    }

    /// <summary>
    /// TBL 情報構造体
    /// </summary>
    [Serializable]
    public class TblDataStruct
    {
        /// <summary>
        /// Selects the array holding the data: true for ftable, false for table; SetData and
        /// CopyTblData fill only that one.
        /// </summary>
        private bool is32bits;
        private int LadderLineNum;
        private int InstructLineNum;
        /// <summary>
        /// Element count of the active array, set by SetData and CopyTblData.
        /// </summary>
        private int TableSize;

        public ushort[] table;
        public float[] ftable;

        public int LadNum
        {
            get
            {
                return LadderLineNum;
            }
            set
            {
                LadderLineNum = value;
            }
        }
        public int InstNum
        {
            get
            {
                return InstructLineNum;
            }
            set
            {
                InstructLineNum = value;
            }
        }
        public Boolean DVrtFg
        {
            get
            {
                return is32bits;
            }
            set
            {
                is32bits = value;
            }
        }
        public int TableCount
        {
            get
            {
                return TableSize;
            }
            set
            {
                TableSize = value;
            }
        }

        public void SetData<TableType>(TableType[] tbl, int Ladline, int Instline)
        {
            LadNum = Ladline;
            InstNum = Instline;
            TableCount = tbl.Length;
            // The element type is chosen by the runtime array type name: float[] reports Single[]
            // and ushort[] reports UInt16[]. Any other type fills neither array and leaves DVrtFg
            // as it was, although the line numbers and TableCount are already set.
            if (tbl.GetType().Name == "Single[]")
            {
                ftable = new float[tbl.Length];
                DVrtFg = true;
                // Copies the values, so later changes to the caller's array do not reach this
                // entry.
                Array.Copy(tbl, ftable, tbl.Length);
            }
            else if (tbl.GetType().Name == "UInt16[]")
            {
                table = new ushort[tbl.Length];
                DVrtFg = false;
                Array.Copy(tbl, table, tbl.Length);
            }

        }

        /// <summary>
        /// Copies the source into this instance, reusing its array of the selected kind. It
        /// allocates when that array is null and resizes when its length differs, so afterwards the
        /// length equals TableCount; the other array is left untouched. Array.Copy throws if the
        /// source array is null or shorter than TableCount.
        /// </summary>
        public void CopyTblData(TblDataStruct srcTbl)
        {
            LadNum = srcTbl.LadNum;
            InstNum = srcTbl.InstNum;
            TableCount = srcTbl.TableCount;
            DVrtFg = srcTbl.DVrtFg;
            if (DVrtFg)
            {
                if (ftable == null)
                {
                    ftable = new float[TableCount];
                }
                else if (ftable.Length != TableCount)
                {
                    Array.Resize(ref ftable, TableCount);
                }
                Array.Copy(srcTbl.ftable, ftable, ftable.Length);
            }
            else
            {
                if (table == null)
                {
                    table = new ushort[TableCount];
                }
                else if (table.Length != TableCount)
                {
                    Array.Resize(ref table, TableCount);
                }
                Array.Copy(srcTbl.table, table, table.Length);
            }
        }

        public int getLineNum()
        {
            int n;

            if (this.DVrtFg)
            {
                // Gives floor(log2(TableCount)): 10 entries give log2 of about 3.32 and so 3, and
                // 20 entries give 4.
                n = (int)(Math.Log(TableCount, 2));
            }
            else
            {
                n = (int)(Math.Log(TableCount, 2));
            }

            return n;
        }
    }
}
