/*
 * Loads per-model device address ranges from an embedded text resource and answers questions about
 * device names and numbers. The constructor creates a CompileImport checker and parses the
 * DeviceRange.txt section whose header matches the current machine type into
 * DeviceRangeDictionary, a list of numbered groups per device letter. Range queries (min, max,
 * range strings, membership, interrupt label conversion) read that dictionary. The Validate_
 * wrappers forward token syntax checks to CompileImport, and CmdTokenToDeviceName and
 * isCorrectDeviceName combine those checks. Parsing runs only once, in the constructor, so
 * MainData.MachineType must already be set when an instance is created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.VisualBasic.FileIO;


namespace MLCEditor
{
    [Serializable()]
    public class DeviceCollection
    {
        /// <summary>
        /// Syntax checker behind every Validate_ method; it is created before the range file is
        /// parsed.
        /// </summary>
        private CompileImport Import;
        /// <summary>
        /// Matches the twelve entries of DeviceType.
        /// </summary>
        public int DeviceNum = 12;
        /// <summary>
        /// Array positions double as TDevType values: code casts Array.IndexOf results to TDevType
        /// and indexes this array with (int)devtype. A letter not in the array gives index -1.
        /// </summary>
        public string[] DeviceType = { "X", "Y", "M", "A", "T", "C", "D", "P", "I", "N", "V", "Z" };
        /// <summary>
        /// Filled only by ParseDeviceRangeFile; each type holds its groups in file order, and index
        /// 0 is the first group. It stays empty if the resource is missing or no header matches.
        /// </summary>
        public Dictionary<TDevType, List<TDevRangeGroup>> DeviceRangeDictionary = new Dictionary<TDevType, List<TDevRangeGroup>>();

        public DeviceCollection()
        {
            Import = new CompileImport();
            ParseDeviceRangeFile();
        }

        public string GetDeviceName(TDevType devtype)
        {
            // Throws if devtype's numeric value is outside 0..11.
            return DeviceType[(int)devtype];
        }

        // 解析 DeviceRange.txt
        private void ParseDeviceRangeFile()
        {
            // A missing resource gives a null stream, and the dictionary is then left empty
            // without an error.
            using (Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("MLCEditor.Resources.DeviceRange.txt"))
            {
                if (stream != null)
                {
                    using (TextFieldParser parser = new TextFieldParser(stream))
                    {
                        string[] delimiter = { "=" };

                        bool isReadData = false;
                        // Only lines after the "[model]" header are parsed, up to the next
                        // section header.
                        string sTitle = "[" + SysDef.MachineTypeString[MainData.MachineType] + "]";
                        string[] fields;
                        TDevType devtype = TDevType.X;

                        while (!parser.EndOfData)
                        {
                            if (!isReadData)
                            {
                                // Header search compares whole raw lines case-sensitively, so
                                // extra spaces or a different case mean the section is never
                                // found.
                                if (string.Compare(parser.ReadLine(), sTitle) == 0)
                                {
                                    isReadData = true;
                                }
                            }
                            else
                            {
                                // Delimited mode is set only after the header is found, because
                                // the header line is read with ReadLine and must not be split on
                                // '='.
                                parser.TextFieldType = FieldType.Delimited;
                                parser.Delimiters = delimiter;
                                fields = parser.ReadFields();

                                // Any following section header ends the read, so only one model's
                                // section is ever loaded.
                                if (fields[0].StartsWith("["))
                                {
                                    break;
                                }

                                switch (fields[0])
                                {
                                    case "DevType":
                                        // A DevType line sets the type that the following Group
                                        // and group-property lines apply to.
                                        devtype = (TDevType)Array.IndexOf(DeviceType, fields[1]);
                                        break;
                                    case "Group":
                                        {
                                            // Pre-creates groupnum empty groups that later lines
                                            // fill by index; Dictionary.Add throws if the same
                                            // DevType has a second Group line.
                                            int groupnum = Convert.ToInt32(fields[1]);
                                            List<TDevRangeGroup> list = new List<TDevRangeGroup>(groupnum);
                                            for (int i = 0; i < groupnum; i++)
                                            {
                                                TDevRangeGroup group = new TDevRangeGroup();
                                                list.Add(group);
                                            }
                                            DeviceRangeDictionary.Add(devtype, list);
                                        }
                                        break;
                                    default:
                                        {
                                            string[] split = fields[0].Split('_');
                                            // Drops the first two characters of the part before
                                            // '_' and reads the rest as a 1-based group number.
                                            // For example, a remaining "3" gives index 2.
                                            int groupindex = Convert.ToInt32(split[0].Substring(2)) - 1; //取得第幾群, G1-1 則返回0
                                            // Lines for a type with no Group line, or with an
                                            // index outside the created groups, are skipped.
                                            if (DeviceRangeDictionary.ContainsKey(devtype) && groupindex >= 0 && groupindex < DeviceRangeDictionary[devtype].Count)
                                            {
                                                TDevRangeGroup group = DeviceRangeDictionary[devtype][groupindex];
                                                // The suffix after '_' picks the field; any other
                                                // suffix changes nothing.
                                                if (string.Compare(split[1], "Name") == 0)
                                                {
                                                    group.Name = fields[1];
                                                }
                                                else if (string.Compare(split[1], "Start") == 0)
                                                {
                                                    group.StartNum = Convert.ToInt32(fields[1]);
                                                }
                                                else if (string.Compare(split[1], "End") == 0)
                                                {
                                                    group.EndNum = Convert.ToInt32(fields[1]);
                                                }

                                                // Stores the edited group back at its slot so the
                                                // list holds the updated values.
                                                DeviceRangeDictionary[devtype][groupindex] = group;
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        // 取得設備範圍字串
        public string GetDeviceRangeString(string Dev)
        {
            StringBuilder sb = new StringBuilder();
            // Dev must be one of the DeviceType letters with a loaded entry; otherwise the
            // dictionary indexer throws KeyNotFoundException.
            TDevType type = (TDevType)Array.IndexOf(DeviceType, Dev);
            foreach (TDevRangeGroup group in DeviceRangeDictionary[type])
            {
                // Groups 0..99 and 100..199 for "D" produce "D0 ~ D99; D100 ~ D199; ", with a
                // trailing separator.
                sb.Append(Dev + group.StartNum.ToString() + " ~ " + Dev + group.EndNum.ToString() + "; ");
            }
            return sb.ToString();
        }

        // 取得設備最大數值
        public int maxDeviceValue(string DevName, bool isBit32)
        {
            int val;
            string dev;

            // A three-character name starting with 'K' is reduced to its last character, so "K4X"
            // is looked up as "X". DevName must be non-empty, or DevName[0] throws.
            if (DevName[0] == 'K' && DevName.Length == 3)
            {
                dev = DevName[2].ToString();
            }
            else
            {
                dev = DevName;
            }

            switch (dev)
            {
                // Bare K constant: the signed 32-bit maximum when isBit32 is set, otherwise the
                // signed 16-bit maximum.
                case "K":
                    if (isBit32)
                        val = int.MaxValue;
                    else
                        val = 32767;
                    break;
                case "F":
                    val = (int)SysDef.MaxFloatValue;
                    break;
                default:
                    {
                        TDevType devtype = (TDevType)Array.IndexOf(DeviceType, dev);

                        // Starting from 0 means the result is never negative, and an unknown or
                        // unloaded device gives 0.
                        val = 0;
                        if (DeviceRangeDictionary.ContainsKey(devtype))
                        {
                            foreach (var group in DeviceRangeDictionary[devtype])
                            {
                                // The largest EndNum of all groups wins; groups 0..99 and 100..199
                                // give 199.
                                val = Math.Max(group.EndNum, val);
                            }
                        }
                    }
                    break;
            }

            return val;
        }

        public int maxDeviceValue(TDevType devtype)
        {
            // Same group scan as the string overload, starting from 0, so an unloaded type returns
            // 0.
            int val = 0;
            if (DeviceRangeDictionary.ContainsKey(devtype))
            {
                foreach (var group in DeviceRangeDictionary[devtype])
                {
                    val = Math.Max(group.EndNum, val);
                }
            }
            return val;
        }

        public int max_C_Register_Value(bool isC32)
        {
            // Needs at least two C groups: the first is used when isC32 is false, the second
            // otherwise. Fewer groups or no C entry throws.
            List<TDevRangeGroup> list = DeviceRangeDictionary[TDevType.C];
            if (isC32 == false)
            {
                return list[0].EndNum;
            }
            return list[1].EndNum;
        }

        public int min_C_Register_Value(bool isC32)
        {
            // Same group choice as max_C_Register_Value, returning the start instead of the end.
            List<TDevRangeGroup> list = DeviceRangeDictionary[TDevType.C];
            if (isC32 == false)
            {
                return list[0].StartNum;
            }
            return list[1].StartNum;
        }

        // 取得設備最小數值
        public int minDeviceValue(string DevName, bool isBit32)
        {
            int val;
            string dev;

            // Same K-prefix reduction as maxDeviceValue: "K4M" is looked up as "M".
            if (DevName[0] == 'K' && DevName.Length == 3)
            {
                dev = DevName[2].ToString();
            }
            else
            {
                dev = DevName;
            }

            switch (dev)
            {
                case "K":
                    // Bare K constant: the signed 32-bit minimum when isBit32 is set, otherwise
                    // the signed 16-bit minimum.
                    if (isBit32)
                        val = int.MinValue;
                    else
                        val = -32768;
                    break;
                case "F":
                    val = (int)SysDef.MinFloatValue;
                    break;
                default:
                    {
                        TDevType devtype = (TDevType)Array.IndexOf(DeviceType, dev);
                        // Starting from 0 caps the result at 0; if every group starts at 0 or
                        // above, the result is 0.
                        val = 0;
                        if (DeviceRangeDictionary.ContainsKey(devtype))
                        {
                            foreach (var group in DeviceRangeDictionary[devtype])
                            {
                                val = Math.Min(group.StartNum, val);
                            }
                        }
                    }
                    break;
            }

            return val;
        }

        public int minDeviceValue(TDevType devtype)
        {
            // Starting from 0 caps the result at 0, as in the string overload.
            int val = 0;
            if (DeviceRangeDictionary.ContainsKey(devtype))
            {
                foreach (var group in DeviceRangeDictionary[devtype])
                {
                    val = Math.Min(group.StartNum, val);
                }
            }
            return val;
        }

        //--------------------------------- 解析指令token
        public string CmdTokenToDeviceName(string Token)
        {
            string str = string.Empty;

            if (Validate_Label_I(Token) || Validate_Label_N(Token) ||
                Validate_Constant_K(Token, 0) || Validate_Constant_DK(Token, 16) || Validate_Constant_F(Token) ||
                Validate_Device_VZ(Token))
            {
                str = Token;
            }
            else if (Token.Length >= 2)
            {
                if (Validate_Device_KnX(Token, true) || Validate_Device_KnY(Token, true)
                    || Validate_Device_KnM(Token, true) || Validate_Device_KnA(Token, true))
                {
                    // Drops a two-character Kn prefix: "K4M10" becomes "M10".
                    Token = Token.Remove(0, 2);
                }

                // If the second-to-last character is V or Z, the last two characters are treated
                // as an index suffix and removed. For example, "D10V1" becomes "D10", and
                // "K4M10Z2" ends as "M10".
                if (string.Compare(Token[Token.Length - 2].ToString(), DeviceType[10]) == 0 ||
                    string.Compare(Token[Token.Length - 2].ToString(), DeviceType[11]) == 0)
                {
                    Token = Token.Substring(0, Token.Length - 2);
                }

                str = Token;
            }

            return str;
        }

        //-------------------------------------解析指令加工字串
        public bool Validate_Label_P(string str, bool VZfg)    // 標籤P
        {
            // Each Validate_ method forwards to the matching CompileImport check and returns its
            // answer; VZfg and bits32 are passed through as given.
            return Import.para4_Single_P(str, VZfg);
        }

        public bool Validate_Label_I(string str)               // 中斷標籤I
        {
            return Import.para4_I_pro(str);
        }

        public bool Validate_Label_N(string str)               // 巢狀標籤N
        {
            return Import.para4_N(str);
        }

        public bool Validate_Device_X(string str, bool VZfg)    // X設備軟元件
        {
            return Import.para4_X(str, VZfg);
        }

        public bool Validate_Device_KnX(string str, bool VZfg)  // KnX設備軟元件
        {
            return Import.para3_KnX(str, VZfg);
        }

        public bool Validate_Device_Y(string str, bool VZfg)    // Y設備軟元件
        {
            return Import.para4_Y(str, VZfg);
        }

        public bool Validate_Device_KnY(string str, bool VZfg)  // KnY設備軟元件
        {
            return Import.para3_KnY(str, VZfg);
        }

        public bool Validate_Device_M(string str, bool VZfg)    // M設備軟元件
        {
            return Import.para4_M(str, VZfg);
        }

        public bool Validate_Device_KnM(string str, bool VZfg)  // KnM設備軟元件
        {
            return Import.para3_KnM(str, VZfg);
        }

        public bool Validate_Device_A(string str, bool VZfg)    // A設備軟元件
        {
            return Import.para4_A(str, VZfg);
        }

        public bool Validate_Device_KnA(string str, bool VZfg)  // KnA設備軟元件
        {
            return Import.para3_KnA(str, VZfg);
        }

        public bool Validate_Device_T(string str, bool VZfg)    // T設備軟元件
        {
            return Import.para4_T(str, VZfg);
        }

        public bool Validate_Device_C(string str, bool VZfg)    // C設備軟元件
        {
            return Import.para4_C(str, VZfg);
        }

        public bool Validate_Device_D(string str, bool VZfg)    // D設備軟元件
        {
            return Import.para4_D(str, VZfg);
        }

        public bool Validate_Device_VZ(string str)             // VZ設備軟元件
        {
            return Import.Para5_VZ(str);
        }

        public bool Validate_Constant_K(string str, byte bits32)   // K常數
        {
            return Import.para1_K(str, bits32);
        }

        public bool Validate_Constant_DK(string str, byte bits32)  // DK常數
        {
            return Import.para1_DK(str, bits32);
        }

        public bool Validate_Constant_F(string str)                // F常數
        {
            return Import.para1_F(str);
        }

        // 把中斷標籤從 Ixx 轉成 N#1 or I#1 or P1
        public string ConvertLabelI(string label, byte type)
        {
            int num = 0;
            StringBuilder sb = new StringBuilder();

            if (type == 0) // 從 Ixx 轉成 N#1 or I#1
            {
                foreach (var group in DeviceRangeDictionary[TDevType.I])
                {
                    if (string.Compare(label.Substring(0, 2), group.Name) == 0)
                    {
                        num = Convert.ToInt32(label.Substring(2)) + group.StartNum;
                    }
                }
                // Builds the result with the "I" letter; if no group name matches, num stays 0 and
                // the result is "I0".
                sb.Append(DeviceType[8] + num.ToString());
            }
            else if (type == 1) //從Ixx轉成P1
            {
                // Reads everything after the first character as the number. A non-numeric rest
                // makes Convert.ToInt32 throw.
                num = Convert.ToInt32(label.Substring(1));
                foreach (var group in DeviceRangeDictionary[TDevType.I])
                {
                    // A number inside a group becomes that group's name plus its offset as two
                    // digits; 105 in a group starting at 100 gives Name + "05". Overlapping groups
                    // would each append text.
                    if (num >= group.StartNum && num <= group.EndNum)
                    {
                        num -= group.StartNum;
                        sb.Append(group.Name + num.ToString("D2"));
                    }
                }
            }
            // Any type other than 0 or 1 returns an empty string.
            return sb.ToString();
        }

        // 判斷設備範圍是否正確
        public bool isCorrectDevNum(TDevType devtype, int num)
        {
            if (DeviceRangeDictionary.ContainsKey(devtype))
            {
                // Bounds are inclusive on both ends; an unloaded type or a number in a gap between
                // groups returns false.
                foreach (var group in DeviceRangeDictionary[devtype])
                {
                    if (num >= group.StartNum && num <= group.EndNum)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // 判斷設別元件名稱=>Dev;
        public bool isCorrectDeviceName(string DevStr)
        {
            bool result;

            // Null or empty input is rejected before any CompileImport check runs.
            if (string.IsNullOrEmpty(DevStr))
                result = false;
            else if (Validate_Label_P(DevStr, true) || Validate_Label_I(DevStr) ||
                Validate_Device_X(DevStr, true) || Validate_Device_Y(DevStr, true) || Validate_Device_M(DevStr, true) || Validate_Device_A(DevStr, true) ||
                Validate_Device_T(DevStr, true) || Validate_Device_C(DevStr, true) || Validate_Device_D(DevStr, true) ||
                Validate_Device_KnX(DevStr, true) || Validate_Device_KnY(DevStr, true) || Validate_Device_KnM(DevStr, true) || Validate_Device_KnA(DevStr, true) ||
                Validate_Device_VZ(DevStr) || Validate_Constant_K(DevStr, 0) || Validate_Constant_DK(DevStr, 16) || Validate_Constant_F(DevStr) || Validate_Label_N(DevStr))
            {
                result = true;
            }
            else
                result = false;

            return result;
        }
    }
}
