/*
 * Extends a list view so that a thumb drag or the end of any scroll reports the current scroll
 * position to an optional horizontal or vertical callback. The window procedure inspects each
 * scroll message and then always passes it on to the base list view, so normal scrolling still
 * works.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ParamEditor
{
    public class MyListView : ListView
    {
        #region WinAPI相关代码

        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int SB_LINEUP = 0;
        private const int SB_LINELEFT = 0;
        private const int SB_LINEDOWN = 1;
        private const int SB_LINERIGHT = 1;
        private const int SB_PAGEUP = 2;
        private const int SB_PAGELEFT = 2;
        private const int SB_PAGEDOWN = 3;
        private const int SB_PAGERIGHT = 3;
        private const int SB_THUMBPOSITION = 4;
        private const int SB_THUMBTRACK = 5;
        private const int SB_TOP = 6;
        private const int SB_LEFT = 6;
        private const int SB_BOTTOM = 7;
        private const int SB_RIGHT = 7;
        private const int SB_ENDSCROLL = 8;
        /// <summary>
        /// Both callbacks start null, and nothing is reported until a caller assigns them.
        /// </summary>
        public ListViewScrollEvent OnHScroll = null;
        public ListViewScrollEvent OnVScroll = null;
        /// <summary>
        /// Orientation.Horizontal and Orientation.Vertical have the values 0 and 1, which match the
        /// Win32 horizontal and vertical bar codes.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int GetScrollPos(IntPtr hWnd, Orientation Bar);
        [DllImport("user32.dll")]
        public static extern int SetScrollPos(IntPtr hWnd, Orientation Bar, int pos, bool bRedraw);
        #endregion
        public MyListView()
            : base()
        {
            // Double buffering is turned on here to reduce flicker while the list redraws.
            this.DoubleBuffered = true;
        }
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_HSCROLL:
                    {
                        Int32 Lw = (Int32)m.WParam;
                        // The scroll code sits in the low word of WParam, and keeping the low byte
                        // is enough for codes 0 to 8. For example, 0x00320005 gives 5, a thumb
                        // track.
                        Lw = Lw & 0xFF;
                        // Line and page steps are ignored; only thumb moves and end-of-scroll
                        // trigger a callback.
                        if (Lw == SB_THUMBPOSITION || Lw == SB_THUMBTRACK ||
                    Lw == SB_ENDSCROLL)
                        {
                            if (OnHScroll != null)
                            {
                                int pos = GetScrollPos(m.HWnd, Orientation.Horizontal);
                                OnHScroll(pos);
                            }
                        }
                    }
                    break;
                case WM_VSCROLL:
                    {
                        Int32 Lw = (Int32)m.WParam;
                        Lw = Lw & 0xFF;
                        if (Lw == SB_THUMBPOSITION || Lw == SB_THUMBTRACK ||
                    Lw == SB_ENDSCROLL)
                        {
                            if (OnVScroll != null)
                            {
                                int pos = GetScrollPos(m.HWnd, Orientation.Vertical);
                                OnVScroll(pos);
                            }
                        }
                    }
                    break;
            }
            // This runs for every message, including handled scroll messages, so the list still
            // scrolls after the callback.
            base.WndProc(ref m);
        }
    }
}
