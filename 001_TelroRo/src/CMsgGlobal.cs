namespace TelroRo
{
    /// <summary>
    /// State of the "please wait" message shown by FormMsg on its own thread: the text, the close
    /// request, and the flag the dialog thread raises once it has ended.
    /// </summary>
    public static class CMsgGlobal
    {
        public static string m_strMsg = "";
        public static bool m_bClose = false;
        public static bool m_bBreak = false;
    }
}
