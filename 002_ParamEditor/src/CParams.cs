/*
 * Defines serializable parameter records whose fields are all kept as strings. Each record carries
 * its own list of bit-field entries. CParams wraps an ordered list of these records, and CGroupMap
 * holds lists of groups, group names, alarm descriptions and ID descriptions.
 */
using System;
using System.Collections.Generic;

namespace ParamEditor
{
	[Serializable]
	public class PARAM_STRUCT
	{
		public string uID;
		public string uGroup;
		public string uSubGroup;
		public string LangNameID;
		public string strParaName;
		public string strUnit;
		public string bDisplayType;
		public string byteDefault;
		public string minValue;
		public string maxValue;
		public string WordCount;
		public string ResetAction;
		public string Permission;
		public string strComment;
		public string BitParaCount;
		/// <summary>
		/// Initialized here so every new record starts with an empty, non-null bit list.
		/// </summary>
		public List<BITINFO> listBitInfo = new List<BITINFO>();
	}

	[Serializable]
	public class BITINFO
	{
		public string strName;
		public string LangNameID;
		/// <summary>
		/// Bit position and width are strings, so callers must parse them before use.
		/// </summary>
		public string StartBit;
		public string BitLen;
		public string minValue;
		public string maxValue;
	}
	[Serializable]
	public class CParams
	{
		public List<PARAM_STRUCT> m_Params=new List<PARAM_STRUCT>();
	}

    [Serializable]
    public class CGroupMap
    {
        /// <summary>
        /// Each group is a list of unsigned 16-bit values.
        /// </summary>
        public List<List<UInt16>> Groups = new List<List<UInt16>>();
        public List<string> GroupName = new List<string>();
        public List<string> AlarmDescription = new List<string>();
        public List<string> IDDescription = new List<string>();
    }
}
