/*
 * A RichTextBox subclass that paints its own text overlay. SetText splits text into lines, and
 * SetLinePosition records a Y position for each line. OnPaint draws each line right-aligned into
 * an off-screen bitmap at those positions, in a colour that is half the ForeColor. WndProc lets
 * normal painting run first and then calls OnPaint, so the overlay covers the control's own
 * drawing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace HugeTextEditor
{
    class MyRichTextBox : RichTextBox
    {
        private const int WM_PAINT = 0xF;
        private const int WM_NCPAINT = 0x85;

        public void SetText(string strText)
        {
            // Trailing '\r' characters are trimmed first, so there is no empty last line: "1\r2\r"
            // gives {"1","2"}.
            m_Text = strText.TrimEnd(new char[] { '\r' }).Split(new char[] { '\r' });
            using (Graphics g = this.CreateGraphics())
            {
                // Repaints at once on a temporary Graphics instead of waiting for a paint message.
                OnPaint(new PaintEventArgs(g, this.ClientRectangle));
            }
        }

        private List<Point> m_listPos = new List<Point>();
        public void SetLinePosition(int nLine, Point p)
        {
            if (nLine <= m_listPos.Count - 1 && m_listPos.Count > 0)
            {
                m_listPos[nLine] = p;
            }
            else
            {
                m_listPos.Add(p);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        StringFormat m_stringFormat = new StringFormat();

        private string[] m_Text;
        private Color m_FontColor;

        protected override void OnCreateControl()
        {
            m_stringFormat.Alignment = StringAlignment.Far;
            m_stringFormat.LineAlignment = StringAlignment.Near;

            // Each ForeColor component is halved, so (200,100,50) gives (100,50,25).
            m_FontColor = Color.FromArgb(ForeColor.R / 2, ForeColor.G / 2, ForeColor.B / 2);

            base.OnCreateControl();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PAINT)
            {
                // Default painting runs first, so the overlay drawn next ends up on top.
                base.WndProc(ref m);
                using (Graphics g = this.CreateGraphics())
                {
                    OnPaint(new PaintEventArgs(g, this.ClientRectangle));
                }
            }
            base.WndProc(ref m);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_Text != null)
            {
                if (ClientSize.Width > 0 && ClientSize.Height > 0)
                {
                    Bitmap bitmap = new Bitmap(ClientSize.Width, ClientSize.Height);
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        // The background is filled with ForeColor, not BackColor.
                        g.Clear(ForeColor);

                        m_FontColor = Color.FromArgb(ForeColor.R / 2, ForeColor.G / 2, ForeColor.B / 2);
                        // Only as many lines are drawn as both the text array and the position
                        // list cover.
                        for (int i = 0; i < m_Text.Length && i < m_listPos.Count; ++i)
                        {
                            // Each line gets a full-width band one font height tall at its
                            // recorded Y, right-aligned by the Far alignment.
                            RectangleF rc = new RectangleF(0, m_listPos[i].Y, ClientSize.Width, Font.Height);
                            SolidBrush brush = new SolidBrush(m_FontColor);
                            g.DrawString(m_Text[i], this.Font, brush, rc, m_stringFormat);
                            brush.Dispose();
                        }

                        // Blanks out everything from the Y of the control's last line downward,
                        // covering any overlay drawn there.
                        if (Lines.Length > 0 && m_listPos.Count >= Lines.Length)
                        {
                            RectangleF rc = new RectangleF(0, m_listPos[Lines.Length - 1].Y, this.Width, Height - m_listPos[Lines.Length - 1].Y);
                            SolidBrush brush = new SolidBrush(ForeColor);
                            g.FillRectangle(brush, rc);
                            brush.Dispose();
                        }

                        e.Graphics.DrawImage(bitmap, 0, 0);
                    }
                    bitmap.Dispose();
                    return;
                }
            }
            // If no text is set or the client area is empty, the surface is only cleared.
            e.Graphics.Clear(ForeColor);
        }
    }
}
