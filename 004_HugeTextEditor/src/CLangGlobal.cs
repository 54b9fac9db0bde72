/*
 * Holds one process-wide string-to-string dictionary that all code shares through a static field.
 */
using System;
using System.Collections.Generic;

namespace HugeTextEditor
{
    [Serializable]
    public static class CLangGlobal
    {
        public static Dictionary<string, string> m_dictLanguage = new Dictionary<string, string>();
    }
}
