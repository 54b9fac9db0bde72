namespace TelroRo
{
    /// <summary>
    /// State of the transfer progress shown by FormProgress on its own thread: m_bClose asks the
    /// dialog to close, and m_bBreak is raised by Cancel or once the dialog thread has ended.
    /// </summary>
    public static class CProgressGlobal
    {
        public static bool m_bBreak = false;
        public static bool m_bClose = false;
    }
}
