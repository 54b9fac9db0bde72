/*
 * Holds one process-wide string-to-string map shared through a static field.
 */
using System;
using System.Collections.Generic;

namespace ParamEditor
{
    [Serializable]
    public static class CLangGlobal
    {
        public static Dictionary<String, String> m_dictLanguage = new Dictionary<string, string>();
    }
}
