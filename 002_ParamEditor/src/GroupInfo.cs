/*
 * Serializable container of three nested lists holding ID, name and type values grouped by outer
 * index, plus a separate group count field.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ParamEditor
{
    [Serializable]
    public class GroupInfo
    {
        public int m_nGroupCount = 0;
        public List<List<ushort>> m_listID = new List<List<ushort>>();
        public List<List<String>> m_listName = new List<List<String>>();
        public List<List<ushort>> m_listType = new List<List<ushort>>();
    }
}
