/*
 * Defines serializable servo parameter records with all fields kept as strings. Each record reuses
 * the bit-field entry type from the parameter records. CServoInfo wraps an ordered list of the
 * records.
 */
using System;
using System.Collections.Generic;

namespace ParamEditor
{
    [Serializable]
    public class SERVO_STRUCT
    {
        public string No;
        public string Type;
        public string Group;
        public string Lan;
        public string Disp;
        public string unit;
        public string DataType;
        public string Default;
        public string Min;
        public string Max;
        public string Words;
        public string PW;
        public string Right;
        public string Name;
        /// <summary>
        /// Initialized here so every record starts with an empty, non-null bit list.
        /// </summary>
        public List<BITINFO> listBitInfo = new List<BITINFO>();
    }
    [Serializable]
    public class CServoInfo
    {
        public List<SERVO_STRUCT> m_Params = new List<SERVO_STRUCT>();
    }
}
