/*
 * Holds process-wide static message text, a title and two flags that any code can read or set.
 */
namespace ParamEditor
{
    using System.IO.Ports;
    using System.Windows.Forms;

    public static class CMsgGlobal
    {
        public static string m_strMsg = "";
        public static string m_strTitle = "";
        public static bool m_bClose = false;
        public static bool m_bBreak = false;
    }
}
