/*
 * Shared static progress state: message, title, position and total, plus two flags, all starting
 * empty, zero or false.
 */
namespace HugeTextEditor
{
    public static class CProgressGlobal
    {
        public static string m_strMsg = "";
        public static string m_strTitle = "";
        public static long m_Pos = 0;
        public static long m_Total = 0;
        public static bool m_bBreak = false;
        public static bool m_bClose = false;
    }
}
