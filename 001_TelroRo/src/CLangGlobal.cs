using System;
using System.Collections.Generic;

namespace TelroRo
{
    /// <summary>
    /// Language table of this program, filled by FormMain.GetLang. It is kept apart from the
    /// editor's own table, which the editor clears and reloads when it opens.
    /// </summary>
    [Serializable]
    public static class CLangGlobal
    {
        public static Dictionary<string, string> m_dictLanguage = new Dictionary<string, string>();
    }
}
